/*
 * Defines the JSON payloads for booking by slots, laid out by week. One side describes what each
 * service offers: weeks of seven day entries, each day with four period entries that hold slots.
 * The other side holds each person's Abos, again as weeks of seven days with four periods each,
 * and every period keeps a status per slot index. The GetOrCreate methods fill these fixed-size
 * arrays on demand, so only the days and periods that get touched exist.
 */
namespace wPostGet_All
{
    using AmiCommun;
    using AmiLite;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.Json.Serialization;

    using static wPostGet_All.BookingHolidayJson;

    public class BookingPeriJson
    {
        public class PeriServiceMonthJson
        {
            /// <summary>
            /// A public field, which System.Text.Json skips unless IncludeFields is enabled, so
            /// default options leave it out of the JSON.
            /// </summary>
            public List<string> ColHeaders;
            public PeriServiceMonthJson() { }
            public PeriServiceMonthJson(int serviceId, string serviceName)
            {
                ServiceId = serviceId;
                ServiceName = serviceName;
            }
            [System.Text.Json.Serialization.JsonPropertyName("ServId")]
            public int ServiceId { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("Serv")]
            public string ServiceName { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("SlotsLibels")]
            public string[] SlotsLibels { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("ServWeeks")]
            public List<PeriServiceWeekJson> ServiceWeeks { get; set; } = new List<PeriServiceWeekJson>();

            /// <summary>
            /// array of 4 header
            /// In order : AM, Noon, Tap, PM
            /// </summary>
            [JsonPropertyName("ServRows")]
            public List<Slot>[] RowHeaders_AM_Noon_Tap_PM { get; set; } = new List<Slot>[4];

