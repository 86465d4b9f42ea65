/*
 * Describes one file that must be supplied: its type, two descriptions, a reference id and the
 * entity it is for.
 */
namespace wPostGet_All
{
    public class FileNeededJson
    {
        public int Id { get; set; }
        public int RefId { get; set; }
        public AmiLite.Enums.FilesType FileType { get; set; }
        public string? Description { get; set; }
        public string? AboNursDesc { get; set; }
        public int EntityFor { get; set; }
    }
}
