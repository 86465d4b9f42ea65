/*
 * Tests of the holiday setup and booking classes. ErrorGetTab on periods, age ranges, activities
 * and their combination returns French messages in order, and each test moves one value from a
 * passing baseline. The booking-mode argument of a period decides whether the booking dates are
 * checked at all. Other tests check that clones are independent, that the booking tree reports
 * values and builds its ids once linked through Parent, and that the after-school grid's
 * get-or-create calls return the existing item.
 */
using AmiLite;
using AmiLite.Enums;
using MaliceLite;
using wPostGet_All;
using static wPostGet_All.BookingHolidayJson;
using static wPostGet_All.BookingPeriJson;

namespace wPostGet_All.Tests;

public class HolidayBookingTests
{
    static readonly DateTime Begin = new(2025, 7, 7);

    /// <summary>
    /// The last argument is the booking mode, read back as NoResa0FromDate1FromDelay2. The first
    /// booking date is 30 days before the period.
    /// </summary>
    static Holiday_PeriodJson Period(int mode) =>
        new(1, 2, "Été", 40, Begin, Begin.AddDays(25), true, Begin.AddDays(-30), DateTime.MinValue, DateTime.MinValue, ["69001"], new OKCancelDelays(), mode);

    [Fact]
    public void PeriodCheck_BookingDatesOnlyInMode1()
    {
        Assert.Empty(Period(1).ErrorGetTab());

        var period = Period(0);
        period.Label = "";
        period.DateEnd = Begin.AddDays(-1);
        period.OpenDate = default;
        // In mode 0 a cleared open date gives no message; only the period-date and label checks
        // run.
        Assert.Equal(["La date de début de période doit être antérieure à la date de fin", "Merci de renseigner la description de la période"], period.ErrorGetTab());

        var noOpen = Period(1);
        noOpen.OpenDate = default;
        // In mode 1 the open date is required.
        Assert.Equal(["Veuillez renseigner la date de début des réservations"], noOpen.ErrorGetTab());

        var lateOpen = Period(1);
        lateOpen.OpenDate = Begin;
        // An open date equal to the start of the period is rejected, so it must fall strictly
        // before it.
        Assert.Equal(["La date de début de réservation doit être antérieure à la période"], lateOpen.ErrorGetTab());

        var second = Period(1);
        second.OpenDate2 = second.OpenDate.AddDays(-1);
        // The exterior open date may not come before the main open date.
        Assert.Equal(["La date de début de réservation des extérieurs doit être postérieure ou égale à la date principale"], second.ErrorGetTab());
        second.OpenDate2 = Begin.AddDays(1);
        // It must also fall before the period.
        Assert.Equal(["La date de début de réservation des exterieurs doit être antérieure à la période"], second.ErrorGetTab());
        // Ten days before the start is between the main open date (day -30) and the period, so it
        // passes.
        second.OpenDate2 = Begin.AddDays(-10);

        second.CloseDate = Begin.AddDays(-10);
        // The close date equals the exterior open date (day -10) and is rejected, although it
        // falls after the main open date.
        Assert.Equal(["La date de cloture des réservations doit être postérieure à la date de début des réservations"], second.ErrorGetTab());
        second.CloseDate = Begin.AddDays(1);
        // A close date inside the period is rejected.
        Assert.Equal(["La date de cloture des réservations doit être antérieure à la période"], second.ErrorGetTab());
        second.CloseDate = Begin.AddDays(-2);
        // Two days before the start passes every booking-date rule.
        Assert.Empty(second.ErrorGetTab());
    }

    /// <summary>
    /// Baseline that passes: a title, one service and the Age method with range 6 to 11.
    /// </summary>
    static Holiday_AgeRangeJson AgeRange() => new()
    {
        Txt = "6-11 ans",
        AgeRangeQuotas = new Quotas { ServiceIds = [3], AgeMethod = Quotas.Age_Method.Age, AgeMin = 6, AgeMax = 11 },
    };

