/*
 * Describes a subscription to a service, and a list of such entries with a pending-changes flag.
 * In XML, the service id is always written as a short attribute. The period, PeriMode and Pre
 * attributes are written only when they are non-zero or Oui, and the other members are XmlIgnore.
 */
namespace wPostGet_All;

public class ProfileAboJson
{
    [System.Xml.Serialization.XmlIgnore]
    public int AboId { get; set; }
    [System.Xml.Serialization.XmlAttribute("Serv")]
    public int ServiceId { get; set; }
    [System.Xml.Serialization.XmlIgnore]
    public string Label { get; set; }
    [System.Xml.Serialization.XmlAttribute("Period")]
    public int PeriodId { get; set; }
    public bool ShouldSerializePeriodId() => PeriodId != 0;

    [System.Xml.Serialization.XmlAttribute("PeriMode")]
    public int ContratPerisco { get; set; }                                     // PeriscoContrat
    public bool ShouldSerializeContratPerisco() => ContratPerisco != 0;

    [System.Xml.Serialization.XmlAttribute("Pre")]
    public AmiLite.Enums.NonOui Pre { get; set; }
    public bool ShouldSerializePre() => Pre == AmiLite.Enums.NonOui.Oui;

    [System.Xml.Serialization.XmlIgnore]
    public AmiLite.Enums.ServiceType Type { get; set; }


    /// <summary>
    /// Pour info client : ESH OU PSU
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public string LabelComplement { get; set; }


    // ******************************************************************
    public ProfileAboJson() { }

    // ******************************************************************
    public ProfileAboJson(int aboId, int serviceId, string label, string labelComplement, int periodId, int contratPerisco, bool pre)
    {
        AboId = aboId;
        ServiceId = serviceId;
        Label = label;
        PeriodId = periodId;
        ContratPerisco = contratPerisco;
        LabelComplement = labelComplement;
        // The bool is converted with ToNonOui, and ShouldSerializePre then writes Pre only when
        // the result is Oui.
        Pre = pre.ToNonOui();
    }
}

public class ProfileAboListJson
{
    /// <summary>
    /// The empty constructor leaves this null until it is assigned.
    /// </summary>
    public List<ProfileAboJson> AbosAndNeedsList { get; set; }
    public bool DBChangesPending { get; set; }

    public ProfileAboListJson()
    {
    }
}
