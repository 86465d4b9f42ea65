/*
 * Describes a service that can be subscribed to: its period, the cards and allocation number it
 * needs, eligibility flags and registration permissions. The short constructor sets only the id,
 * label, period and contract. The long one sets the parent, type, requirements and eligibility,
 * but no period, contract or permissions.
 */
namespace wPostGet_All
{
    public class ProfileServiceJson
    {
        public int Id { get; set; }
        public string Label { get; set; }

        /// <summary>
        /// JsonIgnore keeps it out of System.Text.Json output; it starts as an empty string.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string localLabelDisabled { get; set; } = "";

        public int PeriodId { get; set; }
        public int AboContratPerisco { get; set; }  // PeriscoContrat

        public AmiLite.Enums.CafNbEnum NumAllocNeeded { get; set; }
        public AmiLite.Enums.NonOui FoodCardNeeded { get; set; }
        public AmiLite.Enums.NonOui HealthCardNeeded { get; set; }
        public AmiLite.Enums.NonOui ContactsCardNeeded { get; set; }

        public int ParentId { get; set; }
        public AmiLite.Enums.ServiceType Type { get; set; }
        public int PeriscoMode { get; set; }

        public string? wwwNotPossibleText { get; set; }

        public bool TownNotAllowed { get; set; }
        public bool AgeNotAllowed { get; set; }
        public int PeriodToSelect { get; set; }

        public int MaxAboMJC { get; set; }

        public bool AboRegisterAllowed { get; set; }
        public bool AboRenewAllowed { get; set; }
        public bool AboRegisterAdhAllowed { get; set; }

        /// <summary>
        /// A public field rather than a property. The long constructor fills it from renewBaseName,
        /// and the other constructors leave it empty.
        /// </summary>
        public string local_RenewBaseName = "";




        // ******************************************************************
        public ProfileServiceJson() { }

        // ****************************************************************** POUR MJC
        public ProfileServiceJson(int id, string label, int periodId, int contratPerisco)
        {
            // The type, requirements, eligibility flags and all Allowed flags keep their default
            // values (zero or false).
            Id = id;
            Label = label;
            PeriodId = periodId;
            AboContratPerisco = contratPerisco;
        }

        // ******************************************************************
        public ProfileServiceJson(int id, string label, int parentId, AmiLite.Enums.ServiceType type, int periscoMode, string? _wwwNotPossibleText, AmiLite.Enums.CafNbEnum numAllocNeeded, AmiLite.Enums.NonOui foodCardNeeded, AmiLite.Enums.NonOui healthCardNeeded, AmiLite.Enums.NonOui contactsCardNeeded, int periodToSelect, bool townNotAllowed, bool ageNotAllowed, string renewBaseName)
        {
            // PeriodId, AboContratPerisco, MaxAboMJC and the three Allowed flags stay at zero or
            // false here, so they must be set afterwards when needed.
            Id = id;
            Label = label;
            ParentId = parentId;
            Type = type;
            PeriscoMode = periscoMode;
            wwwNotPossibleText = _wwwNotPossibleText;
            NumAllocNeeded = numAllocNeeded;
            FoodCardNeeded = foodCardNeeded;
            HealthCardNeeded = healthCardNeeded;
            ContactsCardNeeded = contactsCardNeeded;
            PeriodToSelect = periodToSelect;
            TownNotAllowed = townNotAllowed;
            AgeNotAllowed = ageNotAllowed;
            local_RenewBaseName = renewBaseName;
        }
    }
}