    [Fact]
    public void AgeRangeCheck()
    {
        Assert.Empty(AgeRange().ErrorGetTab());

        var range = new Holiday_AgeRangeJson { Txt = "", DisplayMode = HolidayDisplayModeEnum.NoDisplay };
        // Without quotas there is no selected service. NoDisplay counts as no display mode, and
        // the three messages come in this order.
        Assert.Equal(["Merci de renseigner un titre", "Merci de sélectionner au moins un service", "Merci de sélectionner un mode d'affichage (normal ou ado)"], range.ErrorGetTab());

        var dates = AgeRange();
        dates.AgeRangeQuotas.BornMinDate = new DateTime(2019, 1, 1);
        dates.AgeRangeQuotas.BornMaxDate = new DateTime(2014, 1, 1);
        // The tests call this after setting the birth dates and before running the check.
        dates.localAgeRangeQuotasDateSelectedFill();
        // A minimum birth date in 2019 after a maximum in 2014 is reported as inverted.
        Assert.Equal(["La sélection par date de naissance est inversée : la date minimum doit être antérieure à la date maximum"], dates.ErrorGetTab());
        dates.AgeRangeQuotas.BornMinDate = DateTime.MinValue;
        // An unset minimum date gets the invalid-date message, not the inversion message.
        Assert.Equal(["Merci de sélectionner une date de naissance valide"], dates.ErrorGetTab());
        dates.AgeRangeQuotas.BornMinDate = new DateTime(2013, 1, 1);
        Assert.Empty(dates.ErrorGetTab());

        dates.AgeRangeQuotas.AgeMin = 11;
        // A minimum age equal to the maximum (11 and 11) is rejected, so the minimum must be
        // strictly lower.
        Assert.Equal(["L'âge minimum doit être inférieur à l'âge maximum"], dates.ErrorGetTab());
        dates.AgeRangeQuotas.AgeMethod = Quotas.Age_Method.No_age;
        // With No_age the ages are no longer compared.
        Assert.Empty(dates.ErrorGetTab());
    }

    static Holiday_ActivityJson Activity() => new()
    {
        Id = 7,
        Txt = "Poney",
        BeginDate = Begin,
        EndDate = Begin.AddDays(4),
        LineIndex = 2,
        Activity = new Holiday_Activity { RowSpans = new DaySpan(), RowSpanByte = 3, HtmlValue = "<b>Poney</b>", FoodNo_Enabled = NonOui.Oui },
    };

    [Fact]
    public void ActivityCheck_SlotDatesAndLineLabel()
    {
        Assert.Empty(Activity().ErrorGetTab());

        var activity = Activity();
        activity.Activity.RowSpanByte = 0;
        activity.EndDate = Begin.AddDays(-1);
        // An end before the start and a zero slot both fail, with the date message first.
        Assert.Equal(["La date de début de période doit être antérieure à la date de fin", "Il faut définir le créneau de l'activité"], activity.ErrorGetTab());
        activity.Activity = null;
        // A null Activity also gives the slot message.
        Assert.Contains("Il faut définir le créneau de l'activité", activity.ErrorGetTab());

        activity.LineIndexStr = "Ligne 3";
        // LineIndexStr sets LineIndex from the number in "Ligne 3" and reads back the same text.
        Assert.Equal((3, "Ligne 3"), (activity.LineIndex, activity.LineIndexStr));
        activity.LineIndexStr = "Activité principale";
        Assert.Equal((0, "Activité principale"), (activity.LineIndex, activity.LineIndexStr));
    }

