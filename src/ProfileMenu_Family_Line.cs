/*
 * One line of a family menu: a responsible person's id, name and demand count, plus a Selected
 * flag.
 */
namespace wPostGet_All;

public class ProfileMenu_Family_Line
{
    public int Responsable_Id { get; set; }
    public string? Responsable_Name { get; set; }

    public int Responsable_Demands_Count { get; set; }
    /// <summary>
    /// Unlike the other members, this is a plain field. The constructor does not set it, so it
    /// starts false.
    /// </summary>
    public bool Selected;

    // ******************************************************************
    public ProfileMenu_Family_Line() { }

    // ******************************************************************
    public ProfileMenu_Family_Line(int responsable_Id, string? responsable_Name, int responsable_Demands_Count)
    {
        Responsable_Id = responsable_Id;
        Responsable_Name = responsable_Name;
        Responsable_Demands_Count = responsable_Demands_Count;
    }
}
