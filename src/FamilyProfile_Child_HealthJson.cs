/*
 * Holds a child's health record and renders it three ways: a short comma-separated summary
 * (ToString), an HTML block for display (ToHtmlString), and, for allergies, a line-based text form
 * that AllergyFillFrom parses back. The ShouldSerialize methods decide which values are written to
 * XML, and both renderers also use them as "is this filled in" tests, so changing one changes both
 * what is stored and what is shown. MinifyValues trims text and drops allergy entries with a blank
 * Pb before storage. The nested Allergy groups an asthma flag and three lists of AllergyPbSol
 * pairs, each a problem and its remedy.
 */
using System.ComponentModel;
using System.Text;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using AmiCommun;
using AmiLite;
using AmiLite.Enums;
using static AmiCommun.Ext;
using static AmiCommun.ReflectService;

namespace wPostGet_All;

[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
public class FamilyProfile_Child_HealthJson : ICloneable
{
	[DisplayName("Allergies")]
	public Allergy Allergies { get; set; } = new();

	public bool ShouldSerializeAllergies() => !string.IsNullOrEmpty(Allergies.ToString());

	[XmlAttribute, DisplayName("Traitement médical")]
	public string MedTrt { get; set; }
	public bool ShouldSerializeMedTrt() => !string.IsNullOrEmpty(MedTrt);

	[XmlAttribute, DisplayName("P.A.I.")]
	public string PAI { get; set; }
	public bool ShouldSerializePAI() => !string.IsNullOrEmpty(PAI);

	[XmlAttribute, DisplayName("Difficultés de santé")]
	public string HealthPb { get; set; }
	public bool ShouldSerializeHealthPb() => !string.IsNullOrEmpty(HealthPb);

	[XmlAttribute, DisplayName("Médecin traitant")]
	public string Dr { get; set; }
	public bool ShouldSerializeDr() => !string.IsNullOrEmpty(Dr);

	[XmlAttribute, DisplayName("Médecin traitant téléphone")]
	public string DrPhone { get; set; }
	public bool ShouldSerializeDrPhone() => !string.IsNullOrEmpty(DrPhone);

	[XmlAttribute, DisplayName("Numéro de sécurité sociale")]
	public string NumSecSoc { get; set; }
	public bool ShouldSerializeNumSecSoc() => !string.IsNullOrEmpty(NumSecSoc);

	[XmlAttribute, DisplayName("Appareillage (lunettes,prothèses auditives ...)")]
	public string Equipment { get; set; }
	public bool ShouldSerializeEquipment() => !string.IsNullOrEmpty(Equipment);

	[XmlAttribute, DisplayName("Vaccination")]
	public NonOui Vacc { get; set; }
	/// <summary>
	/// Any NonOui value above zero counts as answered. VaccDate is written only when this holds and
	/// the date differs from DateTime.MinValue, which marks it as unset.
	/// </summary>
	public bool ShouldSerializeVacc() => Vacc > 0;

	[XmlAttribute, DisplayName("Vaccination, date de validité")]
	public DateTime VaccDate { get; set; } = DateTime.MinValue;
	public bool ShouldSerializeVaccDate() => ShouldSerializeVacc() && VaccDate != DateTime.MinValue;

	/// <summary>
	/// Stored under the XML name Validated, hidden from property grids, and written only when Oui.
	/// ToHtmlString renders nothing when it is Non.
	/// </summary>
	[XmlAttribute("Validated"), Browsable(false)]
	public NonOui ValidatedByFamily { get; set; }
	public bool ShouldSerializeValidatedByFamily() => ValidatedByFamily == NonOui.Oui;

	[XmlAttribute, DisplayName("Handicap reconnu MDPH")]
	public NonOui MDPH { get; set; }
	public bool ShouldSerializeMDPH() => MDPH == NonOui.Oui;

	[XmlIgnore, Browsable(false)]
	public bool DBChangesPending { get; set; }

	/// <summary>
	/// Lists the filled sections in a fixed order, and the prev flag puts a separator only after
	/// the first one. For example, MDPH Oui plus a PAI text gives "MDPH, PAI".
	/// </summary>
	public override string ToString()
	{
		string val = ""; bool prev = false;
		if (ShouldSerializeMDPH()) { val = val + (prev ? ", " : "") + "MDPH"; prev = true; }
		if (ShouldSerializeAllergies()) { val = val + (prev ? ", " : "") + "Allergies"; prev = true; }
		if (ShouldSerializeMedTrt()) { val = val + (prev ? ", " : "") + "Traitement"; prev = true; }
		if (ShouldSerializePAI()) { val = val + (prev ? ", " : "") + "PAI"; prev = true; }
		if (ShouldSerializeHealthPb()) { val = val + (prev ? ", " : "") + "Difficultés"; prev = true; }
		// Doctor name and phone are joined even when only one of them is set. A null Dr
		// concatenates as empty text.
		if (ShouldSerializeDr() || ShouldSerializeDrPhone()) { val = val + (prev ? ", " : "") + "Dr " + Dr + " " + DrPhone.FormatPhone(); prev = true; }
		if (ShouldSerializeEquipment()) { val = val + (prev ? ", " : "") + Equipment; prev = true; }
		// ShouldSerializeVaccDate already requires ShouldSerializeVacc, so this fires only when
		// Vacc is above zero. Any such value other than Oui reads as not vaccinated.
		if (ShouldSerializeVacc() || ShouldSerializeVaccDate()) { val = val + (prev ? ", " : "") + (Vacc == NonOui.Oui ? "Vacciné" : "Non vacciné") + (ShouldSerializeVaccDate() ? " " + VaccDate.ToShortDateString() : ""); prev = true; }
		return val;
	}

	/// <summary>
	/// Every free-text value is HTML-encoded through Html before it is inserted into the markup.
	/// </summary>
	public string ToHtmlString()
	{
		// Only an explicit Non gives an empty string; any other value still renders.
		if (ValidatedByFamily == NonOui.Non) return "";
		string val = "Médecin : "; bool ok = false;
		// The completeness flag needs both doctor name and phone. If either is missing, the red
		// warning is appended after whatever was written.
		if (ShouldSerializeDr() || ShouldSerializeDrPhone()) { val = val + Html(Dr) + " " + Html(DrPhone.FormatPhone()); ok = (ShouldSerializeDr() && ShouldSerializeDrPhone()); }
		if (!ok) val += "<span class='text-danger'>**  Fiche incomplète ! **</span>";
		val += "<br />";
		if (ShouldSerializeMDPH()) val += "Handicap reconnu MDPH : Oui<br />";
		// The block opens only when Allergy.ToString is non-empty, which requires asthma Oui or an
		// entry with a non-empty Pb, so the list always gets at least one item.
		if (ShouldSerializeAllergies())
		{
			val += "Allergies :<br /><ul>";
			if (Allergies.Asthme == NonOui.Oui) val += "<li><strong>Asthme</strong></li>";
			// Entries with an empty Pb are skipped, while Solution is encoded as it is, even when
			// empty.
			foreach (var li in Allergies.MedPbs) if (!string.IsNullOrEmpty(li.Pb)) val = val + "<li><strong>" + Html(li.Pb) + "</strong> - " + Html(li.Solution) + "</li>";
			foreach (var li in Allergies.FoodPbs) if (!string.IsNullOrEmpty(li.Pb)) val = val + "<li><strong>" + Html(li.Pb) + "</strong> - " + Html(li.Solution) + "</li>";
			foreach (var li in Allergies.OtherPbs) if (!string.IsNullOrEmpty(li.Pb)) val = val + "<li><strong>" + Html(li.Pb) + "</strong> - " + Html(li.Solution) + "</li>";
			val += "</ul>";
		}
		if (ShouldSerializeMedTrt()) val = val + "Traitement en cours : " + Html(MedTrt) + "<br />";
		if (ShouldSerializePAI()) val = val + "PAI : " + Html(PAI) + "<br />";
		if (ShouldSerializeHealthPb()) val = val + "Difficultés de santé : " + Html(HealthPb) + "<br />";
		if (ShouldSerializeNumSecSoc()) val = val + "Numéro de sécurité sociale : " + Html(NumSecSoc) + "<br />";
		if (ShouldSerializeEquipment()) val = val + "Equipement(s) : " + Html(Equipment) + "<br />";
		return val;
	}

	private static string Html(string s) => System.Net.WebUtility.HtmlEncode(s);

	/// <summary>
	/// Removes allergy entries whose Pb is null, empty or whitespace, putting new List instances on
	/// Allergies. It then trims the kept Pb and Solution values, turns a null Solution into "", and
	/// trims the listed text fields when they are non-null.
	/// </summary>
	public void MinifyValues()
	{
		Allergies.FoodPbs = Allergies.FoodPbs.Where(x => !string.IsNullOrWhiteSpace(x.Pb)).ToList();
		Allergies.MedPbs = Allergies.MedPbs.Where(x => !string.IsNullOrWhiteSpace(x.Pb)).ToList();
		Allergies.OtherPbs = Allergies.OtherPbs.Where(x => !string.IsNullOrWhiteSpace(x.Pb)).ToList();
		// Pb is non-null here because the filter above removed null and blank ones. The items are
		// changed in place, so any copy sharing these AllergyPbSol objects also sees the trim.
		foreach (var one in Allergies.FoodPbs) { one.Pb = one.Pb.Trim(); one.Solution = one.Solution == null ? "" : one.Solution.Trim(); }
		foreach (var one in Allergies.MedPbs) { one.Pb = one.Pb.Trim(); one.Solution = one.Solution == null ? "" : one.Solution.Trim(); }
		foreach (var one in Allergies.OtherPbs) { one.Pb = one.Pb.Trim(); one.Solution = one.Solution == null ? "" : one.Solution.Trim(); }
		if (Dr != null) Dr = Dr.Trim();
		if (DrPhone != null) DrPhone = DrPhone.Trim();
		if (Equipment != null) Equipment = Equipment.Trim();
		if (NumSecSoc != null) NumSecSoc = NumSecSoc.Trim();
		if (PAI != null) PAI = PAI.Trim();
		if (HealthPb != null) HealthPb = HealthPb.Trim();
	}

	/// <summary>
	/// Typed Clone is shallow: the copy shares the same Allergy instance, so editing its allergy
	/// lists also changes the source. Only the ICloneable path gives the copy its own Allergy and lists.
	/// </summary>
	public FamilyProfile_Child_HealthJson Clone() => (FamilyProfile_Child_HealthJson)MemberwiseClone();
	object ICloneable.Clone() { var n = (FamilyProfile_Child_HealthJson)MemberwiseClone(); n.Allergies = (Allergy)((ICloneable)Allergies).Clone(); return n; }

	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class Allergy : ICloneable
	{
		[XmlAttribute] public NonOui Asthme { get; set; }
		/// <summary>
		/// Written when above zero, whereas ToString and AllergiesStrForTimeLine test specifically
		/// for Oui.
		/// </summary>
		public bool ShouldSerializeAsthme() => (Asthme > 0);

		[XmlElement("MedPb"), DisplayName("Médicaments à proscrire")]
		public List<AllergyPbSol> MedPbs { get; set; } = new List<AllergyPbSol>();
		/// <summary>
		/// True when at least one entry has a non-empty Pb, so a list holding only blank entries is
		/// left out of the XML.
		/// </summary>
		public bool ShouldSerializeMedPbs() => MedPbs.Where(x => !string.IsNullOrEmpty(x.Pb)).Any();

		[XmlElement("FoodPb"), DisplayName("Aliments à proscrire")]
		public List<AllergyPbSol> FoodPbs { get; set; } = new List<AllergyPbSol>();
		public bool ShouldSerializeFoodPbs() => FoodPbs.Where(x => !string.IsNullOrEmpty(x.Pb)).Any();

		[XmlElement("OtherPb"), DisplayName("Autres à proscrire")]
		public List<AllergyPbSol> OtherPbs { get; set; } = new List<AllergyPbSol>();
		public bool ShouldSerializeOtherPbs() => OtherPbs.Where(x => !string.IsNullOrEmpty(x.Pb)).Any();

		/// <summary>
		/// Joins the non-empty groups with ", " and the items within a group with " &amp; ". For
		/// example, asthma plus food entries Arachide and Kiwi gives "Asthme, Arachide &amp; Kiwi".
		/// The group test needs one non-empty Pb, but the join takes every entry's Pb.
		/// </summary>
		public override string ToString()
		{
			string val = ""; bool prev = false;
			if (Asthme == NonOui.Oui) { val = "Asthme"; prev = true; }
			if (ShouldSerializeMedPbs()) { val = val + (prev ? ", " : "") + string.Join(" & ", MedPbs.Select(x => x.Pb).ToArray()); prev = true; }
			if (ShouldSerializeFoodPbs()) { val = val + (prev ? ", " : "") + string.Join(" & ", FoodPbs.Select(x => x.Pb).ToArray()); prev = true; }
			if (ShouldSerializeOtherPbs()) { val = val + (prev ? ", " : "") + string.Join(" & ", OtherPbs.Select(x => x.Pb).ToArray()); prev = true; }
			return val;
		}

		/// <summary>
		/// Writes one line per item as a key, " : ", then a value, and allergy values take the form
		/// Pb " =&gt; " Solution. The asthma line appears only for Oui and blank Pb entries are
		/// skipped. AllergyFillFrom reads exactly this format, so keys and separators must stay in
		/// step.
		/// </summary>
		public string AllergiesStrForTimeLine()
		{
			var sb = new StringBuilder();
			if (Asthme == NonOui.Oui) sb.AppendLine("Asthme : Oui");
			foreach (var one in FoodPbs)
				if (!string.IsNullOrWhiteSpace(one.Pb))
					sb.AppendLine("Allergie_Alimentaire : " + one.Pb + " => " + one.Solution);
			foreach (var one in MedPbs)
				if (!string.IsNullOrWhiteSpace(one.Pb))
					sb.AppendLine("Allergie_Medicamenteuse : " + one.Pb + " => " + one.Solution);
			foreach (var one in OtherPbs)
				if (!string.IsNullOrWhiteSpace(one.Pb))
					sb.AppendLine("Allergie_Autre : " + one.Pb + " => " + one.Solution);
			return sb.ToString();
		}

		/// <summary>
		/// Replaces the three lists from text in the AllergiesStrForTimeLine format and ignores
		/// lines with unknown keys. Asthme is assigned only when an Asthme line is present, so
		/// otherwise it keeps its earlier value. Example: "Allergie_Alimentaire : Arachide =&gt;
		/// Éviter" gives p1 = 20, what "Allergie_Alimentaire" and pbSol "Arachide =&gt; Éviter",
		/// which becomes Pb "Arachide" and Solution "Éviter".
		/// </summary>
		public void AllergyFillFrom(string timeLineAllergies)
		{
			FoodPbs.Clear();
			MedPbs.Clear();
			OtherPbs.Clear();
			if (timeLineAllergies != null)
			{
				foreach (var one in timeLineAllergies.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
				{
					// Each line must hold " : " and allergy lines must also hold " => "; otherwise
					// IndexOf returns -1 and Substring throws. Lines split on CRLF or LF, whichever
					// AppendLine wrote.
					var p1 = one.IndexOf(" : ");
					var what = one.Substring(0, p1);
					var pbSol = one.Substring(p1 + 3);
					if (what == "Asthme")
						Asthme = pbSol == "Oui" ? NonOui.Oui : NonOui.Non;
					else if (what == "Allergie_Alimentaire")
					{
						// The split happens at the first " => ", so text after it, including any
						// later " => ", goes into Solution.
						var pSol = pbSol.IndexOf(" => ");
						FoodPbs.Add(new AllergyPbSol { Pb = pbSol.Substring(0, pSol), Solution = pbSol.Substring(pSol + 4) });
					}
					else if (what == "Allergie_Medicamenteuse")
					{
						var pSol = pbSol.IndexOf(" => ");
						MedPbs.Add(new AllergyPbSol { Pb = pbSol.Substring(0, pSol), Solution = pbSol.Substring(pSol + 4) });
					}
					else if (what == "Allergie_Autre")
					{
						var pSol = pbSol.IndexOf(" => ");
						OtherPbs.Add(new AllergyPbSol { Pb = pbSol.Substring(0, pSol), Solution = pbSol.Substring(pSol + 4) });
					}
				}
			}
		}

		/// <summary>
		/// Shallow: the copy shares the three list instances with the source.
		/// </summary>
		public Allergy Clone() => (Allergy)MemberwiseClone();
		/// <summary>
		/// The copy gets new lists that hold the same AllergyPbSol objects. Adding or removing
		/// entries stays independent, but editing an entry's Pb or Solution, as MinifyValues does,
		/// affects both.
		/// </summary>
		object ICloneable.Clone() { var n = (Allergy)MemberwiseClone(); n.MedPbs = new List<AllergyPbSol>(MedPbs); n.FoodPbs = new List<AllergyPbSol>(FoodPbs); n.OtherPbs = new List<AllergyPbSol>(OtherPbs); return n; }
	}

}

/// <summary>
/// A problem and its remedy. Solution is named Sol in both XML and JSON, and ToString uses the same
/// " =&gt; " separator as the timeline text.
/// </summary>
public class AllergyPbSol : ICloneable
{
	[XmlAttribute] public string Pb { get; set; } = "";
	[XmlAttribute("Sol"), JsonPropertyName("Sol")] public string Solution { get; set; } = "";

	public AllergyPbSol Clone() => (AllergyPbSol)MemberwiseClone();
	object ICloneable.Clone() => MemberwiseClone();
	public override string ToString() => Pb + " => " + Solution;
}
