/*
 * Models one row of an attendance tree, either a child or a named group, on top of TreeNode so
 * rows nest and carry selection colors. The detailed constructor copies profile, grouping and
 * calendar data, then builds count from them. PresenceState and AnoState are getters with side
 * effects that share DDayIndex and OpenDayIndex. Reading them alternately, presence then anomaly,
 * walks the open days one at a time and yields one HTML icon per read. The *Str and PAIIcon
 * properties are JsonIgnore'd display values computed from the stored fields.
 */
using System.Text.Json.Serialization;
using static wPostGet_All.FamilyProfile_Child_FoodJson;
using static wPostGet_All.FamilyProfile_Child_HealthJson;
using AmiLite;
using AmiCommun;
using UTLite;

namespace wPostGet_All
{
    public class ALNode : TreeNode<ALNode>
    {
        /// <summary>
        /// Used by the JSON deserializer with only Id passed, so SetCount runs on default property
        /// values and builds 7 slots. count is a public property, so the serialized array is
        /// assigned afterwards and replaces that one.
        /// </summary>
        [JsonConstructor]
        public ALNode(int id) : base(id)
        {
            SetCount();
        }
        /// <summary>
        /// Builds a group row: the name and children are set and the row is drawn in crimson. count
        /// keeps the 7 slots built by the chained constructor before these assignments, since no
        /// check values are given.
        /// </summary>
        public ALNode(string _entName, bool isGroup, List<ALNode>? children, int id) : this(id)
        {
            EntName = _entName;
            IsGroup = isGroup;
            ForeColor = AmiLite.HtmlOptions.WebColor.crimson;
            // The Children setter reads the list's Count, so a null list must not reach it.
            if (children != null) Children = children;
        }
        /// <summary>
        /// Fills a child row from profile and calendar data. Each grouping argument may be null;
        /// its ObjetId then stays null and its Ord stays 0.
        /// </summary>
        public ALNode(int id, int[] aboIds, string entName, Allergy? allergy
            , string healthPb, string? medicalTreatment, FoodRestriction foodRestrict, string? foodSpecific, string? pAI
            , int[] checkValues, GlobalConfig_GroupForEntity? classLevel, GlobalConfig_GroupForEntity? classRoom
            , GlobalConfig_GroupForEntity? school, GlobalConfig_GroupForEntity? schoolGroup
            , DateTime[] openDays, float paddingLeft, string[] anos, DateTime periodFirstDay, DateTime dateLastFact
            ) : base(id)
        {
            AboIds = aboIds;
            EntName = entName;
            // Each grouping keeps its short text and id as an ObjetId, with its Ord copied to the
            // matching Ord property.
            if (classLevel != null)
            {
                ClassLevel = new ObjetId(classLevel.TextShort_, classLevel.Id);
                ClassLevelOrd = classLevel.Ord;
            }
            if (classRoom != null)
            {
                ClassRoom = new ObjetId(classRoom.TextShort_, classRoom.Id);
                ClassRoomOrd = classRoom.Ord;
            }
            if (school != null)
            {
                School = new ObjetId(school.TextShort_, school.Id);
                SchoolOrd = school.Ord;
            }
            if (schoolGroup != null)
            {
                SchoolGroup = new ObjetId(schoolGroup.TextShort_, schoolGroup.Id);
                SchoolGroupOrd = schoolGroup.Ord;
            }
            // Allergy is kept as its ToString text, or null when no allergy is given.
            Allergy = allergy?.ToString();
            HealthPb = healthPb;
            MedicalTreatment = medicalTreatment;
            FoodRestrict = foodRestrict;
            FoodSpecific = foodSpecific;
            PAI = pAI;
            CheckValues = checkValues;
            OpenDays = openDays;
            PaddingLeft = paddingLeft;
            Anos = anos;
            DateLastFact = dateLastFact;

            // DDayIndex holds twice the first open day's offset from periodFirstDay, so even
            // values name a day and the odd value after it means that day's presence icon has been
            // read. For example, a first open day three days after the period start gives 6, and
            // PresenceState then reads CheckValues[3]. Without open days the index starts at 0.
            DDayIndex = OpenDays.HasRows() ? (OpenDays[0] - periodFirstDay).Days * 2 : 0;

            // SetCount must run after the assignments above because it reads them, and after
            // CheckValues because it sizes the array to 7 plus one slot per check value.
            SetCount();
            for (int i = 0; i < CheckValues.Length; i++)
            {
                // Codes -1, 0, 2, 102, 201 and 203 count 0, and any other code counts 1. For
                // example, CheckValues {1, 2, 151} gives count[7..9] = {1, 0, 1}.
                if (CheckValues[i] == -1 || CheckValues[i] == 0 || CheckValues[i] == 2 || CheckValues[i] == 102 || CheckValues[i] == 201 || CheckValues[i] == 203)
                {
                    count[i + 7] = 0;
                }
                else
                {
                    count[i + 7] = 1;
                }
            }
        }

