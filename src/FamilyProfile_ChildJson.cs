/*
 * Holds one child's profile as a record that can be written to XML and JSON: identity, birth date,
 * consent flags, school and needs for the current and next season, and the health and food cards.
 * Each XML attribute or element with a ShouldSerialize method is written only when that method
 * reports a value other than its default. The Future* properties give a flat XML view of the
 * nested school and needs objects, and they create those objects on first set. ChildErrorList
 * checks the entries, the Summary_* methods build HTML fragments, and DBChangesPendingAll combines
 * the change flags after InitNotNullableValues has filled any null nested objects.
 * FamilyProfile_ChildAndSeason pairs one child with a season value.
 */
using AmiCommun;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using static System.Net.Mime.MediaTypeNames;
using static wPostGet_All.FamilyProfile_Child_FoodJson;
using Ext = AmiCommun.Ext;
using AmiLite.Enums;

namespace wPostGet_All
{
    [Serializable()]
    [XmlRoot(ElementName = "Child")]
    public class FamilyProfile_ChildJson
    {
        [XmlIgnore]
        public int Id { get; set; }

        private string _Name = "";
        [XmlAttribute("Name")]
        public string Name
        {
            get => _Name ?? "";
            // Null becomes "", and any other value is trimmed and upper-cased with the current
            // culture, so "  dupont " is stored as "DUPONT".
            set => _Name = value?.Trim().ToUpper() ?? "";
        }
        public bool ShouldSerializeName() { return Name != ""; }

        private string? _Firstname = "";
        [XmlAttribute("Firstname")]
        public string Firstname
        {
            get => _Firstname ?? "";
            // The value is title-cased with the current culture and then trimmed, so "jean-paul "
            // becomes "Jean-Paul". ToTitleCase leaves all-uppercase words unchanged, so "MARIE"
            // stays "MARIE".
            set => _Firstname = value == null ? "" : Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(value).Trim();
        }
        /// <summary>
        /// The XML serializer matches ShouldSerialize methods by exact property name.
        /// </summary>
        public bool ShouldSerializeFirstname() { return Firstname != ""; }

        /// <summary>
        /// DateTime.MinValue marks an unknown date, and ShouldSerializeBirthDate leaves it out of
        /// the XML.
        /// </summary>
        [XmlAttribute("Birth")]
        public DateTime BirthDate { get; set; } = DateTime.MinValue;

        public bool ShouldSerializeBirthDate() { return BirthDate != DateTime.MinValue; }

        [XmlIgnore]
        [JsonIgnore]
        public DateTime? BirthDateNullable
        {
            // Maps the MinValue marker to null and back, so setting null stores MinValue and the
            // Birth attribute is then omitted.
            get { return BirthDate == DateTime.MinValue ? null : BirthDate; }
            set { BirthDate = value ?? DateTime.MinValue; }
        }

        [XmlAttribute("Gender")]
        public Gender Gender { get; set; }
        /// <summary>
        /// Only a gender other than Garcon is written as an attribute.
        /// </summary>
        public bool ShouldSerializeGender() { return Gender != Gender.Garcon; }

        [XmlAttribute("OutAlone")]
        public NonOui OutAlone { get; set; }
        /// <summary>
        /// OutAlone, PicDeny and Unborn are each written only when they are Oui.
        /// </summary>
        public bool ShouldSerializeOutAlone() { return OutAlone == NonOui.Oui; }

        [XmlAttribute("PicDeny")]
        public NonOui PicDeny { get; set; }
        public bool ShouldSerializePicDeny() { return PicDeny == NonOui.Oui; }

        [XmlAttribute("Guid")]
        public string? ShortGuid { get; set; }

        [XmlAttribute("Unborn")]
        public NonOui Unborn { get; set; }
        public bool ShouldSerializeUnborn() { return Unborn == NonOui.Oui; }


        /// <summary>
        /// Reads and writes the inner list of AbosAndNeedsList. The getter returns null while the
        /// wrapper is null, and the setter creates the wrapper first. JSON skips this property and
        /// carries the wrapper through AbosAndNeedsList instead.
        /// </summary>
        [XmlElement("Need")]
        [JsonIgnore]
        public List<ProfileAboJson>? FutureFamilyNeedsList
        {
            get => AbosAndNeedsList?.AbosAndNeedsList;
            set
            {
                AbosAndNeedsList ??= new ProfileAboListJson();
                AbosAndNeedsList.AbosAndNeedsList = value;
            }
        }
        /// <summary>
        /// The cast selects the IEnumerable HasRows extension, so the Need elements are written
        /// only when it reports rows.
        /// </summary>
        public bool ShouldSerializeFutureFamilyNeedsList() { return ((IEnumerable<ProfileAboJson>)FutureFamilyNeedsList).HasRows(); }
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public ProfileAboListJson? AbosAndNeedsList { get; set; }