    [Fact]
    public void ActivityAndAgeRangeCheck_RegistrationDatesAndAgeSelection()
    {
        var both = new Holiday_ActivityAndAgeRangeJson { ActivityJson = Activity(), AgeRangeJson = AgeRange() };
        // The age range alone, without the birth-date selection filled, does not satisfy the
        // combined check.
        Assert.Equal(["Merci d'activer une sélection par âge ou par date"], both.ErrorGetTab());
        both.AgeRangeJson.AgeRangeQuotas.BornMinDate = new DateTime(2013, 1, 1);
        both.AgeRangeJson.AgeRangeQuotas.BornMaxDate = new DateTime(2019, 1, 1);
        both.AgeRangeJson.localAgeRangeQuotasDateSelectedFill();
        // Once the birth dates are set in order and filled, the combined check passes.
        Assert.Empty(both.ErrorGetTab());

        both.Camp_DayOrLimitDateLocal = 2;
        // Choice 2 asks for a registration day and hours.
        Assert.Equal(["Merci d'indiquer le jour et les heures d'inscription"], both.ErrorGetTab());
        both.Camp_DayOrLimitDateLocal = 1;
        Assert.Equal(["Merci d'indiquer la date limite de dépôt de dossier"], both.ErrorGetTab());
        both.ActivityJson.Activity.RegisterBegin = Begin.AddDays(-20);
        // With choice 1 a registration start alone is not enough: the limit date is still missing.
        Assert.Equal(["Merci d'indiquer la date limite de dépôt de dossier"], both.ErrorGetTab());
        both.ActivityJson.Activity.RegisterEnd = Begin.AddDays(-5);
        // The registration end provides the limit date.
        Assert.Empty(both.ErrorGetTab());
        both.Camp_DayOrLimitDateLocal = 2;
        // With both registration dates set, choice 2 passes too.
        Assert.Empty(both.ErrorGetTab());
    }

    [Fact]
    public void Clone_EditsOfTheCopyLeaveTheSource()
    {
        var period = Period(1);
        var periodCopy = period.Clone();
        periodCopy.Label = "Toussaint";
        // The copy's postcode array is its own: the edit does not reach the source.
        periodCopy.PriorityPostalCodeTab[0] = "75001";
        Assert.Equal(("Été", "69001"), (period.Label, period.PriorityPostalCodeTab[0]));
        // The dates and the mode are carried over to the copy.
        Assert.Equal((period.OpenDate, 1), (periodCopy.OpenDate, periodCopy.NoResa0FromDate1FromDelay2));

        var activity = Activity();
        var activityCopy = activity.Clone();
        activityCopy.LineIndex = 5;
        activityCopy.Txt = "Escalade";
        activityCopy.Activity.HtmlValue = "<b>Escalade</b>";
        Assert.Equal((2, "Poney", "<b>Poney</b>"), (activity.LineIndex, activity.Txt, activity.Activity.HtmlValue));
        // The nested Holiday_Activity is copied too, keeping its slot byte and no-meal option.
        Assert.Equal(((byte)3, NonOui.Oui), (activityCopy.Activity.RowSpanByte, activityCopy.Activity.FoodNo_Enabled));
    }

