/*
 * Groups the booking modules on offer with a server message, cart quantity and parameter.
 */
using MaliceLite;

namespace wPostGet_All;

public class BookingBaseJson
{
    public BookingModule[] BookingTypes { get; set; }
    public string ServerMessage { get; set; }
    public int CartQty { get; set; }
    public string Param { get; set; }

    public BookingBaseJson()
    {
    }
}