        /// <summary>
        /// Works like FutureFamilyNeedsList, but over the next-season wrapper.
        /// </summary>
        [XmlElement("NeedNext")]
        public List<ProfileAboJson>? FutureFamilyNeedsListNextSeason
        {
            get { return AbosAndNeedsListNextSeason?.AbosAndNeedsList; }
            set
            {
                AbosAndNeedsListNextSeason ??= new ();
                AbosAndNeedsListNextSeason.AbosAndNeedsList = value;
            }
        }
        public bool ShouldSerializeFutureFamilyNeedsListNextSeason() { return ((IEnumerable<ProfileAboJson>)FutureFamilyNeedsListNextSeason).HasRows(); }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public ProfileAboListJson? AbosAndNeedsListNextSeason { get; set; }


        [XmlAttribute("School")]
        [JsonIgnore]
        public int FutureFamilySchool
        {
            // Returns 0 when no ProfileSchool exists. The setter creates one even for 0, and 0 is
            // never written to the XML.
            get { return ProfileSchool?.School ?? 0; }
            set
            {
                ProfileSchool ??= new ProfileSchoolJson();
                ProfileSchool.School = value;
            }
        }
        public bool ShouldSerializeFutureFamilySchool() { return FutureFamilySchool != 0; }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public ProfileSchoolJson? ProfileSchool { get; set; }

        [XmlAttribute("SchoolNext")]
        [JsonIgnore]
        public int FutureFamilySchoolNextSeason
        {
            get { return ProfileSchoolNextSeason?.School ?? 0; }
            set
            {
                ProfileSchoolNextSeason ??= new ProfileSchoolJson();
                ProfileSchoolNextSeason.School = value;
            }
        }
        public bool ShouldSerializeFutureFamilySchoolNextSeason() { return FutureFamilySchoolNextSeason != 0; }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public ProfileSchoolJson? ProfileSchoolNextSeason { get; set; }


