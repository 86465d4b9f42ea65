/*
 * Defines the JSON payloads for holiday bookings: a root with per-person lists, a message, the
 * cart count and rules, over a nested tree of person, Abo, day list, day, row and activity. Camps
 * extend the activity shape with dates, an image and the people entered, and are grouped under a
 * period. The HasValue methods walk the tree downward, so a person reports data only when some row
 * holds an activity. Parent back-references are left out of JSON, and jsId reads them to build a
 * key. Status and return types carry per-activity results back.
 */
namespace wPostGet_All
{
    using AmiCommun;
    using AmiLite;
    using MaliceLite;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class BookingHolidayJson
    {
        /// <summary>
        /// A booking period, where BeginDate and EndDate travel as "Begin" and "End" in JSON.
        /// </summary>
        public class BookingHolidayPeriodJson
        {
            public BookingHolidayPeriodJson() { }
            /// <summary>
            /// SiteLabel is optional and defaults to null; nothing checks CloseDate against
            /// BeginDate or EndDate.
            /// </summary>
            public BookingHolidayPeriodJson(int id, string txt, DateTime beginDate, DateTime endDate, DateTime closeDate, int campNumber, string? siteLabel = null)
            {
                Id = id;
                Txt = txt;
                BeginDate = beginDate;
                EndDate = endDate;
                CloseDate = closeDate;
                CampNumber = campNumber;
                SiteLabel = siteLabel;
            }

            public string? SiteLabel { get; set; }
            public string Txt { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("Begin")]
            public DateTime BeginDate { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("End")]
            public DateTime EndDate { get; set; }
            public int Id { get; set; }
            public int CampNumber { get; set; }
            public DateTime CloseDate { get; set; }
        }

        public class BookingHolidayCampsJson
        {
            public BookingHolidayPeriodJson Period { get; set; }
            public List<BookingHolidayCampJson> CampList { get; set; }
        }
        /// <summary>
        /// A camp is an activity with its own date range, optional extra text and image, a
        /// pre-registered count and its entered people, so it fits wherever an activity is
        /// expected.
        /// </summary>
        public class BookingHolidayCampJson : BookingHolidayActivityJson
        {
            public DateTime BeginDate { get; set; }
            public DateTime EndDate { get; set; }
            public string? SupplementaryTxt { get; set; }
            public byte[]? CampImage { get; set; }
            public int PreRegisteredQty { get; set; }

            /// <summary>
            /// Only the full constructor creates this list empty; after the parameterless
            /// constructor it stays null until deserialization or the caller fills it.
            /// </summary>
            public List<BookingHolidayCampUserJson> CampEntityList { get; set; }

            public BookingHolidayCampJson() { }

            /// <summary>
            /// Forwards the shared fields to the base constructor with foodNo_Enabled fixed to
            /// false, so FoodNo_Enabled always gets whatever ToNonOui returns for false.
            /// </summary>
            public BookingHolidayCampJson(DateTime early, bool full, bool late, bool cancelLate, int activityId, Booking_State status, string? txt, string? html, int places, DaySpan span,
                DateTime beginDate, DateTime endDate, string? supplementaryTxt) : base(early, full, late, cancelLate, activityId, status, txt, html, places, span, false)
            {
                BeginDate = beginDate;
                EndDate = endDate;
                SupplementaryTxt = supplementaryTxt;
                CampEntityList = new List<BookingHolidayCampUserJson>();
            }

        }

        public class BookingHolidayCampUserJson
        {
            public int Id { get; set; }
            public string NameFirstName { get; set; }
            public DateTime BirthDate { get; set; }
            public string? Address { get; set; }
            public string? Mail { get; set; }
            public string? Tel1 { get; set; }
            public string? Tel2 { get; set; }
            public string PositionStr { get; set; }
            public Booking_State Status { get; set; }
            public DateTime DateC { get; set; }
            public string? Ano { get; set; }
            public int ManagerId { get; set; }

            public BookingHolidayCampUserJson() { }
            public BookingHolidayCampUserJson(int activity_Id, string nameFirstName)
            {
                Id = activity_Id;
                NameFirstName = nameFirstName;
            }
            /// <summary>
            /// Chains to the two-argument constructor, so activity_Id lands in Id and NameFirstName
            /// is set first. Both phones pass through TexteFormat.FormatPhone, so Tel1 and Tel2
            /// hold the formatted text rather than the raw input.
            /// </summary>
            public BookingHolidayCampUserJson(int activity_Id, DateTime dateC, string nameFirstName, DateTime birthDate, string? address, string? mail, string? tel1, string? tel2, Booking_State status, string ano, int managerId) :
                this(activity_Id, nameFirstName)
            {
                DateC = dateC;
                BirthDate = birthDate;
                Address = address;
                Mail = mail;
                Tel1 = TexteFormat.FormatPhone(tel1);
                Tel2 = TexteFormat.FormatPhone(tel2);
                Status = status;
                Ano = ano;
                ManagerId = managerId;
            }
        }

        /// <summary>
        /// Both constructors create an empty AbosList, so HasValue can iterate it at once. Period
        /// is set only by the three-argument constructor.
        /// </summary>
        public class BookingHolidayUserJson
        {
            public BookingHolidayPeriodJson Period { get; set; }

            public BookingHolidayUserJson(int idE, string name, BookingHolidayPeriodJson period)
            {
                IdE = idE;
                EntNameFirstName = name;
                AbosList = new List<BookingHolidayAboJson>();
                Period = period;
            }
            public BookingHolidayUserJson()
            {
                AbosList = new List<BookingHolidayAboJson>();
            }
            public int IdE { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("Ent")]
            public string EntNameFirstName { get; set; }

            public List<BookingHolidayAboJson> AbosList { get; set; }

            /// <summary>
            /// Returns true at the first Abo that reports data, which needs some day to hold a row
            /// with an activity. An empty AbosList gives false.
            /// </summary>
            public bool HasValue()
            {
                foreach (var aboItem in AbosList)
                {
                    if (aboItem.HasValue())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public class BookingHolidayAboJson
        {
            /// <summary>
            /// Back-reference to the owning person, kept out of JSON so serializing the tree does
            /// not loop. No constructor here assigns it, and it is null after deserialization.
            /// </summary>
            [System.Text.Json.Serialization.JsonIgnore]
            public BookingHolidayUserJson Parent;
            public string AgeRange { get; set; }
            public int AgeRangeId { get; set; }
            public List<Base_StrInt> AgeRangePrevNextList { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("Id")]
            public int AboId { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("ServId")]
            public int ServiceId { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("Serv")]
            public string ServiceName { get; set; }
            [System.Text.Json.Serialization.JsonPropertyName("Days")]
            public BookingHolidayDayListJson PeriodDaysList { get; set; }
            public bool Pre { get; set; }

            /// <summary>
            /// The day container gets only the begin and end dates, and its DaysList starts empty.
            /// Days must be added before HasValue can return true.
            /// </summary>
            public BookingHolidayAboJson(int aboId, int servId, string servName, int ageRangeId, string ageRange, DateTime beginDate, DateTime endDate, bool pre)
            {
                AboId = aboId;
                ServiceId = servId;
                ServiceName = servName;
                AgeRangeId = ageRangeId;
                AgeRange = ageRange;
                PeriodDaysList = new BookingHolidayDayListJson(beginDate, endDate);
                AgeRangePrevNextList = new List<Base_StrInt>();
                Pre = pre;
            }

            public BookingHolidayAboJson() { }

            public bool HasValue()
            {
                foreach (var dayItem in PeriodDaysList.DaysList)
                {
                    if (dayItem.HasValue())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// DaysList starts as an empty list through its initializer, even with the parameterless
        /// constructor.
        /// </summary>
        public class BookingHolidayDayListJson
        {
            [System.Text.Json.Serialization.JsonIgnore]
            public BookingHolidayAboJson Parent;
            public BookingHolidayDayListJson() { }

            public BookingHolidayDayListJson(DateTime beginDate, DateTime endDate)
            {
                BeginDate = beginDate;
                EndDate = endDate;
            }

            public DateTime BeginDate { get; set; }
            public DateTime EndDate { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("Days")]
            public List<BookingHolidayDayJson> DaysList { get; set; } = new List<BookingHolidayDayJson>();

            [System.Text.Json.Serialization.JsonPropertyName("Childs")]
            public string ChildListToUpdate { get; set; }
        }

        public class BookingHolidayDayJson
        {
            [System.Text.Json.Serialization.JsonIgnore]
            public BookingHolidayDayListJson Parent;
            public BookingHolidayDayJson() { }
            public BookingHolidayDayJson(DateTime dDay)
            {
                DDay = dDay;
            }

            public DateTime DDay { get; set; }
            public bool HideDDay { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("Rows")]
            public List<BookingHolidayRowJson> RowsList { get; set; } = new List<BookingHolidayRowJson>();

            /// <summary>
            /// True when any row of the day holds an activity; rows that are all empty count as no
            /// value.
            /// </summary>
            public bool HasValue()
            {
                foreach (var row in RowsList)
                {
                    if (row.HasValue())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public class BookingHolidayRowJson
        {
            [System.Text.Json.Serialization.JsonIgnore]
            public BookingHolidayDayJson Parent;
            /// <summary>
            /// Lowest level of the HasValue chain: a row counts only if its list has an element,
            /// which a new row lacks.
            /// </summary>
            public bool HasValue()
            {
                return ActivitiesList.Any();
            }
            [System.Text.Json.Serialization.JsonPropertyName("Acts")]
            public List<BookingHolidayActivityJson> ActivitiesList { get; set; } = new List<BookingHolidayActivityJson>();
        }

        /// <summary>
        /// One bookable activity, and the base type of camps. Parent is the containing row, whose
        /// own Parent is the day that jsId reads.
        /// </summary>
        public class BookingHolidayActivityJson
        {
            [System.Text.Json.Serialization.JsonIgnore]
            public BookingHolidayRowJson Parent;

            public bool localShowDetails;
            /// <summary>
            /// Copies each argument as given. The bool foodNo_Enabled is converted with ToNonOui
            /// into the NonOui value that ShouldSerializeFoodNo_Enabled compares with Oui.
            /// </summary>
            public BookingHolidayActivityJson(DateTime early, bool full, bool late, bool cancelLate, int activityId, Booking_State status, string? txt, string? html, int places, DaySpan span, bool foodNo_Enabled)
            {
                Early = early;
                Full = full;
                Late = late;
                CancelLate = cancelLate;
                ActivityId = activityId;
                Status = status;
                Txt = txt;
                Html = html;
                Places = places;
                Span = span;
                FoodNo_Enabled = foodNo_Enabled.ToNonOui();
            }

            public BookingHolidayActivityJson() { }

            public DateTime Early { get; set; }
            public Holiday_Activity_Icons Icons { get; set; }
            public bool Full { get; set; }
            public bool Late { get; set; }
            public bool CancelLate { get; set; }
            public int ActivityId { get; set; }
            public Booking_State Status { get; set; }
            public string? Txt { get; set; }
            public string? Html { get; set; }
            public int Places { get; set; }
            public DaySpan Span { get; set; }
            public Enums.NonOui FoodNo_Enabled { get; set; }
            /// <summary>
            /// For serializers that honour the ShouldSerialize naming pattern, FoodNo_Enabled is
            /// written only when it equals Oui, and FoodNo only when it is true.
            /// </summary>
            public bool ShouldSerializeFoodNo_Enabled() { return FoodNo_Enabled == Enums.NonOui.Oui; }
            public bool FoodNo { get; set; }
            public bool ShouldSerializeFoodNo() { return FoodNo; }

            /// <summary>
            /// Joins aboId and ActivityId, each padded to six digits, with the owning day's date as
            /// yyMMdd, reached through Parent and then its Parent. For example, aboId 42 and
            /// ActivityId 7 give "000042000007" plus six date digits. If either Parent is null the
            /// date part is null and counts as empty, so the key is 12 characters. Values above
            /// 999999 or below zero lengthen a part, since the format pads but never truncates.
            /// </summary>
            public string jsId(int aboId)
            {
                return aboId.ToString("000000") + ActivityId.ToString("000000") + Parent?.Parent?.DDay.ToString("yyMMdd");
            }
        }

        /// <summary>
        /// The values are explicit. System.Text.Json writes enums as these numbers unless a string
        /// converter is set, so renumbering changes what clients receive.
        /// </summary>
        public enum BookingCampStatus
        {
            None = 0,
            BornNoGood = 1,
            WaitList = 2,
            Registered = 3,
            NotAvailable = 4
        }

        /// <summary>
        /// None of the root properties is initialized, so each stays null or zero until it is
        /// assigned.
        /// </summary>
        public List<BookingHolidayUserJson> BookingUserList { get; set; }
        public string? ServerMessage { get; set; }
        public int CartQty { get; set; }
        public List<string> RulesToValidate { get; set; }

        public class BookingHolidayStatusJson
        {
            public int AboId { get; set; }
            public int ActivityId { get; set; }
            public bool FoodNo { get; set; }
            public Booking_State Status { get; set; }
        }
        /// <summary>
        /// A reply to a booking change. BookingHolidayStatusList starts empty, so callers can add
        /// entries to it directly.
        /// </summary>
        public class BookingHolidayReturnJson
        {
            public BookingHolidayReturnJson() { }
            public BookingHolidayReturnJson(int cartQty) { CartQty = cartQty; }

            public int CartQty { get; set; }
            public string? Ano { get; set; }
            public string? ServerMessage { get; set; }
            public List<BookingHolidayStatusJson> BookingHolidayStatusList { get; set; } = new List<BookingHolidayStatusJson>();
        }

    }
}