    [Fact]
    public void HolidayBookingPayload()
    {
        var user = new BookingHolidayUserJson(12, "DURAND Léa", new BookingHolidayPeriodJson(1, "Été", Begin, Begin.AddDays(25), Begin.AddDays(-2), 0));
        var abo = new BookingHolidayAboJson(42, 3, "Accueil de loisirs", 8, "6-11 ans", Begin, Begin.AddDays(25), false);
        user.AbosList.Add(abo);
        // The tree links day, row and activity through Parent by hand, and the activity's id uses
        // them below.
        var day = new BookingHolidayDayJson(new DateTime(2024, 7, 3)) { Parent = abo.PeriodDaysList };
        var row = new BookingHolidayRowJson { Parent = day };
        day.RowsList.Add(row);
        abo.PeriodDaysList.DaysList.Add(day);
        // No activity is booked yet, so the user has no value.
        Assert.False(user.HasValue());

        var booked = Activity().BookingHolidayActivityJsonGet();
        Assert.Equal((7, "Poney", "<b>Poney</b>", NonOui.Oui), (booked.ActivityId, booked.Txt, booked.Html, booked.FoodNo_Enabled));
        Assert.NotNull(booked.Span);
        // Before it has a parent, the id is the abo id and the activity id, each padded to six
        // digits: 42 and 7 give "000042000007".
        Assert.Equal("000042000007", booked.jsId(42));
        booked.Parent = row;
        row.ActivitiesList.Add(booked);
        Assert.True(user.HasValue());
        // Once under a row of the 2024-07-03 day, the id gains the date as yyMMdd: "240703".
        Assert.Equal("000042000007240703", booked.jsId(42));

        var camper = new BookingHolidayCampUserJson(7, DateTime.Now, "MARTIN Tom", new DateTime(2015, 2, 1), null, null, "0102030405", "06.07.08.09.10", Booking_State.Reserved, "", 0);
        // Both phones are shown in pairs, and the dots in the second are dropped.
        Assert.Equal(("01 02 03 04 05", "06 07 08 09 10"), (camper.Tel1, camper.Tel2));

        var camp = new BookingHolidayCampJson(DateTime.Now, false, false, false, 7, Booking_State.None, "Camp", "", 20, new DaySpan(), Begin, Begin.AddDays(5), null);
        // The camp constructor has no meal option, so FoodNo_Enabled is Non.
        Assert.Equal(NonOui.Non, camp.FoodNo_Enabled);
        var meal = new BookingHolidayActivityJson(DateTime.Now, false, false, false, 7, Booking_State.None, "Sortie", "", 20, new DaySpan(), true);
        // The final true of the activity constructor turns the no-meal option on.
        Assert.Equal(NonOui.Oui, meal.FoodNo_Enabled);
    }

    [Fact]
    public void AfterSchoolGrid()
    {
        var monday = new DateTime(2024, 9, 2);
        var month = new PeriServiceMonthJson(3, "Garderie");
        month.ServiceWeeks.Add(new PeriServiceWeekJson { Monday = monday.AddDays(7) });
        month.ServiceWeeks.Add(new PeriServiceWeekJson { Monday = monday });
        var week = month.ServiceWeek(monday);
        // The week is found by its exact Monday, whatever its position in the list.
        Assert.Same(month.ServiceWeeks[1], week);
        // A date that is not a stored Monday finds nothing.
        Assert.Null(month.ServiceWeek(monday.AddDays(1)));

        var wednesday = week.ServiceDayCreate(2);
        Assert.True(wednesday.DisplayHeader);
        wednesday.DisplayHeader = false;
        // A second call returns the existing day and sets DisplayHeader back to true.
        Assert.Same(wednesday, week.ServiceDayCreate(2));
        Assert.True(wednesday.DisplayHeader);
        Assert.False(week.HasValue());
        Assert.False(month.HasValue());
        wednesday.ServiceDaysAM_Noon_Tap_PM[3] = new PeriServiceDayPeriodJson();
        Assert.True(week.HasValue());
        // A period placed at index 3 gives the week, and so the month, a value.
        Assert.True(month.HasValue());

        var bookingWeek = new PeriBookingWeekJson();
        var bookingDay = bookingWeek.BookingDayGetOrCreate(4);
        Assert.Same(bookingDay, bookingWeek.BookingDayGetOrCreate(4));
        var afternoon = bookingDay.BookingAMNoonTapPMGetOrCreate(3, 2);
        // The existing period is returned; the slot count 5 of the second call is ignored.
        Assert.Same(afternoon, bookingDay.BookingAMNoonTapPMGetOrCreate(3, 5));
        Assert.Equal(2, afternoon.BookingDayPeriodStatusBySlots.Length);
        var slot = afternoon.BookingSlotGetOrCreate(1, Booking_State.ReservPending);
        Assert.Same(slot, afternoon.BookingSlotGetOrCreate(1, Booking_State.Reserved));
        // The existing slot keeps its first status.
        Assert.Equal(Booking_State.ReservPending, slot.Status);

        var open = new PeriServiceDayPeriodSlotJson([DateTime.Now.AddHours(1), DateTime.Now.AddHours(-1)]);
        // With the first time still ahead and the second already past, Late is false and
        // CancelLate is true.
        Assert.Equal((false, true), (open.Late, open.CancelLate));
    }
}
