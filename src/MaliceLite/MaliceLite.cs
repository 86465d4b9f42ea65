using AmiLite.Enums;

namespace MaliceLite
{
    /// <summary>
    /// Holiday activity as set up by the staff: its slot, its HTML text, the no-meal option and the
    /// registration window (MinValue = not entered).
    /// </summary>
    public class Holiday_Activity
    {
        public DaySpan RowSpans { get; set; }
        /// <summary>
        /// Slot of the activity in the day; 0 means no slot.
        /// </summary>
        public byte RowSpanByte { get; set; }
        public string HtmlValue { get; set; }
        public NonOui FoodNo_Enabled { get; set; }
        public DateTime RegisterBegin { get; set; } = DateTime.MinValue;
        public DateTime RegisterEnd { get; set; } = DateTime.MinValue;
    }

    /// <summary>
    /// Span of an activity over the rows of a day; no member is read by this library.
    /// </summary>
    public class DaySpan
    {
    }

    /// <summary>
    /// Icons shown beside a holiday activity; no member is read by this library.
    /// </summary>
    public class Holiday_Activity_Icons
    {
    }

    /// <summary>
    /// Answer and cancel delays of a holiday period; no member is read by this library.
    /// </summary>
    public class OKCancelDelays
    {
    }

    /// <summary>
    /// A booking module offered on the booking screen; no member is read by this library.
    /// </summary>
    public class BookingModule
    {
    }

    /// <summary>
    /// One question of the nursery pre-registration form, with the message shown when its answer is
    /// wrong.
    /// </summary>
    public class NurseryPreRegItem
    {
        public enum NurseryPreRegItem_Key
        {
            Child, SelectedStructures, AssMatTown, AssMatDate, BeginDate, RespWork, RespWorkTown, Conj, ConjWork,
            ConjWorkTown, OtherChildInTerritory, OtherChildInSameStruc, OtherChildInSameTown, OtherChildInDetails, Needs
        }

        public NurseryPreRegItem_Key ItemKey { get; set; }
        public string ErrorMsg { get; set; }
    }
}
