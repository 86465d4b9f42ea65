/*
 * Holds one configured period, with an id, two type numbers, a name, a start date and an end date.
 * GetErrorList checks the period and returns French messages; an empty list means the period
 * passes.
 */
namespace wPostGet_All
{
    public class ConfigPeriod_Json
    {
        public int Id { get; set; }
        public int Type { get; set; }
        public int IdType { get; set; }
        public string Name { get; set; }
        public DateTime DateD { get; set; }
        public DateTime DateF { get; set; }


        public ConfigPeriod_Json() { }

        public ConfigPeriod_Json(int id, int type, int idType, string libel, DateTime dateD, DateTime dateF)
        {
            Id = id;
            Type = type;
            IdType = idType;
            Name = libel;
            DateD = dateD;
            DateF = dateF;
        }


        public List<string> GetErrorList()
        {
            List<string> l = new();
            if (string.IsNullOrEmpty(Name))
                l.Add("L'appellation est vide.");
            // AmiCommun.DateHours.Date1900 is the value treated as an unset date, for the start
            // here and for the end below.
            if (DateD == AmiCommun.DateHours.Date1900)
                l.Add("Le champ de la date de début est vide.");
            if (DateF == AmiCommun.DateHours.Date1900)
                l.Add("Le champ de la date de fin est vide.");
            // The four checks are independent and none returns early, so a single period can
            // collect several messages at once.
            if (DateF < DateD)
                l.Add("La date de fin est inférieure à la date du début.");

            return l;
        }
    }
}
