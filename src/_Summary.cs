/*
 * Defines the data shapes for family records: a guardian profile, authorized contacts and their
 * permissions, an uploaded file, a CAPTCHA verification result, and holiday sites, periods and age
 * ranges. Most classes pair XmlSerializer attributes with ShouldSerialize methods, so empty or
 * default values are left out of the XML. Phone properties keep a stored form beside a display
 * form, and TexteFormat converts between the two. Validation methods return lists or arrays of
 * French error messages instead of throwing. Summary and ToHtmlString build HTML fragments with
 * user text passed through HttpUtility.HtmlEncode, and the age range check needs its Fill method
 * to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Encodings;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using AmiLite;
using AmiLite.Enums;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using System.Threading;
using System.IO;
using AmiCommun;
using System.Web;

namespace wPostGet_All
{
    #region Family PostModel

    /// <summary>
    /// Guardian or spouse profile, written as an &lt;Entity&gt; element whose fields are all XML
    /// attributes, several under short names such as Qual, Ad1 or CP. Text setters normalize input,
    /// so the comparisons with "" in the ShouldSerialize and validation methods see trimmed values.
    /// </summary>
    [Serializable, XmlRoot(ElementName = "Entity")]
    public class FamilyProfile_RespConjJson
    {
        [XmlIgnore]
        public int Id { get; set; }

        [XmlAttribute("Qual")]
        public AmiLite.Enums.Quality Quality { get; set; }
        /// <summary>
        /// XmlSerializer calls each ShouldSerialize{Property} method before writing that property;
        /// returning false for Aucune leaves the Qual attribute out.
        /// </summary>
        public bool ShouldSerializeQuality() { return Quality != AmiLite.Enums.Quality.Aucune; }

        [XmlAttribute]
        public AmiLite.Enums.Gender Gender { get; set; }
        public bool ShouldSerializeGender() { return Gender != AmiLite.Enums.Gender.Aucun; }

        private string _Name = "";
        [XmlAttribute]
        public string Name { get { return _Name ?? ""; } set { _Name = value == null ? "" : value.Trim().ToUpper(); } }
        public bool ShouldSerializeName() { return Name != ""; }

        private string _Birthname = "";
        [XmlAttribute]
        public string Birthname { get { return _Birthname ?? ""; } set { _Birthname = value == null ? "" : value.Trim().ToUpper(); } }
        public bool ShouldSerializeBirthname() { return Birthname != ""; }

        private string _Firstname = "";
        [XmlAttribute]
        public string Firstname { get { return _Firstname ?? ""; } set { _Firstname = value == null ? "" : System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(value).Trim(); } }
        public bool ShouldSerializeFirstname() { return Firstname != ""; }

        [XmlAttribute("Birth")]
        public DateTime BirthDate { get; set; }
        /// <summary>
        /// default is DateTime.MinValue; EntityErrorList resets implausible years to it, so the
        /// Birth attribute is then dropped.
        /// </summary>
        public bool ShouldSerializeBirthDate() { return BirthDate != default; }

        [XmlAttribute("Ad1")]
        public string Address1 { get; set; } = "";
        public bool ShouldSerializeAddress1() { return Address1 != ""; }

        [XmlAttribute("Ad2")]
        public string Address2 { get; set; } = "";
        public bool ShouldSerializeAddress2() { return Address2 != ""; }

        [XmlAttribute("Ad3")]
        public string Address3 { get; set; } = "";
        public bool ShouldSerializeAddress3() { return Address3 != ""; }

        [XmlAttribute("CP")]
        public int CP { get; set; }
        public bool ShouldSerializeCP() { return CP != 0; }
        [XmlIgnore, JsonIgnore]
        public string CP_ { get { return CP == 0 ? null : CP.ToString("00000"); } set { CP = string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value); } }

        private string _town = "";
        [XmlAttribute]
        public string Town { get { return _town ?? ""; } set { _town = value == null ? "" : value.Trim().ToUpper(); } }
        public bool ShouldSerializeTown() { return Town != ""; }

        [XmlAttribute]
        public string Mail { get; set; } = "";
        public bool ShouldSerializeMail() { return Mail != ""; }

        [XmlAttribute("Phone")]
        public string Phone { get; set; } = "";
        /// <summary>
        /// Phone holds the stored form and PhoneStr the display form; TexteFormat converts both
        /// ways, so a form field bound to PhoneStr changes Phone. Both serializers ignore it, so
        /// only the stored form is written.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public string PhoneStr
        {
            get { return TexteFormat.FormatPhone(Phone); }
            set { Phone = TexteFormat.FormatPhoneToInt(value); }
        }
        public bool ShouldSerializePhone() { return !string.IsNullOrEmpty(Phone); }

        [XmlAttribute("Phone2")]
        public string Phone2 { get; set; } = "";

        [XmlIgnore, JsonIgnore]
        public string Phone2Str
        {
            get { return TexteFormat.FormatPhone(Phone2); }
            set { Phone2 = TexteFormat.FormatPhoneToInt(value); }
        }
        public bool ShouldSerializePhone2() { return !string.IsNullOrEmpty(Phone2); }

        [XmlAttribute("PhonePro")]
        public string PhonePro { get; set; } = "";

        [XmlIgnore, JsonIgnore]
        public string PhoneProStr
        {
            get { return TexteFormat.FormatPhone(PhonePro); }
            set { PhonePro = TexteFormat.FormatPhoneToInt(value); }
        }
        public bool ShouldSerializePhonePro() { return !string.IsNullOrEmpty(PhonePro); }

        [XmlAttribute("FC")]
        public AmiLite.Enums.NonOui FromFranceConnect { get; set; }
        /// <summary>
        /// Only the Oui value is written; any other value leaves the FC attribute out.
        /// </summary>
        public bool ShouldSerializeFromFranceConnect() { return FromFranceConnect == AmiLite.Enums.NonOui.Oui; }

        [XmlIgnore]
        public bool FranceConnectWithLimitScopes { get; set; }
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML whatever this method returns.
        /// </summary>
        public bool ShouldSerializeFranceConnectWithLimitScopes() { return FranceConnectWithLimitScopes; }

        [XmlAttribute("CatSocPro")]
        public AmiLite.Enums.CatSocPro CatSocPro { get; set; }
        /// <summary>
        /// Compares with 0 instead of a named member, so any value cast from 0 counts as unset.
        /// </summary>
        public bool ShouldSerializeCatSocPro() { return CatSocPro != 0; }

        [XmlIgnore]
        public AmiLite.Enums.ForWho Role { get; set; } = AmiLite.Enums.ForWho.Responsable1;

        [XmlIgnore]
        public bool DBChangesPending { get; set; } = false;

        #region Constructors
        public FamilyProfile_RespConjJson() { }

        public FamilyProfile_RespConjJson(string email)
        {
            this.Mail = email;
        }

        public string NameFirstname()
        {
            return (Name + " " + Firstname);
        }

        /// <summary>
        /// Marks the profile as coming from FranceConnect and, when no birth name was given, copies
        /// Name into Birthname; Name is already upper-cased, so the setter leaves it as it is.
        /// </summary>
        public void SetFromFranceConnect()
        {
            this.FromFranceConnect = AmiLite.Enums.NonOui.Oui;
            if (string.IsNullOrEmpty(this.Birthname))
                this.Birthname = this.Name;
        }

        /// <summary>
        /// Assigns through the property setters, so Name, Birthname, Firstname and Town get the
        /// same normalization as form input. Phones are stored as given, with no TexteFormat
        /// conversion, and FromFranceConnect stays at its default.
        /// </summary>
        public FamilyProfile_RespConjJson(int id, AmiLite.Enums.ForWho role, AmiLite.Enums.Quality quality, AmiLite.Enums.Gender gender, string name,
                            string birthname, string firstname, string addr1, string addr2, string addr3, int cP,
                            string town, string mail, string phone, string phone2, string phonePro, 
                            AmiLite.Enums.CatSocPro catSocPro, DateTime birthDate)
        {
            this.Id = id;
            this.Role = role;
            this.Quality = quality;
            this.Gender = gender;
            this.Name = name;
            this.Birthname = birthname;
            this.Firstname = firstname;
            this.BirthDate = birthDate;
            this.Address1 = addr1;
            this.Address2 = addr2;
            this.Address3 = addr3;
            this.CP = cP;
            this.Town = town;
            this.Mail = mail;
            this.Phone = phone;
            this.Phone2 = phone2;
            this.PhonePro = phonePro;
            this.CatSocPro = catSocPro;
        }

        #endregion

        #region Summary
        /// <summary>
        /// Builds an HTML block for display; mobileSize puts paired fields on separate lines with
        /// "&lt;br /&gt;" instead of joining them with " - ". The birth name is added only when set
        /// and different from Name, e.g. Name "MARTIN" and Birthname "DURAND" give "(né(e)
        /// DURAND)". CP is always padded to five digits, so 0 shows as "00000". Enum descriptions
        /// are inserted without encoding.
        /// </summary>
        public string Summary(bool mobileSize)
        {
            return "<b>" + ValueOrEmptyTxt(Name, "Nom : non renseigné") + " " + ValueOrEmptyTxt(Firstname) 
                        + ((string.IsNullOrEmpty(Birthname) || Birthname == Name) ? "" : " (né(e) " + HttpUtility.HtmlEncode(Birthname) + ")") +
                    "</b><br />" +
                "Qualité : <b>" + Quality.GetDescription() + "</b><br />" +
                "Adresse : <b>" + ValueOrEmptyTxt(Address1) + "<br />" +
                    (string.IsNullOrWhiteSpace(Address2)?"":HttpUtility.HtmlEncode(Address2) + "<br />") +
                    (string.IsNullOrWhiteSpace(Address3)?"":HttpUtility.HtmlEncode(Address3) + "<br />") +
                    CP.ToString("00000") + "&nbsp;" + HttpUtility.HtmlEncode(Town) + "</b><br />" +
                "Téléphone 1 : <b>" + ValueOrEmptyTxt(PhoneStr, "(vide)") + "</b>" + (mobileSize?"<br />":" - ") + 
                "Téléphone 2 : <b>" + ValueOrEmptyTxt(Phone2Str, "(vide)") + "</b><br />" +
                "Adresse de messagerie : <b>" + ValueOrEmptyTxt(Mail, "(vide)") + "</b>" + (mobileSize?"<br />":" - ") + 
                "Téléphone pro : <b>" + ValueOrEmptyTxt(PhoneProStr, "(vide)") + "</b><br />" +
                "Catégorie socio-professionnelle : <b>" + CatSocPro.GetDescription() + "</b><br />";
        }

        /// <summary>
        /// Returns emptyTxt when the value is null, empty or whitespace. Otherwise it wraps the
        /// HTML-encoded value in preTxt and postTxt, which, like emptyTxt, are inserted unencoded.
        /// </summary>
        string ValueOrEmptyTxt(string value, string emptyTxt = "", string preTxt = "", string postTxt = "")
        {
            return (string.IsNullOrWhiteSpace(value) ? emptyTxt : preTxt + HttpUtility.HtmlEncode(value) + postTxt); 
        }
        #endregion

        #region Error management

        /// <summary>
        /// Instance shortcut to the static overload, passing this profile.
        /// </summary>
        public List<string> EntityErrorList(string entityStr, bool AdrNeeded, bool MailNeeded, bool PhoneNeeded)
        {
            return FamilyProfile_RespConjJson.EntityErrorList(this, entityStr, AdrNeeded, MailNeeded, PhoneNeeded);
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first, each prefixed by entityStr,
        /// e.g. "Responsable 1" gives "Responsable 1 : Qualité non renseignée". The three flags
        /// switch on the address, mail and phone requirements. Besides checking, it clears a birth
        /// date whose year is below 1000.
        /// </summary>
        public static List<string> EntityErrorList(FamilyProfile_RespConjJson EntityRegister, string entityStr, bool AdrNeeded, bool MailNeeded, bool PhoneNeeded)
        {
            List<string> list = new List<string>();

            // Null or "" leaves the messages unprefixed.
            if (!string.IsNullOrEmpty((entityStr))) entityStr += " : ";

            if (EntityRegister.Quality == AmiLite.Enums.Quality.Aucune) list.Add(entityStr + "Qualité non renseignée");
            if (string.IsNullOrEmpty(EntityRegister.Name) || (EntityRegister.Name.Length < 2)) list.Add(entityStr + "Champ Nom non valide");
            if (string.IsNullOrEmpty(EntityRegister.Firstname) || (EntityRegister.Firstname.Length < 2)) list.Add(entityStr + "Champ Prénom non valide");
            if (string.IsNullOrEmpty(EntityRegister.Address1) & AdrNeeded) list.Add(entityStr + "Adresse vide");
            // CP < 1000 already covers 0, so with an address required only 1000 to 99999 passes,
            // e.g. 750 fails and 75001 passes.
            if (AdrNeeded &&
                    (EntityRegister.CP == 0 || EntityRegister.CP < 1000 || EntityRegister.CP > 99999))
                list.Add(entityStr + "Code postal non valide");
            if (AdrNeeded && string.IsNullOrEmpty(EntityRegister.Town)) list.Add(entityStr + "Champ Ville non valide");
            // Applies even when no address is required: any text in the three address lines needs
            // both a postal code and a town.
            if (!string.IsNullOrEmpty(EntityRegister.Address1 + EntityRegister.Address2 + EntityRegister.Address3) &&
                (EntityRegister.CP == 0 || string.IsNullOrEmpty(EntityRegister.Town))) list.Add(entityStr + "Adresse non valide");
            // Postal code and town must be both set or both empty; with Town "LYON" and CP 0, both
            // this message and the one before are added.
            if ((EntityRegister.CP == 0 && !string.IsNullOrEmpty(EntityRegister.Town)) ||
                (EntityRegister.CP > 0 && string.IsNullOrEmpty(EntityRegister.Town))) list.Add(entityStr + "Couple Code Postal - Ville non valide");
            if (string.IsNullOrEmpty(EntityRegister.Mail) & MailNeeded) list.Add(entityStr + "Adresse de messagerie vide");

            // ok starts true when no phone is required. Each non-empty number is checked; an
            // invalid one always adds a message and a valid one meets the requirement. Example:
            // PhoneNeeded with Phone empty, Phone2 invalid and PhonePro valid yields only the
            // "portable non valide" message.
            bool ok = !PhoneNeeded;

            if (EntityRegister.Phone != "")
            {
                if (!TexteFormat.FormatPhoneIsValid(EntityRegister.Phone)) list.Add(entityStr + "Téléphone fixe non valide");
                else ok = true;
            }
            if (EntityRegister.Phone2 != "")
            {
                if (!TexteFormat.FormatPhoneIsValid(EntityRegister.Phone2)) list.Add(entityStr + "Téléphone portable non valide");
                else ok = true;
            }
            if (EntityRegister.PhonePro != "")
            {
                if (!TexteFormat.FormatPhoneIsValid(EntityRegister.PhonePro)) list.Add(entityStr + "Téléphone pro non valide");
                else ok = true;
            }
            if (!ok)
            {
                list.Add(entityStr + "Il faut au moins un numéro de téléphone valide");
            }

            // A year below 1000, including the unset default, resets the date to default with no
            // message. Any other birth date must fall between 70 and 13 years before now, so
            // someone born 10 or 75 years ago gets "Date de naissance non valide".
            if (EntityRegister.BirthDate.Year < 1000) EntityRegister.BirthDate = default;

            else if (EntityRegister.BirthDate < DateTime.Now.AddYears(-70) || EntityRegister.BirthDate > DateTime.Now.AddYears(-13)) list.Add(entityStr + "Date de naissance non valide");

            return list;
        }

        #endregion

    }
    #endregion

    /// <summary>
    /// Authorized contact of a family, with two phones and a FamilyProfile_wContact_Link holding
    /// its role and what it may do for the child. Unlike the profile class, names are stored
    /// without normalization, and the ShouldSerialize tests treat whitespace-only names as empty.
    /// </summary>
    public class FamilyProfile_wContactJson
    {
        #region Serialize
        
        [XmlIgnore]
        public int Id { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
        public bool ShouldSerializeName() { return !string.IsNullOrWhiteSpace(Name); }

        [XmlAttribute] 
        public string Firstname { get; set; }
        public bool ShouldSerializeFirstname() { return !string.IsNullOrWhiteSpace(Firstname); }

        [XmlAttribute("Phone")]
        public string Phone { get; set; } = "";
        [XmlIgnore, JsonIgnore]
        public string PhoneStr
        {
            get { return TexteFormat.FormatPhone(Phone); }
            set { Phone = TexteFormat.FormatPhoneToInt(value); }
        }
        public bool ShouldSerializePhone() { return !string.IsNullOrEmpty(Phone); }

        [XmlAttribute("Phone2")]
        public string Phone2 { get; set; } = "";
        [XmlIgnore, JsonIgnore]
        public string Phone2Str
        {
            get { return TexteFormat.FormatPhone(Phone2); }
            set { Phone2 = TexteFormat.FormatPhoneToInt(value); }
        }
        public bool ShouldSerializePhone2() { return !string.IsNullOrEmpty(Phone2); }


        /// <summary>
        /// Set up front, so a contact built with the parameterless constructor, as XmlSerializer
        /// does, starts with a link carrying the link's defaults.
        /// </summary>
        public FamilyProfile_wContact_Link ContactLink { get; set; } = new FamilyProfile_wContact_Link();

        [XmlAttribute("Guid")]
        public string ShortGuid { get; set; } = "";
        
        #endregion

        #region no-serialize

        [XmlIgnore, Browsable(false)]
        public bool DBChangesPending { get; set; } = false;

        public bool IsValid()
        {
            // A contact counts as valid when the name and first name together contain any
            // non-whitespace text; FamilyProfile_wContactListJson uses this to drop empty rows.
            return !string.IsNullOrWhiteSpace(Name + Firstname);
        }

        [XmlIgnore]
        public int TimelinePendingId { get; set; } = 0; // identifiant temporaire et temporaire du contact sur la timeline en attendant chiffrage par le serveur
        [XmlIgnore, JsonIgnore]
        public int TimeLineIdOr0IfIdFilled // identifiant temporaire de l'instance de contact, à utiliser si identifiant Id non valide
        {
            // Id 42 gives 0, and Id 0 with TimelinePendingId 7 gives 7, so callers get a non-zero
            // temporary id only while Id is unset.
            get { return this.Id != 0 ? 0 : this.TimelinePendingId; }
        }

        #endregion

        /// <summary>
        /// Constructor for post contact method
        /// </summary>
        public FamilyProfile_wContactJson(string name, string firstname, string phone, string phone2,
            AmiLite.Enums.NonOui AdministrativeContact, FamilyProfile_wContact_Link.ChildRightEnum ChildRight,
            int Qualif, string Comment, int id)
        {
            Id = id;
            Name = name;
            Firstname = firstname;
            Phone = phone;
            Phone2 = phone2;
            
            // Builds a fresh link instead of filling the default one, so the link's default Qualif
            // of 18 is replaced by the value passed in.
            ContactLink = new FamilyProfile_wContact_Link()
            {
                AdministrativeContact = AdministrativeContact,
                ChildRight = ChildRight,
                Qualif = Qualif,
                Comment = Comment
            };
        }

        public FamilyProfile_wContactJson()
        {
        }

        /// <summary>
        /// Unlike EntityErrorList, this always requires at least one valid phone, and ContactLink
        /// must exist with a Qualif set. The default "" adds no prefix.
        /// </summary>
        public List<string> wContactErrorList(string entityStr = "")
        {
            List<string> list = new List<string>();

            entityStr = entityStr == "" ? "" : entityStr + " : ";

            if (Name == null || Name.Length < 2) list.Add(entityStr + "Champ Nom non valide");
            if (Firstname == null || Firstname.Length < 2) list.Add(entityStr + "Champ Prénom non valide");
            if (ContactLink == null) list.Add(entityStr + "Autorisations non valides");
            else
            {
                if (ContactLink.Qualif == 0) list.Add(entityStr + "Qualité non renseignée");
                // ChildRight's members are 0 to 3, so this only catches a negative number cast
                // into the enum.
                if ((int)ContactLink.ChildRight < 0) list.Add(entityStr + "Autorisation non renseignée");
            }

            // 1 téléphone fixe ou portable obligatoire contact
            bool ok = false;

            if (Phone != "")
            {
                if (!TexteFormat.FormatPhoneIsValid(Phone)) list.Add(entityStr + "Téléphone non valide");
                else ok = true;
            }
            if (Phone2 != "")
            {
                if (!TexteFormat.FormatPhoneIsValid(Phone2)) list.Add(entityStr + "Téléphone 2 non valide");
                else ok = true;
            }
            if (!ok)
            {
                list.Add(entityStr + "Il faut au moins un numéro de téléphone valide");
            }

            return list;
        }

        /// <summary>
        /// Renders the contact as HTML and turns the numeric Qualif into its label from
        /// ContactQualifs. "inconnue" shows when no entry matches, and SingleOrDefault throws if
        /// two entries share that Id. A null Firstname shows "(vide)".
        /// </summary>
        public string Summary(ObjetId[] ContactQualifs)
        {
            return
                $"<strong>{HttpUtility.HtmlEncode(Name)} {HttpUtility.HtmlEncode(Firstname ?? "(vide)")}</strong><br />" +
                $"Téléphone 1 : {HttpUtility.HtmlEncode(PhoneStr)}<br />" +
                $"Téléphone 2 : {HttpUtility.HtmlEncode(Phone2Str)}<br />" +
                $"Qualité : <strong>{HttpUtility.HtmlEncode(ContactQualifs.Where(x => x.Id == ContactLink.Qualif).Select(x => x.Objet).SingleOrDefault() ?? "inconnue")}</strong><br />" +
                $"Commentaire : {HttpUtility.HtmlEncode(ContactLink.Comment ?? "(vide)")}<br />" +
                $"Autorisation : <strong>{ContactLink.ChildRight.GetDescription()}</strong><br />"; 
        }
    }

    /// <summary>
    /// Classe conteneur pour serialiser la liste des contacts
    /// </summary>
    public class FamilyProfile_wContactListJson
    {
        #region Serialized
        /// <summary>
        /// Each contact is written as its own &lt;Contact&gt; element directly under the container,
        /// with no wrapping list element.
        /// </summary>
        [XmlElement("Contact")]
        public List<FamilyProfile_wContactJson> ContactList { get; set; } = new List<FamilyProfile_wContactJson>();

        public bool ShouldSerializeContactList()
        {
            return ContactList.Any();
        }
        #endregion

        #region No Serialized
        public void ContactClearEmpy()
        {
            // Replaces the list with a new one that keeps only the contacts for which IsValid is
            // true.
            ContactList = ContactList.Where(x => x.IsValid()).ToList();
        }

        public string ToHtmlString()
        {
            // Lists only valid contacts and shows the numeric Qualif instead of its label; names
            // are encoded, but the ChildRight description is not.
            string txt = string.Join(" ", ContactList.Where(x=> x.IsValid()).Select(x => "<li>" + HttpUtility.HtmlEncode(x.Name) + " " + HttpUtility.HtmlEncode(x.Firstname) + " (" + x.ContactLink.Qualif.ToString() + ") : " + x.ContactLink.ChildRight.GetDescription() + "</li>").ToArray());

            // On a string, Any() is true when the joined text has at least one character, that is,
            // when there is at least one valid contact.
            if (txt.Any()) txt = "<ul>" + txt + "</ul>";
            else txt = "<small>(aucun contact renseigné)</small><br />";

            return "<h4>Fiche contacts</h4>" + txt;
        }
        #endregion
    }

    /// <summary>
    /// Role and permissions of a contact towards the child; ExpandableObjectConverter lets a
    /// property grid show it as an expandable object.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FamilyProfile_wContact_Link
    {
        #region Serialized

        [XmlAttribute("Adm")]
        public AmiLite.Enums.NonOui AdministrativeContact { get; set; } // Personne responsable administrativement

        public bool ShouldSerializeAdministrativeContact()
        {
            // The Adm attribute is written for every value other than Non.
            return AdministrativeContact != AmiLite.Enums.NonOui.Non;
        }        

        /// <summary>
        /// New links start with Qualif 18 instead of 0.
        /// </summary>
        [XmlAttribute]
        public int Qualif { get; set; } = 18;

        /// <summary>
        /// The lower-case "s" keeps XmlSerializer from matching it, so Qualif is always written: a
        /// left-out 0 would read back as the default 18.
        /// </summary>
        public bool ShouldserializeQualif()
        {
            return Qualif > 0;
        }

        [XmlAttribute]
        public string QualifNew { get; set; }

        public bool ShouldSerializeQualifNew()
        {
            // Free-text qualification, written only when it has visible text.
            return !string.IsNullOrWhiteSpace(QualifNew);
        }

        [XmlAttribute]
        public string Comment { get; set; }

        public bool ShouldSerializeComment()
        {
            return !string.IsNullOrWhiteSpace(Comment);
        }

        [XmlAttribute]
        public ChildRightEnum ChildRight { get; set; } // sortie enfant

        public bool ShouldSerializeChildRight()
        {
            // The default choice, Contacter_Emmener, is left out; as the enum's first member it is
            // also what an absent attribute reads back as.
            return ChildRight != ChildRightEnum.Contacter_Emmener;
        }
        /// <summary>
        /// XmlEnum makes the XML carry the digits 0 to 3 instead of member names, and Description
        /// supplies the text that GetDescription shows in the summaries.
        /// </summary>
        public enum ChildRightEnum
        {
            [XmlEnum("0"), Description("Contacter et emmener")]
            Contacter_Emmener,
            [XmlEnum("1"), Description("Contacter")]
            Contacter,
            [XmlEnum("2"), Description("Interdire")]
            Interdire,
            [XmlEnum("3"), Description("Emmener")]
            Emmener_seul
        }

        #endregion
    }

    /// <summary>
    /// Uploaded file held fully in memory, with its name and a flag for paper documents.
    /// </summary>
    public class FileDataJson
    {
        public byte[] Data { get; set; }
        public string FullName { get; set; }
        public bool Paper { get; set; } // pour PostPicture : document non numerique (court)

        /// <summary>
        /// Fills Data and FullName from a browser file; Path.GetFileName keeps only the last
        /// segment of the supplied name.
        /// </summary>
        public async Task Fill(IBrowserFile fileToUpload)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                // Reads at most 20,000,000 bytes; OpenReadStream throws when the file is larger.
                // The whole file is buffered in memory, and the upload stream is disposed.
                await using var upload = fileToUpload.OpenReadStream(20 * 1000 * 1000, new CancellationToken());
                await upload.CopyToAsync(ms);
                Data = ms.ToArray();
                FullName = Path.GetFileName(fileToUpload.Name);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string NameWithoutExtension()
        {
            return Path.GetFileNameWithoutExtension(FullName);
        }

        public long Size() // Length.. a touiours des pbs de pk il ne renvoie pas un long
        {
            // Returns 0 when no file has been read.
            return Data == null ? 0 : Data.Length;
        }

        public string FileExtension()
        {
            // Includes the dot and is lower-cased, so "Scan.PDF" gives ".pdf"; a name without an
            // extension gives "".
            return Path.GetExtension(FullName).ToLower();
        }
    }

    /// <summary>
    /// Result of a CAPTCHA verification. The lower-case property names match JSON fields of the
    /// same names under case-sensitive binding, and the parameterless constructor lets a
    /// deserializer create it.
    /// </summary>
    public class GoogleCAPTCHAJson
    {
        public bool success { get; set; }
        public double score { get; set; }   // 0 = bot  1 = human
        public string action { get; set; }
        public DateTime challenge_ts { get; set; }
        public string hostname { get; set; }
        public GoogleCAPTCHAJson() { }
        public GoogleCAPTCHAJson(bool success, double score, string action, DateTime challenge_ts, string hostname)
        {
            this.success = success;
            this.score = score;
            this.action = action;
            this.challenge_ts = challenge_ts;
            this.hostname = hostname;
        }
    }

    /// <summary>
    /// Pairs the seasons with the site tree; Sites starts empty, so callers can add to it without a
    /// null check.
    /// </summary>
    public class Holiday_SeasonsSitesJson
    {
        public Base_2str[] Seasons { get; set; }
        public List<AmiLite.Base_ObjTree> Sites { get; set; } = new List<Base_ObjTree>();
    }

    /// <summary>
    /// Holiday site, with a flag that tells camps apart from other sites.
    /// </summary>
    public class Holiday_SiteJson
    {
        public bool IsCamp { get; set; }

        public int Id { get; set; }

        public string Txt { get; set; }

        public Holiday_SiteJson(int id, string txt,bool isCamp)
        {
            Id = id;
            Txt = txt;
            IsCamp = isCamp;
        }

        public Holiday_SiteJson() { }    // Cste pr Json Linq
        /// <summary>
        /// Converts to the shared ObjetId shape; that constructor takes the text first and the id
        /// second.
        /// </summary>
        public AmiLite.ObjetId ObjetId()
        {
            return new AmiLite.ObjetId(Txt,Id); 
        }
    }

    /// <summary>
    /// Holiday period of a site: its dates, capacity, booking dates and a list of postal code
    /// strings. ErrorGetTab checks these dates against each other.
    /// </summary>
    public class Holiday_PeriodJson
    {
        public int Id { get; set; }

        public int SiteId { get; set; }

        public string Label { get; set; }

        public DateTime DateBegin { get; set; }

        public DateTime DateEnd { get; set; }

        public bool VisibleForFamilies { get; set; }

        public DateTime OpenDate { get; set; }

        /// <summary>
        /// DateTime.MinValue equals default(DateTime), so ErrorGetTab's "!= default" tests treat
        /// these two dates as unset until they are assigned.
        /// </summary>
        public DateTime OpenDate2 { get; set; } = DateTime.MinValue;

        public DateTime CloseDate { get; set; } = DateTime.MinValue;

        public int Max { get; set; }

        public string[] PriorityPostalCodeTab { get; set; }

        /// <summary>
        /// ok,cancelDelay (01/03/2023) dernier jour de réponse inscu ; 15 01/03 15h
        /// </summary>
        public MaliceLite.OKCancelDelays PeriodDelays { get; set; }
        public Holiday_PeriodJson() { }

        public Holiday_PeriodJson(int id, int siteId, string label,
            int max, DateTime dateBegin, DateTime dateEnd,
            bool visibleForFamilies, DateTime openDate,DateTime openDate2,DateTime closeDate,
            string[] priorityPostalCodeTab, MaliceLite.OKCancelDelays periodDelays,
            int noResa0FromDate1FromDelay2)
        {
            this.Id = id;
            this.SiteId = siteId;
            this.Label = label;
            this.Max = max;
            this.DateBegin = dateBegin;
            this.DateEnd = dateEnd;
            this.VisibleForFamilies = visibleForFamilies;
            this.OpenDate = openDate;
            this.OpenDate2 = openDate2;
            this.CloseDate = closeDate;
            this.PriorityPostalCodeTab = priorityPostalCodeTab;
            this.PeriodDelays = periodDelays;
            this.NoResa0FromDate1FromDelay2 = noResa0FromDate1FromDelay2;
        }

        /// <summary>
        /// Only the value 1 turns on the booking-date checks in ErrorGetTab; any other value skips
        /// them.
        /// </summary>
        public int NoResa0FromDate1FromDelay2 { get; set; }

        #region outils get
        /// <summary>
        /// Returns every message found; an empty array means the period passed.
        /// </summary>
        public string[] ErrorGetTab()
        {
            List<string> l = new List<string>();

            // Only DateBegin loses its time of day, so a begin and end on the same day pass
            // whatever the end time.
            if (this.DateBegin.Date > this.DateEnd) l.Add("La date de début de période doit être antérieure à la date de fin");
            if (string.IsNullOrEmpty(this.Label)) l.Add("Merci de renseigner la description de la période");

            if( NoResa0FromDate1FromDelay2 == 1 )
            {
                if (this.OpenDate == default) { l.Add("Veuillez renseigner la date de début des réservations"); }
                else if(OpenDate >= DateBegin)     { l.Add("La date de début de réservation doit être antérieure à la période"); }

                // The second opening date is optional. When set, it must fall between OpenDate and
                // DateBegin inclusive; for example, OpenDate 1 June with OpenDate2 20 May fails.
                if (this.OpenDate2 != default)
                {
                    if (OpenDate2 < OpenDate)
                        l.Add("La date de début de réservation des extérieurs doit être postérieure ou égale à la date principale");
                    else if (OpenDate2 > DateBegin)
                        l.Add("La date de début de réservation des exterieurs doit être antérieure à la période");
                }

                if (CloseDate != default)
                {
                    // An unset OpenDate2 is MinValue, so the first comparison is false for any set
                    // CloseDate and only OpenDate decides. For example, OpenDate 1 June with
                    // CloseDate 1 June fails, while 2 June passes if it is not after DateBegin.
                    if (CloseDate <= OpenDate2 || CloseDate <= OpenDate)
                        l.Add("La date de cloture des réservations doit être postérieure à la date de début des réservations");
                    else if (CloseDate > DateBegin)
                        l.Add("La date de cloture des réservations doit être antérieure à la période");
                }
            }

            return l.ToArray();
        }
        #endregion
        #region outil Clone
        public Holiday_PeriodJson Clone()
        {
            // Delegates entirely to CreateDeepCopy; how deeply PeriodDelays and the postal code
            // array are copied depends on that helper.
            return this.CreateDeepCopy();
        }
        #endregion
    }

    /// <summary>
    /// Age range of a site, with its quotas, title and display mode, checked by ErrorGetTab.
    /// </summary>
    public class Holiday_AgeRangeJson
    {
        public AmiLite.Quotas AgeRangeQuotas { get; set; } = new Quotas();
        /// <summary>
        /// Cached flag read by ErrorGetTab; it does not follow later changes to the quota dates, so
        /// localAgeRangeQuotasDateSelectedFill must run before validating.
        /// </summary>
        public bool localAgeRangeQuotasDateSelected;
        public int Id { get; set; }
        public string Txt { get; set; }
        public string TxtPlanning { get; set; }
        public int SiteId { get; set; }
        public AmiLite.Enums.HolidayDisplayModeEnum DisplayMode { get; set; } = AmiLite.Enums.HolidayDisplayModeEnum.Normal;

        public void localAgeRangeQuotasDateSelectedFill()
        {
            // True when either birth date bound is set; a null AgeRangeQuotas gives false.
            localAgeRangeQuotasDateSelected = AgeRangeQuotas != null && (AgeRangeQuotas.BornMaxDate > DateTime.MinValue || AgeRangeQuotas.BornMinDate > DateTime.MinValue);
        }

        #region outils get
        /// <summary>
        /// Expects AgeRangeQuotas to be non-null, since it is read here without a check.
        /// </summary>
        public string[] ErrorGetTab()
        {
            List<string> l = new List<string>();

            if (string.IsNullOrEmpty(this.Txt)) l.Add("Merci de renseigner un titre");
            if (AgeRangeQuotas.ServiceIds == null || !AgeRangeQuotas.ServiceIds.Any()) l.Add("Merci de sélectionner au moins un service");
            if (this.DisplayMode == AmiLite.Enums.HolidayDisplayModeEnum.NoDisplay) l.Add("Merci de sélectionner un mode d'affichage (normal ou ado)");

            if (this.localAgeRangeQuotasDateSelected)
            {
                // Runs only when a birth date bound was flagged. Reversed bounds are reported
                // first, so the two messages never appear together; for example, min 2018 and max
                // 2012 give "inversée".
                if (AgeRangeQuotas.BornMinDate > AgeRangeQuotas.BornMaxDate) l.Add("La sélection par date de naissance est inversée : la date minimum doit être antérieure à la date maximum");
                else if (AgeRangeQuotas.BornMinDate == DateTime.MinValue || AgeRangeQuotas.BornMaxDate == DateTime.MinValue) l.Add("Merci de sélectionner une date de naissance valide");
            }
            // Age limits are checked only when an age method is chosen, and equal values fail,
            // e.g. AgeMin 6 with AgeMax 6.
            if (AgeRangeQuotas.AgeMethod != Quotas.Age_Method.No_age && AgeRangeQuotas.AgeMin >= AgeRangeQuotas.AgeMax) l.Add("L'âge minimum doit être inférieur à l'âge maximum");

            return l.ToArray();
        }
        #endregion
    }
}
