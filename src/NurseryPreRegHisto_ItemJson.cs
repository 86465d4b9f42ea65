/*
 * One entry in a pre-registration's history, with helpers that turn its timestamp into a relative
 * French label and pick the icon by SenderIsAdmin.
 */
using System;

namespace wPostGet_All
{
    public class NurseryPreRegHisto_ItemJson
    {
        public int Id { get; set; }
        public bool SenderIsAdmin { get; set; }
        public string SenderName { get; set; }
        public string Comment { get; set; }
        public DateTime DateC { get; set; }

        /// <summary>
        /// Entries from the last 15 minutes, or in the future, read as just now, with firstHisto
        /// choosing the wording. Up to an hour gives whole minutes, and up to ten hours gives
        /// truncated hours (3 h 50 gives 3). Older entries show the full date with a literal h, as
        /// in 14h05.
        /// </summary>
        public string DateC_(bool firstHisto)
        {
            if (DateC > DateTime.Now.AddMinutes(-15))
            {
                if (!firstHisto) return "juste avant";
                return "à l'instant";
            }
            if (DateC > DateTime.Now.AddHours(-1))
                return "il y a " + ((int)(DateTime.Now - DateC).TotalMinutes).ToString() + " minutes.";
            if (DateC > DateTime.Now.AddHours(-10))
                return "il y a " + ((int)(DateTime.Now - DateC).TotalHours).ToString() + " heures.";
            return "le " + DateC.ToString("dd/MM/yyyy à HH\\hmm");
        }
        public string Img()
        {
            if (!SenderIsAdmin)
                return "/content/images/icons8-famille-homme-femme-96.png";
            return "/content/images/icons8-utilisateur-vérifié-femme-96.png";
        }
    }
}