            public bool HasValue()
            {
                foreach (var week in ServiceWeeks)
                {
                    if (week.HasValue())
                    {
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Matches Monday exactly, time of day included. SingleOrDefault returns null when no
            /// week matches and throws InvalidOperationException if two weeks share that Monday, so
            /// each Monday must appear at most once. A null ServiceWeeks also yields null.
            /// </summary>
            public PeriServiceWeekJson ServiceWeek(DateTime dateMonday)
            {
                return ServiceWeeks?.Where(x => x.Monday == dateMonday)?.SingleOrDefault();
            }
        }

        public class PeriServiceWeekJson
        {
            public DateTime Monday { get; set; }

            public PeriServiceDayJson[] ServiceDays { get; set; } = new PeriServiceDayJson[7];

            /// <summary>
            /// Creates the day on first use and sets DisplayHeader to true on every call, including
            /// repeat calls for an existing day. The index must be 0 to 6, or the array access
            /// throws IndexOutOfRangeException.
            /// </summary>
            public PeriServiceDayJson ServiceDayCreate(int index)
            {
                if (ServiceDays[index] == null)
                {
                    ServiceDays[index] = new PeriServiceDayJson();
                }
                ServiceDays[index].DisplayHeader = true;
                return ServiceDays[index];
            }

            /// <summary>
            /// Skips null days and returns true at the first day with any of its four periods set.
            /// Slots inside a period are not inspected, so a period without slots still counts.
            /// </summary>
            public bool HasValue()
            {
                foreach (var serviceDay in ServiceDays)
                {
                    if (serviceDay != null)
                    {
                        if (serviceDay.ServiceDaysAM_Noon_Tap_PM[0] != null || serviceDay.ServiceDaysAM_Noon_Tap_PM[1] != null
                            || serviceDay.ServiceDaysAM_Noon_Tap_PM[2] != null || serviceDay.ServiceDaysAM_Noon_Tap_PM[3] != null)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Four period entries, each null until assigned; the week's HasValue tests exactly these
        /// four.
        /// </summary>
        public class PeriServiceDayJson
        {
            [System.Text.Json.Serialization.JsonPropertyName("Header")]
            public bool DisplayHeader { get; set; }
            public PeriServiceDayPeriodJson[] ServiceDaysAM_Noon_Tap_PM { get; set; } = new PeriServiceDayPeriodJson[4];
        }

        public class PeriServiceDayPeriodJson
        {
            public PeriServiceDayPeriodSlotJson[] Slots { get; set; }
        }

        public class PeriServiceDayPeriodSlotJson
        {
            public PeriServiceDayPeriodSlotJson() { }
            /// <summary>
            /// Derives the flags from two deadlines compared with local DateTime.Now: index 0
            /// drives Late and index 1 drives CancelLate, so the array needs at least two elements.
            /// For example, a first deadline one hour ago sets Late to true, while a second one
            /// tomorrow leaves CancelLate false.
            /// </summary>
            public PeriServiceDayPeriodSlotJson(DateTime[] limitDates)
            {
                Late = limitDates[0] < DateTime.Now;
                CancelLate = limitDates[1] < DateTime.Now;
            }

            public PeriServiceDayPeriodSlotJson(bool late, bool cancelLate, DateTime early)
            {
                Late = late;
                CancelLate = cancelLate;
                Early = early;
            }

            public DateTime Early { get; set; }
            public bool Closed { get; set; }
            public bool Full { get; set; }
            public bool Late { get; set; }
            public bool CancelLate { get; set; }
        }



        /// <summary>
        /// The two-argument constructor creates Abos empty; the parameterless one leaves it null.
        /// </summary>
        public class PeriBookingUserJson
        {
            [System.Text.Json.Serialization.JsonPropertyName("Ent")]
            public string EntNameFirstName { get; set; }
            public int IdE { get; set; }
            public List<PeriBookingAboJson> Abos { get; set; }

            public PeriBookingUserJson(int idE, string name)
            {
                IdE = idE;
                EntNameFirstName = name;
                Abos = new List<PeriBookingAboJson>();
            }

            public PeriBookingUserJson() { }
        }

        public class PeriBookingAboJson
        {
            public PeriBookingAboJson(int aboId, DateTime aboStart, DateTime aboEnd, int servOrAgeRangeId, bool pre)
            {
                AboId = aboId;
                DateBegin = aboStart;
                DateEnd = aboEnd;
                ServOrAgeRangeId = servOrAgeRangeId;
                Pre = pre;
            }
            public PeriBookingAboJson() { }
            [System.Text.Json.Serialization.JsonPropertyName("Id")]
            public int AboId { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("Begin")]
            public DateTime DateBegin { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("End")]
            public DateTime DateEnd { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("Serv")]
            public int ServOrAgeRangeId { get; set; }
            public bool Pre { get; set; }
            public List<PeriBookingWeekJson> BookingWeeks { get; set; } = new List<PeriBookingWeekJson>();
        }



        public class PeriBookingWeekJson
        {
            /// <summary>
            /// Creates the day at the index on first call and returns the same object afterwards.
            /// The index must be 0 to 6.
            /// </summary>
            public PeriBookingDayJson BookingDayGetOrCreate(int index)
            {
                if (BookingDays[index] == null)
                {
                    BookingDays[index] = new PeriBookingDayJson();
                }
                return BookingDays[index];
            }

            public PeriBookingDayJson[] BookingDays { get; set; } = new PeriBookingDayJson[7];

        }

        public class PeriBookingDayJson
        {
            public bool FoodNo { get; set; }
            /// <summary>
            /// allSlotsQty only matters when the period is first created, where it sizes the slot
            /// array; later calls with another value return the existing period unchanged. With the
            /// default of 0 the array is empty, so any BookingSlotGetOrCreate on it throws. The
            /// index must be 0 to 3.
            /// </summary>
            public PeriBookingDayPeriodJson BookingAMNoonTapPMGetOrCreate(int index, int allSlotsQty = 0)
            {
                if (BookingAMNoonTapPM[index] == null)
                {
                    BookingAMNoonTapPM[index] = new PeriBookingDayPeriodJson(allSlotsQty);
                }
                return BookingAMNoonTapPM[index];
            }

            public PeriBookingDayPeriodJson[] BookingAMNoonTapPM { get; set; } = new PeriBookingDayPeriodJson[4];
        }

        public class PeriBookingDayPeriodJson
        {

            public PeriBookingDayPeriodJson() { }
            /// <summary>
            /// Sizes the status array once, with every entry null until BookingSlotGetOrCreate
            /// fills it. The parameterless constructor leaves the array null for deserialization.
            /// </summary>
            public PeriBookingDayPeriodJson(int allSlotsQty)
            {
                BookingDayPeriodStatusBySlots = new PeriBookingStatusSlotJson[allSlotsQty];
            }
            /// <summary>
            /// The status argument applies only when the slot is created. An existing slot comes
            /// back with its current status, so callers that need a new status must set Status on
            /// the result.
            /// </summary>
            public PeriBookingStatusSlotJson BookingSlotGetOrCreate(int index, Booking_State status = Booking_State.None)
            {
                if (BookingDayPeriodStatusBySlots[index] == null)
                {
                    BookingDayPeriodStatusBySlots[index] = new PeriBookingStatusSlotJson(status);
                }
                return BookingDayPeriodStatusBySlots[index];
            }
            public PeriBookingStatusSlotJson[] BookingDayPeriodStatusBySlots { get; set; }

        }

        public class PeriBookingStatusSlotJson
        {
            public PeriBookingStatusSlotJson(Booking_State status = Booking_State.None) { Status = status; }
            public Booking_State Status { get; set; }
        }

        /// <summary>
        /// The reply for one Abo and day. BookingAboDay stays null unless it is assigned.
        /// </summary>
        public class PeriBookingReturn
        {
            public PeriBookingReturn() { }
            public PeriBookingReturn(DateTime dDay, int aboId, int cartQty) { DDay = dDay; AboId = aboId; CartQty = cartQty; }
            public PeriBookingDayJson BookingAboDay { get; set; }
            public DateTime DDay { get; set; }
            public int CartQty { get; set; }
            public int AboId { get; set; }

            public string? Ano { get; set; }
            public string? ServerMessage { get; set; }


        }
        public List<PeriServiceMonthJson> ServiceMonthList { get; set; }
        public List<PeriBookingUserJson> BookingUserList { get; set; }

        public List<string> RulesToValidate { get; set; }
        public string? ServerMessage { get; set; }
        public int CartQty { get; set; }
        public bool GovCartExist { get; set; }

        /// <summary>
        /// Stores the day index together with H1 and H2 as given, with no range checks.
        /// </summary>
        public class BookingSlotPosition
        {
            public BookingSlotPosition() { }
            public BookingSlotPosition(int dayIndex, int h1, int h2)
            {
                DayIndex = dayIndex;
                H1 = h1;
                H2 = h2;
            }
            public int DayIndex { get; set; }
            public int H1 { get; set; }
            public int H2 { get; set; }

        }
        /// <summary>
        /// The list passed in is stored by reference, not copied.
        /// </summary>
        public class BookingSlotAboPositionList
        {
            public BookingSlotAboPositionList() { }
            public BookingSlotAboPositionList(int aboId, List<BookingSlotPosition> bookingSlotPositionList)
            {
                AboId = aboId;
                BookingSlotPositionList = bookingSlotPositionList;
            }
            public int AboId { get; set; }
            public List<BookingSlotPosition> BookingSlotPositionList { get; set; }         
        }

    }
}