        /// <summary>
        /// Rebuilds count from scratch, discarding earlier values. Blank or whitespace-only text
        /// counts as absent, and FoodRestrict counts whenever it differs from Normal.
        /// </summary>
        void SetCount()
        {
            count = new int[7 + (CheckValues?.Length ?? 0)];
            count[0] = 1;
            count[1] = !string.IsNullOrWhiteSpace(PAI) ? 1 : 0;
            count[2] = !string.IsNullOrWhiteSpace(HealthPb) ? 1 : 0;
            count[3] = !string.IsNullOrWhiteSpace(MedicalTreatment) ? 1 : 0;
            count[4] = !string.IsNullOrWhiteSpace(Allergy) ? 1 : 0;
            count[5] = FoodRestrict != FoodRestriction.Normal ? 1 : 0;
            count[6] = !string.IsNullOrWhiteSpace(FoodSpecific) ? 1 : 0;
        }

        [JsonIgnore]
        public string EntNameStr
        {
            get
            {
                // Reading the name also replaces CheckValuesClone with a deep copy of the current
                // CheckValues.
                CheckValuesClone = CheckValues.CreateDeepCopy();
                return EntName ?? string.Empty;
            }
        }

        [JsonIgnore]
        public string AllergyStr => Allergy;

        [JsonIgnore]
        public string HealthPbStr => HealthPb;

        [JsonIgnore]
        public string MedicalTreatmentStr => MedicalTreatment;

        [JsonIgnore]
        public string FoodRestrictStr => FoodRestrict != FoodRestriction.Normal ? FoodRestrict.GetDescription() : string.Empty;

        [JsonIgnore]
        public string FoodSpecificStr => FoodSpecific;

        [JsonIgnore]
        public string PAIStr => PAI;

        [JsonIgnore]
        public string PAIIcon
        {
            get
            {
                string s = string.Empty;
                // The warning icon appears when any of the five text fields is non-empty. A food
                // restriction alone does not trigger it but adds its own icon below, at most one
                // of the two.
                if (!string.IsNullOrEmpty(Allergy) || !string.IsNullOrEmpty(HealthPb) || !string.IsNullOrEmpty(MedicalTreatment) || !string.IsNullOrEmpty(FoodSpecific) || !string.IsNullOrEmpty(PAI))
                {
                    s += "<i class=\"cursor-pointer fas fa-exclamation-triangle text-warning ms-2 \" title=\"Attention cet enfant a des besoins spécifiques\"></i>";
                }
                if (FoodRestrict == FoodRestriction.Sans_Porc)
                {
                    s += "<i class=\"cursor-pointer fas fa-piggy-bank text-warning position-relative crossed-icon ms-2\" title=\"Cet enfant ne mange pas de porc\"></i>";
                }
                else if (FoodRestrict == FoodRestriction.Sans_Viande)
                {
                    s += "<i class=\"cursor-pointer fas fa-drumstick-bite text-warning position-relative crossed-icon ms-2\" title=\"Cet enfant ne mange pas de viande\"></i>";
                }

                return s;
            }
        }

        /// <summary>
        /// A public field rather than a property, so System.Text.Json skips it under default
        /// options; only EntNameStr fills it.
        /// </summary>
        public int[]? CheckValuesClone;

