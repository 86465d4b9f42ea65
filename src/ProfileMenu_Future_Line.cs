/*
 * One line of a menu of future registrations: a login, display text, a badge, the last update time
 * and a Selected flag.
 */
namespace wPostGet_All;

public class ProfileMenu_Future_Line
{
    public string Login { get; set; }
    public string Text { get; set; }
    public TypeBdg Badge { get; set; }
    public DateTime LastUpdate { get; set; }
    public bool Selected { get; set; }
    public enum TypeBdg
    {
        /// <summary>
        /// RegisterUpdate takes 2 after RegisterOK; RegisterToDel is set apart at 10.
        /// </summary>
        RegisterOK = 1, RegisterUpdate, RegisterToDel = 10
    }

    public ProfileMenu_Future_Line() { }
    public ProfileMenu_Future_Line(string login, string text, TypeBdg badge, DateTime lastUpdate)
    {
        Login = login;
        Text = text;
        Badge = badge;
        LastUpdate = lastUpdate;
    }
}
