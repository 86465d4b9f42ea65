/*
 * Holds a family profile (home data, adult entities, valid and invalid children, contacts and a
 * few attributes) shaped for XML. The ShouldSerialize methods follow the XmlSerializer convention,
 * so default or empty members are left out of the output. The static GetErrorList walks through
 * the home, the first two entities, each valid child and each contact in turn, and gathers their
 * French messages. All constructors start the collections non-null, and the full constructor swaps
 * null arguments for empty ones.
 */
namespace wPostGet_All;

[Serializable]
public class FamilyProfilesJson
{
    [System.Xml.Serialization.XmlAttribute]
    public AmiLite.Enums.NonOui OK { get; set; }
    /// <summary>
    /// XmlSerializer calls ShouldSerializeX to decide whether to write member X. Here OK is written
    /// only when it is Oui.
    /// </summary>
    public bool ShouldSerializeOK() => OK == AmiLite.Enums.NonOui.Oui;

    [System.Xml.Serialization.XmlAttribute]
    public int QF { get; set; }
    public bool ShouldSerializeQF() => QF != 0;

    [System.Xml.Serialization.XmlAttribute]
    public DateTime QFDateD { get; set; }
    public bool ShouldSerializeQFDateD() => QFDateD != DateTime.MinValue;

    public FamilyProfile_HomeJson Home { get; set; }
    /// <summary>
    /// Home is written only if at least one of its own members would be written, so an empty home
    /// leaves no element.
    /// </summary>
    public bool ShouldSerializeHome() => Home != null && (Home.ShouldSerializeMatricule() ||
                                                          Home.ShouldSerializeNoMatriculeDate() ||
                                                          Home.ShouldSerializeNoMatriculeMotif() ||
                                                          Home.ShouldSerializeNoMatriculeWhy() ||
                                                          Home.ShouldSerializeNoMatricule() ||
                                                          Home.ShouldSerializeOrganisme() ||
                                                          Home.ShouldSerializeSituation());

    [System.Xml.Serialization.XmlArray("Entities"), System.Xml.Serialization.XmlArrayItem("Entity")]
    public List<FamilyProfile_RespConjJson> Entities { get; set; }
    public bool ShouldSerializeEntities() => Entities.HasRows();

    [System.Xml.Serialization.XmlArray("Childs"), System.Xml.Serialization.XmlArrayItem("Child")]
    public List<FamilyProfile_ChildJson> Childs { get; set; }
    public bool ShouldSerializeChilds() => Childs.HasRows();

    [System.Xml.Serialization.XmlArray("InvalidChilds"), System.Xml.Serialization.XmlArrayItem("InvalidChild")]
    public List<FamilyProfile_ChildJson> InvalidChilds { get; set; }            // des enfants retire's pendant une certaine saison
    public bool ShouldSerializeInvalidChilds() => InvalidChilds.HasRows();

    /// <summary>
    /// Returns a new list with the valid children first, then the invalid ones. Each source is
    /// added only when HasRows reports items.
    /// </summary>
    public List<FamilyProfile_ChildJson> ChildsAll()
    {
        List<FamilyProfile_ChildJson> l = new();
        if (Childs.HasRows()) l.AddRange(Childs);
        if (InvalidChilds.HasRows()) l.AddRange(InvalidChilds);
        return l;
    }

    [System.Xml.Serialization.XmlAttribute("FCKey")]
    public string FranceConnectKey { get; set; }
    /// <summary>
    /// Only the exact empty string suppresses the attribute.
    /// </summary>
    public bool ShouldSerializeFranceConnectKey() => FranceConnectKey != "";
    public AmiLite.ApiMsg Msg { get; set; }

    /// <summary>
    /// Takes the highest CafNbNeeded by enum order among valid children only. With no children or a
    /// null list, it gives the enum's zero value.
    /// </summary>
    public AmiLite.Enums.CafNbEnum CafNbNeeded() => Childs?.OrderByDescending(x => x.CafNbNeeded)?.FirstOrDefault()?.CafNbNeeded ?? 0;        // Le plus fort demandeur (Livret de paie)

    public FamilyProfile_wContactListJson ContactList { get; set; }
    public bool ShouldSerializeContactList() => ContactList != null && ContactList.ContactList.Any();

    // ******************************************************************
    /// <summary>
    /// Responsable standard pour ajout d'un profil
    /// </summary>
    /// <param name="Email"></param>
    public FamilyProfilesJson(string Email)
    {
        Home = new();
        // Starts with one entity built from the e-mail, which is the first entity that
        // GetErrorList validates as Responsable.
        Entities = new() { new(Email) };
        Childs = new();
        InvalidChilds = new();
        ContactList = new();
    }

    // ******************************************************************
    /// <summary>
    /// Rien pour sérialisation
    /// </summary>
    public FamilyProfilesJson()
    {
        Home = new();
        Entities = new();
        Childs = new();
        InvalidChilds = new();
        ContactList = new();
    }

    // ******************************************************************
    public FamilyProfilesJson(FamilyProfile_HomeJson home, List<FamilyProfile_RespConjJson> entities, List<FamilyProfile_ChildJson> childs, List<FamilyProfile_ChildJson> invalidchilds, FamilyProfile_wContactListJson contactList)
    {
        Home = home ?? new FamilyProfile_HomeJson();
        Entities = entities ?? new();
        Childs = childs ?? new();
        InvalidChilds = invalidchilds ?? new();
        ContactList = contactList ?? new();
    }

    // ******************************************************************
    public static List<string> GetErrorList(FamilyProfilesJson register, bool MatIsCAF, bool cafNbNeeded, bool isManager)
    {
        // Entities must hold at least one item, and Home and ContactList must be non-null, or the
        // calls below throw.
        List<string> l = new();

        l.AddRange(register.Home.HomeErrorList(MatIsCAF, cafNbNeeded));

        // Le TOUT PREMIER ENTITE
        l.AddRange(register.Entities[0].EntityErrorList("Responsable", true, true, true));           // La civilité est juste

        // Le 2EME ENTITE
        if (register.Entities.Count == 2 && !string.IsNullOrEmpty(register.Entities[1].Name))
            l.AddRange(register.Entities[1].EntityErrorList("Conjoint", false, false, false));


        int i = 1;      // Enfant index
        // Les enfants sont des FamilyProfile_ChildJson
        foreach (FamilyProfile_ChildJson child in register.Childs)
        {
            l.AddRange(child.ChildErrorList($"Enfant {i}", isManager));
            i += 1;
        }

        i = 1;
        // Les contacts
        foreach (var contact in register.ContactList.ContactList)
        {
            l.AddRange(contact.wContactErrorList($"Contact {i}"));
            i += 1;
        }

        // Managers may save a family with no valid children; other users get this message.
        if (!register.Childs.Any() && !isManager)
            l.Add("Enfants : vous devez créer au moins un enfant");

        return l;
    }
}