        [XmlIgnore]
        [Browsable(false)]
        public bool FoodCardNeeded { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public bool HealthCardNeeded { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public FilesType[]? FilesMissing { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public bool ContactsCardNeeded { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public CafNbEnum CafNbNeeded { get; set; }

        /// <summary>
        /// Starts as an empty card, so callers can read it without a null check. It is serialized
        /// only once the family has validated it.
        /// </summary>
        public FamilyProfile_Child_HealthJson HealthCard { get; set; } = new();
        public bool ShouldSerializeHealthCard() { return HealthCard.ValidatedByFamily == NonOui.Oui; }


        public FamilyProfile_Child_FoodJson FoodCard { get; set; } = new();
        public bool ShouldSerializeFoodCard() { return FoodCard.ValidatedByFamily == NonOui.Oui; }


        [XmlIgnore]
        [Browsable(false)]
        public int TimelinePendingId { get; set; }

        /// <summary>
        /// Returns the pending timeline id only while the child has no database Id. For example, Id
        /// 12 gives 0, and Id 0 with a pending id of 5 gives 5.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public int TimeLineIdOr0IfIdFilled => Id != 0 ? 0 : TimelinePendingId;

        [XmlIgnore]
        [Browsable(false)]
        public bool DBChangesPending { get; set; }


        // CONSTRUCTORS

        public FamilyProfile_ChildJson() { }
        /// <summary>
        /// Name and Firstname pass through their setters and are normalized. The school and needs
        /// arguments can stay null until InitNotNullableValues runs.
        /// </summary>
        public FamilyProfile_ChildJson(string name
            , string firstname
            , DateTime birthDate
            , Gender gender
            , NonOui outAlone
            , NonOui picDeny
            , NonOui unborn
            , FamilyProfile_Child_HealthJson healthCard = null!
            , FamilyProfile_Child_FoodJson foodCard = null!
            , int id = 0
            , ProfileSchoolJson school = null!
            , ProfileSchoolJson schoolNextSeason = null!
            , ProfileAboListJson abosAndNeedsList = null!
            , ProfileAboListJson abosAndNeedsListNextSeason = null!
            , bool healthCardNeeded = false
            , bool foodCardNeeded = false
            , bool contactsCardneeded = false
            , CafNbEnum cafNbNeeded = CafNbEnum.Inutile
            , string guid = ""
            )
        {
            Id = id;
            Name = name;
            Firstname = firstname;
            BirthDate = birthDate;
            Gender = gender;
            OutAlone = outAlone;
            PicDeny = picDeny;
            Unborn = unborn;
            // The card defaults are null; an omitted card keeps a new empty one.
            HealthCard = healthCard ?? new();
            FoodCard = foodCard ?? new();
            ProfileSchool = school;
            ProfileSchoolNextSeason = schoolNextSeason;
            AbosAndNeedsList = abosAndNeedsList;
            AbosAndNeedsListNextSeason = abosAndNeedsListNextSeason;
            HealthCardNeeded = healthCardNeeded;
            FoodCardNeeded = foodCardNeeded;
            ContactsCardNeeded = contactsCardneeded;
            CafNbNeeded = cafNbNeeded;
            ShortGuid = guid;
        }

        /// <summary>
        /// Creates only the nested school objects, wrappers and inner lists that are missing and
        /// leaves existing ones alone. DBChangesPendingAll relies on this before it reads their
        /// flags.
        /// </summary>
        public void InitNotNullableValues()
        {
            if (ProfileSchool == null)
                ProfileSchool = new();

            if (ProfileSchoolNextSeason == null)
                ProfileSchoolNextSeason = new();

            if (AbosAndNeedsList == null) 
                AbosAndNeedsList = new();
            if (AbosAndNeedsList.AbosAndNeedsList == null)
                AbosAndNeedsList.AbosAndNeedsList = new();

            if (AbosAndNeedsListNextSeason == null) 
                AbosAndNeedsListNextSeason = new();
            if (AbosAndNeedsListNextSeason.AbosAndNeedsList == null)
                AbosAndNeedsListNextSeason.AbosAndNeedsList = new();
        }


        /// <summary>
        /// Returns French error messages, or an empty list when the child is valid. A non-empty
        /// entityStr such as "Enfant 2" prefixes each message as "Enfant 2 : ". When isManager is
        /// true, the health and food card checks are skipped.
        /// </summary>
        public List<string> ChildErrorList(string entityStr, bool isManager)
        {
            var ret = new List<string>();

            entityStr = (entityStr == "" ? "" : entityStr + " : ");

            // A one-letter name such as "A" fails the length check.
            if (Name == null || Name.Length < 2)
                ret.Add(entityStr + "Champ Nom non valide");

            if (Firstname == null || Firstname.Length < 2)
                ret.Add(entityStr + "Champ Prénom non valide");

            // For an unborn child, the estimated date must lie between now and nine months ahead.
            // Because DateTime.Now includes the time, today's date at midnight already counts as
            // past and is rejected. For a born child, the date must be in 1950 or later and not in
            // the future.
            if (Unborn.ToBool())
            {
                if (BirthDate < DateTime.Now || BirthDate > DateTime.Now.AddMonths(9))
                {
                    ret.Add(entityStr + "Date de naissance estimée non valide");
                }
            }
            else if (BirthDate.Year < 1950 || BirthDate > DateTime.Now) 
            {
                ret.Add(entityStr + "Date de naissance non valide");
            }

            if (isManager == false)
            {
                // When the card is Non, only "non validée" is reported. Otherwise, a missing
                // doctor name or doctor phone gives "incomplète".
                if (HealthCardNeeded != false)
                {
                    if (HealthCard.ValidatedByFamily == NonOui.Non)
                        ret.Add(entityStr + "Fiche sanitaire non validée");
                    else if (String.IsNullOrEmpty(HealthCard.Dr) || String.IsNullOrEmpty(HealthCard.DrPhone))
                        ret.Add(entityStr + "Fiche sanitaire incomplète");
                }

                if (FoodCardNeeded != false && FoodCard.ValidatedByFamily == NonOui.Non)
                    ret.Add(entityStr + "Fiche restauration non validée");
            }

            return ret;
        }

        /// <summary>
        /// Starts with the child block and appends a season block for each label that is not empty.
        /// An empty label skips that season.
        /// </summary>
        public string SummaryChildSchoolsNeeds( string currentSeasonLabel, string nextSeasonLabel)
        {
            var ret = Summary_Child();

            if (!String.IsNullOrEmpty(currentSeasonLabel))
            {
                ret +=Summary_SchoolAndNeeds(currentSeasonLabel, true);
            }

            if (!String.IsNullOrEmpty(nextSeasonLabel))
            {
                ret += Summary_SchoolAndNeeds(nextSeasonLabel, false);
            }

            return ret;
        }


        public string Summary_Child()
        {
            // The value is inverted because PicDeny Oui means photos are refused, so the summary
            // shows "Non".
            var pic = PicDeny == NonOui.Oui ? "Non" : "Oui";

            // Name and first name are HTML-encoded. OutAlone is printed with its enum name, and
            // the date uses the current culture's short format.
            return $"<strong>{System.Net.WebUtility.HtmlEncode(Name)} {System.Net.WebUtility.HtmlEncode(Firstname)}</strong> ({(Gender == Gender.Garcon ? "garçon" : "fille")})" +
                $"<br />{(Unborn == NonOui.Oui ? "Naissance estimée le " : "Né(e) le ")}{BirthDate.ToShortDateString()}" +
                $"<br />" + $"Sortie seul : {OutAlone.ToString()}" +
                $"<br />" + $"Photos, vidéos : {pic}" + $"<br />";
        }

        /// <summary>
        /// currentSeason chooses the current or the next-season school and needs objects. The
        /// school line appears only when the school id is above 0.
        /// </summary>
        public string Summary_SchoolAndNeeds(string SeasonLabel, bool currentSeason)
        {
            string schoolStr = "";
            string needsStr = "";

            if ( (currentSeason ? ProfileSchool : ProfileSchoolNextSeason)?.School > 0)
                schoolStr = $"Ecole : <strong>" + (currentSeason ? ProfileSchool : ProfileSchoolNextSeason)!.SchoolName + "</strong><br />";


            var abosYes = new List<string>();
            var abosNo = new List<string>();
            var abos = (currentSeason ? AbosAndNeedsList?.AbosAndNeedsList : AbosAndNeedsListNextSeason?.AbosAndNeedsList);
            // While the child has no database Id, each entry whose AboId is not above 0 is
            // followed by an "en attente de validation" tag.
            var pendingTag = (Id == 0 ? $"<small class='text-warning ps-1'>(en attente de validation)</small>" : "");
            if (abos.HasRows())
            {
                foreach (var abo in abos!)
                {
                    // Entries with AboId above 0 show label, complement and an optional
                    // preinscription tag. All other entries show only their label and go to a
                    // second group.
                    if (abo.AboId > 0)
                        abosYes.Add(abo.Label + " " + abo.LabelComplement + (abo.Pre.ToBool() ? "<small class='text-warning' title='généralement, lorsque vous devez valider les fiches ou transmettre les documents'> - Préinscription</small>" : ""));
                    else
                        abosNo.Add(abo.Label);
                }

                // With yes entries A and B and a no entry C, the result is "<ul
                // class='abo'><li>A</li><li>B</li><li class='abo'>C{tag}</li></ul>". The opening
                // li is always filled, because HasRows means at least one of the two groups has
                // items.
                needsStr = $"<ul class='abo'><li>";

                if (abosYes.Any())
                    needsStr += string.Join("</li><li>", abosYes) + (abosNo.Any() ? "</li><li class='abo'>" : "</li>");

                if (abosNo.Any())
                    needsStr += string.Join(pendingTag + $"</li><li class='abo'>", abosNo) + pendingTag + $"</li>";

                needsStr += $"</ul>";

            }

            // A season with neither a school nor needs is shown as "(vide)".
            if (schoolStr == "" && needsStr == "")
                return $"<strong>Saison {SeasonLabel} :</strong> (vide)";
            else
                return $"<strong>Saison {SeasonLabel} :</strong><br />{schoolStr}{needsStr}";
        }


        public string Summary_Health()
        {
            // An empty HTML string from the card is replaced by a red "non validée" notice.
            var s = HealthCard.ToHtmlString();

            return $"Fiche sanitaire :<br />" + (s.Any() ? s : $"<span class='text-danger'>- non validée par la famille -</span>");
        }


        public string Summary_Food()
        {
            // FoodCard.ToHtmlString returns "" only when the card is Non, so the red notice here
            // means the family has not validated it.
            var s = FoodCard.ToHtmlString();

            return $"Fiche restauration :<br />" + (s.Any() ? s : $"<span class='text-danger'>- non validée par la famille -</span>");
        }

        /// <summary>
        /// Calling InitNotNullableValues first lets the nested flags be read without null checks.
        /// As a side effect, any missing nested objects are created on this instance.
        /// </summary>
        public bool DBChangesPendingAll()
        {
            InitNotNullableValues();

            return DBChangesPending  || HealthCard.DBChangesPending || FoodCard.DBChangesPending || AbosAndNeedsList.DBChangesPending || AbosAndNeedsListNextSeason.DBChangesPending || ProfileSchool.DBChangesPending|| ProfileSchoolNextSeason.DBChangesPending;
        }
    }


    /// <summary>
    /// Child is null until it is set, because the constructor assigns nothing.
    /// </summary>
    public class FamilyProfile_ChildAndSeason
    {
        public CurrentNextPrevSeason Season { get; set; }
        public FamilyProfile_ChildJson Child { get; set; }

        // CONSTRUCTORS
        public FamilyProfile_ChildAndSeason()
        {
        }
    }
}
