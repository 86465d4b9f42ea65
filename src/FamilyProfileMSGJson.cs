/*
 * Collects possible duplicate accounts and renders them as an HTML warning. DuplicatesList.Fill
 * groups each reported match under its account or e-mail key in one Duplicates entry. Each
 * Duplicates combines its matches' percentages into one score. ToString writes each account with
 * wording chosen by that score and by FromFamily, followed by the HTML-encoded match messages.
 */
using System.Net;
using System.Text;

namespace wPostGet_All;

public class Duplicates
{
    public string RespOrMail { get; set; } = "";
    public List<DuplicatesPercent> DuplicatesPercentList { get; set; } = new();
    /// <summary>
    /// A single match gives its own percentage, and any match at 100 gives 100. Otherwise the
    /// average (rounded by Convert.ToInt32) is taken as the start, and current + (100 - current) *
    /// avg / 100 is applied count-1 times with integer division. For example, [50, 70] has avg 60,
    /// and one step gives 60 + 40*60/100 = 84. An empty list throws in Max.
    /// </summary>
    public int Percentage => DuplicatesPercentList.Count == 1 ? DuplicatesPercentList[0].Percentage :
                                                               !DuplicatesPercentList.Select(x => x.Percentage).Max().Equals(100) ?
                                                                  (int)Enumerable.Range(1, DuplicatesPercentList.Count - 1)
                                                                                       .Aggregate((long)Convert.ToInt32(DuplicatesPercentList.Select(x => x.Percentage).Average()),
                                                                                                  (current, _) => current + (100L - current) * Convert.ToInt32(DuplicatesPercentList.Select(x => x.Percentage).Average()) / 100L) :
                                                                 100;

    public enum DuplicateValue
    {
        none, home_caf, resp_name, resp_nameadr, resp_phone, conj_phone, child_name, conj_mail
    }
}

public class DuplicatesPercent
{
    public string Message { get; set; }
    public int Percentage { get; set; }
    public Duplicates.DuplicateValue DuplicateType { get; set; }
}

public class DuplicatesList
{
    public bool FromFamily;
    public List<Duplicates> Duplicatespossible { get; set; } = new();

    /// <summary>
    /// Max throws InvalidOperationException when Duplicatespossible is empty, so
    /// ToString-independent callers must check that something was filled first.
    /// </summary>
    public int Percentage => Duplicatespossible.Select(x => x.Percentage).Max();

    public DuplicatesList(bool fromFamily = true) => FromFamily = fromFamily;
    public DuplicatesList() : this(true)
    {
    }

    public void Fill(string respOrMail, Duplicates.DuplicateValue duplicateType, string message, int percentage)
    {
        // SingleOrDefault needs at most one entry per key. Fill keeps that rule by adding an entry
        // only when none matches. The key comparison is exact and case-sensitive.
        Duplicates d = Duplicatespossible.Where(x => x.RespOrMail == respOrMail).SingleOrDefault();
        if (d == null)
        {
            d = new() { RespOrMail = respOrMail };
            Duplicatespossible.Add(d);
        }

        d.DuplicatesPercentList.Add(new() { DuplicateType = duplicateType, Message = message, Percentage = percentage });
    }

    public override string ToString()
    {
        StringBuilder sb = new();
        foreach (Duplicates duplicate in Duplicatespossible)
        {
            sb.Append($"Compte existant : <strong>{WebUtility.HtmlEncode(duplicate.RespOrMail)}</strong> :<br />");
            if (FromFamily)
            {
                // Only scores above 85 get the stronger wording; exactly 85 falls to the weaker
                // one.
                if (duplicate.Percentage > 85)
                    sb.Append($"<small><u>Il est fort probable que ce compte soit le vôtre</u> :");
                else
                    sb.Append($"<small>Ce compte pourrait bien être à vous :");
            }
            else
            {
                if (duplicate.Percentage > 85)
                    sb.Append($"<small>Ce compte est <strong>probablement</strong> celui correspondant à cette demande !");
                else
                    sb.Append($"<small>Ce compte pourrait bien être associée à cette demande...");
            }

            // Messages are HTML-encoded, like the account.
            sb.Append($"<ul class='m-0 p-0 text-danger'><li>{string.Join("</li><li>", duplicate.DuplicatesPercentList.Select(x => WebUtility.HtmlEncode(x.Message)))}</li></ul></small><br />");
        }

        return sb.ToString();
    }
}
