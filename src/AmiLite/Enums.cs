using System.ComponentModel;

namespace AmiLite.Enums
{
    public enum NonOui { Non = 0, Oui = 1 }

    /// <summary>
    /// Aucun and None both name the "not given" value.
    /// </summary>
    public enum Gender { Aucun = 0, None = Aucun, Garcon = 1 }

    /// <summary>
    /// Responsable1 and Responsable both name the first responsible.
    /// </summary>
    public enum ForWho { Responsable1 = 1, Responsable = Responsable1, Conjoint = 2 }

    public enum Quality
    {
        [Description("Non renseignée")] Aucune = 0,
        [Description("Père")] Pere = 1,
        [Description("Mère")] Mere = 2,
    }

    public enum CatSocPro
    {
        [Description("Non renseignée")] Aucune = 0,
        [Description("Employé")] Employe = 1,
    }

    public enum Situation
    {
        [Description("Non renseignée")] Aucune = 0,
        [Description("Marié(e)")] Marie = 1,
        [Description("Célibataire")] Celibataire = 2,
    }

    /// <summary>
    /// Rien and Inutile both mean that no allowance number is needed.
    /// </summary>
    public enum CafNbEnum { Rien = 0, Inutile = Rien, Obligatoire = 1 }

    public enum ChangeAction { Create = 1, Modify = 2, Suppress = 3 }

    public enum HolidayDisplayModeEnum { NoDisplay = 0, Normal = 1 }

    /// <summary>
    /// Zero is unchecked.
    /// </summary>
    public enum CheckingState { Checked = 1 }

    /// <summary>
    /// Zero pays directly and shows the balance.
    /// </summary>
    public enum Payment_Type { Through_Other = 1, Through_School = 2 }

    public enum Commission_State
    {
        Trashed = 1, Confirmed, Inter_Commission_1_msg, Accepted, Accepted_Partialy, Accepted_Assmat,
        Refused, Wait_Family_Report, Waitlist, Wait_Family_Confirm, Wait_Assmat_Confirm
    }

    public enum FilesType { }
    public enum ServiceType { }
    public enum CurrentNextPrevSeason { }
    public enum BillingPaymentStatus { }
    public enum BillingDisplayType { }
    public enum TypeEncaissement { }
    public enum Type_InvoiceLine { }
    public enum ReceptionMode { }
    public enum AssMatTypeEnum { }
    public enum PanelKeyPage { }
}
