/*
 * Holds a household's organisation id, matricule (or the reasons it is missing) and family
 * situation. It turns them into an HTML summary and a list of validation messages. Summary and
 * SelectedOrg resolve Organisme, a numeric id stored as text, against an ObjetIdPlus array
 * supplied by the caller. HomeErrorList's checks depend on the caller's two flags. Empty strings
 * are the unset value for the text fields, and the ShouldSerialize methods keep them out of the
 * XML.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using AmiCommun;
using AmiLite;
using AmiLite.Enums;
using static AmiCommun.Ext;
using static AmiCommun.ReflectService;

namespace wPostGet_All;

[Serializable, XmlRoot(ElementName = "home")]
public class FamilyProfile_HomeJson
{
	[XmlIgnore] public bool Empty;

	[XmlAttribute("Org"), Description("Organisme")]
	public string Organisme { get; set; } = "";
	public bool ShouldSerializeOrganisme() => Organisme != "";

	[XmlAttribute("Matri"), Description("Matricule")]
	public string Matricule { get; set; } = "";
	public bool ShouldSerializeMatricule() => Matricule != "";

	[XmlIgnore, Description("ApiParticulier")]
	public bool ApiParticulier { get; set; }
	public bool ShouldSerializeApiParticulier() => ApiParticulier;

	[XmlAttribute("FConnect"), Description("FranceConnect")]
	public bool FranceConnect { get; set; }
	public bool ShouldSerializeFranceConnect() => FranceConnect;

	[XmlAttribute("NoMat")]
	public NonOui NoMatricule { get; set; }
	public bool ShouldSerializeNoMatricule() => NoMatricule == NonOui.Oui;

	/// <summary>
	/// A bool view of NoMatricule, excluded from both XML and System.Text.Json output; the setter
	/// converts through ToNonOui.
	/// </summary>
	[XmlIgnore, System.Text.Json.Serialization.JsonIgnore]
	public bool NoMatriculeForView
	{ get => NoMatricule == NonOui.Oui; set => NoMatricule = value.ToNonOui(); }


	[XmlAttribute("NoMatWhy")]
	public string NoMatriculeWhy { get; set; } = "";
	public bool ShouldSerializeNoMatriculeWhy() => NoMatriculeWhy != "";

	[XmlAttribute("NoMatDate")]
	public string NoMatriculeDate { get; set; } = "";
	public bool ShouldSerializeNoMatriculeDate() => NoMatriculeDate != "";

	[XmlAttribute("NoMatMotif")]
	public string NoMatriculeMotif { get; set; } = "";
	public bool ShouldSerializeNoMatriculeMotif() => NoMatriculeMotif != "";

	[XmlAttribute, Description("Situation familiale")]
	public Situation Situation { get; set; }
	public bool ShouldSerializeSituation() => Situation != 0;

	[XmlIgnore, Browsable(false)]
	public bool DBChangesPending { get; set; }

	public FamilyProfile_HomeJson() { }

	/// <summary>
	/// ApiParticulier and FranceConnect are not set here and keep their defaults.
	/// </summary>
	public FamilyProfile_HomeJson(string organisme, string matricule, NonOui noMatricule, string noMatriculeWhy,
						string noMatriculeDate, string noMatriculeMotif, Situation situation)
	{
		Organisme = organisme;
		Matricule = matricule;
		NoMatricule = noMatricule;
		NoMatriculeWhy = noMatriculeWhy;
		NoMatriculeDate = noMatriculeDate;
		NoMatriculeMotif = noMatriculeMotif;
		Situation = situation;
	}

	/// <summary>
	/// A null Organisme skips the lookup, and an empty or unmatched one shows "inconnu". The
	/// organisation name and matricule are HTML-encoded; the situation description is not.
	/// </summary>
	public string Summary(ObjetIdPlus[] Organismes)
	{
		var one = Organisme == null ? null : SelectedOrg(Organismes);
		string org = one == null ? "inconnu" : one.Str1;
		return "Situation familiale : <strong>" + Situation.GetDescription() + "</strong><br />Organisme : <strong>" + System.Net.WebUtility.HtmlEncode(org) +
				(string.IsNullOrEmpty(Matricule) ? "" : " (" + System.Net.WebUtility.HtmlEncode(Matricule) + ")") + "</strong><br />";
	}

	/// <summary>
	/// Organisme holds a numeric id as text; an empty Organisme matches no organisation and gives null.
	/// Convert.ToInt32 throws on other non-numeric text. SingleOrDefault throws if two entries share the id.
	/// </summary>
	public ObjetIdPlus SelectedOrg(ObjetIdPlus[] Organismes) =>
			Organismes.Where(x => Organisme != "" && Convert.ToInt32(Organisme) == x.Id).SingleOrDefault();

	/// <summary>
	/// The digits-only check runs whatever MatriculeNeeded says and is skipped when no matricule is
	/// declared; the other checks need MatriculeNeeded. On the matricule path only the first
	/// failing check reports, and Convert.ToInt32 throws if Organisme is non-numeric text.
	/// </summary>
	public List<string> HomeErrorList(bool MatIsCAF, bool MatriculeNeeded)
	{
		var ret = new List<string>();
		if (!NoMatriculeForView && !string.IsNullOrEmpty(Matricule) && !NumericFormat.IsNumeric(Matricule))
			ret.Add("Foyer : Le numéro d'allocataire ne doit contenir que des chiffres");
		if (!MatriculeNeeded)
			return ret;
		// The three reason fields are checked independently, so up to three messages can be added.
		if (NoMatriculeForView)
		{
			if (string.IsNullOrEmpty(NoMatriculeWhy)) ret.Add("Foyer : Merci de renseigner pourquoi vous n'avez pas de numéro d'allocataire.");
			if (string.IsNullOrEmpty(NoMatriculeDate)) ret.Add("Foyer : Merci de renseigner la date de votre demande a la CAF..");
			if (string.IsNullOrEmpty(NoMatriculeMotif)) ret.Add("Foyer : Merci de renseigner les démarches entamées auprès de la CAF..");
		}
		else if (string.IsNullOrEmpty(Matricule) || Matricule.Length < 6)
			ret.Add("Foyer : Numéro d'allocataire non valide");
		else if (string.IsNullOrEmpty(Organisme) || Convert.ToInt32(Organisme) == 0)
			ret.Add("Foyer : Organisme non renseigné");
		else if (MatIsCAF)
		{
			// Example with MatIsCAF: "123456" passes the six-character minimum but fails here.
			// "12345A7" also failed the first check, so it produces both messages.
			if (Matricule.Length != 7 || !NumericFormat.IsNumeric(Matricule))
				ret.Add("Foyer : Le numéro d'allocataire CAF doit contenir 7 chiffres");
		}
		return ret;
	}


}
