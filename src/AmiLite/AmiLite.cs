namespace AmiLite
{
    /// <summary>
    /// A label with its id, as offered in the drop-down lists.
    /// </summary>
    public class ObjetId
    {
        public string Objet { get; set; }
        public int Id { get; set; }

        public ObjetId() { }
        public ObjetId(string objet, int id)
        {
            Objet = objet;
            Id = id;
        }
    }

    /// <summary>
    /// An id with its label in Str1, as given for organisations and children.
    /// </summary>
    public class ObjetIdPlus
    {
        public int Id { get; set; }
        public string Str1 { get; set; }
    }

    /// <summary>
    /// A label (Str) with its key (Int).
    /// </summary>
    public class Base_StrInt
    {
        public string Str { get; set; }
        public int Int { get; set; }
    }

    /// <summary>
    /// A label with a long value, such as a file name with its size.
    /// </summary>
    public class Base_StrLong
    {
        public string Str { get; set; }
        public long Long { get; set; }
    }

    /// <summary>
    /// Two strings, such as a season key with its label.
    /// </summary>
    public class Base_2str
    {
        public string Str1 { get; set; }
        public string Str2 { get; set; }
    }

    /// <summary>
    /// An id-label with its child nodes.
    /// </summary>
    public class Base_ObjTree
    {
        public string Objet { get; set; }
        public int Id { get; set; }
        public List<Base_ObjTree> Children { get; set; }
    }

    /// <summary>
    /// A begin and an end date.
    /// </summary>
    public class DateBeginEnd
    {
        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
    }

    /// <summary>
    /// Who may book: birth-date window (MinValue = unset), services and age range.
    /// </summary>
    public class Quotas
    {
        public enum Age_Method { No_age, Age }

        public DateTime BornMinDate { get; set; } = DateTime.MinValue;
        public DateTime BornMaxDate { get; set; } = DateTime.MinValue;
        public int[] ServiceIds { get; set; }
        public Age_Method AgeMethod { get; set; }
        public int AgeMin { get; set; }
        public int AgeMax { get; set; }
    }

    /// <summary>
    /// Message sent back by the API with a profile; no member is read by this library.
    /// </summary>
    public class ApiMsg
    {
    }

    /// <summary>
    /// Row header of the after-school grid; no member is read by this library.
    /// </summary>
    public class Slot
    {
    }
}
