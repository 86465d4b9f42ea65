/*
 * Describes a file attached to an entity, adding its type, keywords, linked sites, dates and a
 * size to the FileDataJson base. Sites travel as a bracketed string such as "[3][7]": StrToIntList
 * reads it into a list and SitesStr writes it back. KnownSize prefers the base's Size() when Data
 * holds rows and falls back to the serialized _Size otherwise.
 */
namespace wPostGet_All
{
    public class EntityFileJson : FileDataJson
    {
        public int EntityFor { get; set; }                          // Id de l'enfant lie'
        public string? Description { get; set; }
        public AmiLite.Enums.FilesType FileType { get; set; }
        public string Keywords { get; set; }
        public List<int> SitesId { get; set; }
        public int Id { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime ValidatedDate { get; set; }

        public long _Size { get; set; }                             ///// N'existe QUE pour Json

        /// <summary>
        /// Taille, on privilegie Data si plein
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public long KnownSize
        {
            get
            {
                // When Data has no rows, the serialized _Size is returned. Otherwise Size() wins,
                // so setting KnownSize changes nothing visible while Data holds rows.
                if (!Data.HasRows())
                    return _Size;

                return Size();
            }

            set => _Size = value;
        }

        [System.Text.Json.Serialization.JsonIgnore]
        public bool FromFileNeeded { get; set; }


        // ******************************************************************
        public EntityFileJson()
        {
            SitesId = new List<int>();
        }

        // ******************************************************************
        public EntityFileJson(byte[] data, string fullname)
        {
            SitesId = new List<int>();
            Data = data;
            FullName = fullname;
        }

        // ******************************************************************
        public EntityFileJson(int id, string fullname, string? description, string? keywords, AmiLite.Enums.FilesType type, string sitesStr, int entityFor, DateTime endDate, DateTime validatedDate, long knownSize, bool paper)
        {
            Id = id;
            FullName = fullname;
            Description = description;
            Keywords = keywords;
            FileType = type;
            // A null sitesStr makes StrToIntList throw here, so callers must pass at least an
            // empty string.
            SitesId = StrToIntList(sitesStr);
            EntityFor = entityFor;
            EndDate = endDate;
            ValidatedDate = validatedDate;
            KnownSize = knownSize;
            Paper = paper;
        }


        // ******************************************************************
        public static List<int> StrToIntList(string str) => str.Split('[').Skip(1).Select(x => int.Parse(x.TrimEnd(']'))).ToList();

        // ******************************************************************
        public string SitesStr()
        {
            // A null or empty list is written as "[0]", which StrToIntList reads back as [0] and
            // not as an empty list.
            if (SitesId == null || SitesId.Count == 0)
                return "[0]";

            // Each id becomes the characters of "[id]" and they are joined in list order, so [3,
            // 7] gives "[3][7]".
            return new string(SitesId?.SelectMany(x => $"[{x}]")?.ToArray());
        }
    }
}