        [JsonIgnore]
        public string PresenceState
        {
            get
            {
                // Halving maps both the even and the following odd DDayIndex to the same day
                // offset into CheckValues.
                int i = DDayIndex / 2;
                // Past the end nothing advances, so later reads keep returning empty.
                if (CheckValues == null || i >= CheckValues.Length)
                    return string.Empty;

                int value = CheckValues[i];
                string s = "<i class=\"cursor-pointer ";

                switch (value)
                {
                    // A -1 day produces no icon but still advances both indexes, exactly as a
                    // drawn day does.
                    case -1:
                        // continue to next day index
                        DDayIndex++;
                        OpenDayIndex++;
                        return string.Empty;
                    case 1: 
                        s += "fas fa-square\" style=\"color:#32cd32;"; break;
                    case 2:
                        // When the row is selected, no color style is emitted for this code.
                        s += !IsSelected ?
                            "fas fa-square\" style=\"color:#5388fe;" :
                            "fas fa-square\""; break;
                    case 102:
                        s += "fas fa-square\" style=\"color:#a6d8a1"; break;
                    case 151:
                        s += "fas fa-square\" style=\"color:#cf5721;"; break;
                    case 153:
                        s += "fas fa-square\" style=\"color:#c20fb4;"; break;
                    case 201:
                        s += "fas fa-square\" style=\"color:#ffa530;"; break;
                    case 203:
                        s += "fas fa-square\" style=\"color:#f371f3;"; break;
                    default:
                        // Any code without a case, including 0, renders as an outlined square with
                        // an empty style.
                        s += "far fa-square \" style=\"";
                        break;
                }

                s += "\"></i>";
                
                // Stepping by one makes DDayIndex odd, so the following AnoState read still sees
                // the same day. OpenDayIndex moves half way toward the next open day.
                DDayIndex++;
                OpenDayIndex++;
                
                return s;
            }
        }

        [JsonIgnore]
        public string AnoState
        {
            get
            {
                // i is the same day as in PresenceState. j is that day's position in OpenDays,
                // which holds as long as each open day gets one PresenceState read followed by one
                // AnoState read.
                int i = DDayIndex / 2;
                int j = OpenDayIndex / 2;
                if (Anos == null || i >= Anos.Length)
                    return string.Empty;

                // The day's anomaly text goes HTML-encoded into the title; whether it is blank
                // only changes the class.
                string s = $"<i style=\"cursor:help;\" class=\"fas fa-exclamation text-danger ps-1 collapse" + (string.IsNullOrWhiteSpace(Anos[i]) ? "" : "show") + $"\" title=\"{System.Net.WebUtility.HtmlEncode(Anos[i])}\"></i>";

                // On the last open day DDayIndex steps by one; otherwise it jumps to twice the
                // next open day's offset. For example, DDayIndex 7 with the next open day two days
                // later adds 2*2-1 = 3, giving 10, so the next PresenceState reads CheckValues[5].
                if (j + 1 >= OpenDays.Length)
                {
                    DDayIndex++;
                }
                else
                {
                    DDayIndex += (int)(OpenDays[j+1] - OpenDays[j]).TotalDays * 2 - 1;
                }
                OpenDayIndex++;
                
                return s;
            }
        }

        public string EntName { get; set; }
        public int[] AboIds { get; set; }
        public ObjetId? ClassLevel { get; set; }
        public ObjetId? ClassRoom { get; set; }
        public ObjetId? School { get; set; }
        public ObjetId? SchoolGroup { get; set; }
        public string? Allergy { get; set; }
        public string HealthPb { get; set; }
        public string? MedicalTreatment { get; set; }
        public FoodRestriction FoodRestrict { get; set; }
        public string? FoodSpecific { get; set; }
        public string? PAI { get; set; }
        public int ClassLevelOrd { get; set; }
        public int ClassRoomOrd { get; set; }
        public int SchoolOrd { get; set; }
        public int SchoolGroupOrd { get; set; }
        public int[] CheckValues { get; set; }
        public DateTime[] OpenDays { get; set; }
        public string[] Anos { get; set; }
        /// <summary>
        /// Public, so its current position is serialized and restored with the node; nothing in
        /// this class resets it between renderings.
        /// </summary>
        public int DDayIndex { get; set; }
        public DateTime DateLastFact { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Private, so System.Text.Json does not serialize it and it starts at 0 on a deserialized
        /// node.
        /// </summary>
        private int OpenDayIndex { get; set; }
        /// <summary>
        /// Layout: [0] the row itself, always 1; [1] PAI; [2] HealthPb; [3] MedicalTreatment; [4]
        /// Allergy; [5] food restriction; [6] FoodSpecific; [7] and above, one per check value.
        /// </summary>
        public int[] count { get; set; }

    }
}
