/*
 * Holds a person's profile for XML serialization as attributes and normalizes text as it is set:
 * name and town are trimmed and uppercased, and the first name is title-cased. Phone numbers and
 * the postcode get formatted string views over their stored values. Each ShouldSerializeX method
 * lets XmlSerializer omit an attribute whose value is empty, zero or not Oui. GetErrorList checks
 * the stored values and returns a French message for each missing or invalid field; an empty list
 * means the profile passed.
 */
namespace wPostGet_All
{
    using AmiCommun;
    using AmiLite;

    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using UTLite;

    public class ChildminderProfileJson
    {
        /// <summary>
        /// The backing fields start as "" and the setters turn null into "", so the getters never
        /// return null.
        /// </summary>
        private string _Name = "";
        private string _Firstname = "";
        [XmlAttribute]
        public string Name
        {
            get
            {
                return this._Name ?? "";
            }

            // Trims and uppercases using the current culture, so "  abc " becomes "ABC".
            set
            {
                this._Name = (value != null ? value.Trim().ToUpper() : "");
            }
        }
        [XmlAttribute]
        public string Firstname
        {
            get
            {
                return this._Firstname ?? "";
            }

            // Title-cases with the current thread culture before trimming. TextInfo.ToTitleCase
            // leaves all-uppercase words alone, so "anne" becomes "Anne" but "ANNE" stays "ANNE".
            set
            {
                this._Firstname = (value != null ? System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(value).Trim() : "");
            }
        }
        /// <summary>
        /// XmlSerializer honours the ShouldSerializeX naming pattern: returning false omits the
        /// attribute, here when Firstname is empty.
        /// </summary>
        public bool ShouldSerializeFirstname()
        {
            return this.Firstname != "";
        }
        [XmlAttribute]
        public int Agreement { get; set; }
        /// <summary>
        /// Written only when positive, so zero and negative values are left out of the XML.
        /// </summary>
        public bool ShouldSerializeAgreement()
        {
            return this.Agreement > 0;
        }
        [XmlAttribute]
        public DateTime BirthDate { get; set; }
        [XmlAttribute("Ad1")]
        public string Address1 { get; set; } = "";
        [XmlAttribute("Ad2")]
        public string Address2 { get; set; } = "";
        [XmlAttribute("Ad3")]
        public string Address3 { get; set; } = "";
        public bool ShouldSerializeAddress1()
        {
            return this.Address1 != "";
        }
        public bool ShouldSerializeAddress2()
        {
            return this.Address2 != "";
        }
        public bool ShouldSerializeAddress3()
        {
            return this.Address3 != "";
        }
        [XmlAttribute("CP")]
        public int CP { get; set; }
        public bool ShouldSerializeCP()
        {
            return this.CP != 0;
        }
        [XmlIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string CP_
        {
            // A five-digit, zero-padded view of CP: 1000 gives "01000", and 0 gives null.
            get
            {
                return this.CP == 0 ? null : this.CP.ToString("00000");
            }

            // Null or empty stores 0. Otherwise Convert.ToInt32 parses the text and throws
            // FormatException for non-numeric input such as "2A000", leaving CP unchanged.
            set
            {
                this.CP = String.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value);
            }
        }
        private string _town = "";
        [XmlAttribute]
        public string Town
        {
            get
            {
                return this._town ?? "";
            }

            set
            {
                this._town = (value != null ? value.Trim().ToUpper() : "");
            }
        }
        public bool ShouldSerializeTown()
        {
            return this.Town != "";
        }
        [XmlAttribute]
        public string Mail { get; set; } = "";
        public bool ShouldSerializeMail()
        {
            return this.Mail != "";
        }
        [XmlAttribute("Phone")]
        public string Phone { get; set; } = "";
        [XmlIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string PhoneStr
        {
            // Reads Phone through FormatPhone and writes it through FormatPhoneToInt, so Phone
            // keeps the converted form while this property returns the display form. It is
            // excluded from both XML and JSON.
            get
            {
                return this.Phone.FormatPhone();
            }

            set
            {
                this.Phone = value.FormatPhoneToInt();
            }
        }
        public bool ShouldSerializePhone()
        {
            return !String.IsNullOrEmpty(this.Phone);
        }

        [XmlAttribute("Phone2")]
        public string Phone2 { get; set; } = "";
        [XmlIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public string Phone2Str
        {
            get
            {
                return this.Phone2.FormatPhone();
            }

            set
            {
                this.Phone2 = value.FormatPhoneToInt();
            }
        }
        public bool ShouldSerializePhone2()
        {
            return !String.IsNullOrEmpty(this.Phone2);
        }
        [XmlAttribute]
        public Enums.Gender Gender { get; set; }
        public bool ShouldSerializeGender()
        {
            return this.Gender != Enums.Gender.None;
        }
        [XmlAttribute]
        public DateTime FirstEntry { get; set; }
        public bool ShouldSerializeFirstEntry()
        {
            return this.FirstEntry != DateTime.MinValue;
        }
        /// <summary>
        /// There is no ShouldSerialize method, so this is always written, like ChildminderId.
        /// </summary>
        [XmlAttribute]
        public Enums.NonOui WorkPlace0Home1Parent { get; set; }
        [XmlAttribute]
        public string? Memo { get; set; }
        public bool ShouldSerializeMemo()
        {
            return !String.IsNullOrEmpty(this.Memo);
        }
        [XmlAttribute]
        public int ChildminderId { get; set; }
        [XmlAttribute]
        public string AgreementNb { get; set; } = "";
        public bool ShouldSerializeAgreementNb()
        {
            return !String.IsNullOrEmpty(this.AgreementNb);
        }
        [XmlAttribute]
        public Enums.NonOui AgreementOk { get; set; }
        public bool ShouldSerializeAgreementOk()
        {
            return this.AgreementOk == Enums.NonOui.Oui;
        }
        [XmlAttribute]
        public Enums.NonOui SMS { get; set; }
        public bool ShouldSerializeSMS()
        {
            return this.SMS == Enums.NonOui.Oui;
        }
        [XmlAttribute]
        public Enums.NonOui Perisco { get; set; }
        public bool ShouldSerializePerisco()
        {
            return this.Perisco == Enums.NonOui.Oui;
        }
        [XmlAttribute]
        public Enums.NonOui AtypicalHours { get; set; }
        public bool ShouldSerializeAtypicalHours()
        {
            return this.AtypicalHours == Enums.NonOui.Oui;
        }
        [XmlAttribute]
        public Enums.NonOui Emergency { get; set; }
        public bool ShouldSerializeEmergency()
        {
            return this.Emergency == Enums.NonOui.Oui;
        }
        [XmlAttribute]
        public Enums.NonOui Handicap { get; set; }
        public bool ShouldSerializeHandicap()
        {
            return this.Handicap == Enums.NonOui.Oui;
        }
        [XmlAttribute]
        public Enums.NonOui PartialTime { get; set; }
        public bool ShouldSerializePartialTime()
        {
            return this.PartialTime == Enums.NonOui.Oui;
        }
        [XmlAttribute]
        public Enums.NonOui OK { get; set; }
        public bool ShouldSerializeOK()
        {
            return this.OK == Enums.NonOui.Oui;
        }
        /// <summary>
        /// Excluded from XML only; it still appears in JSON output.
        /// </summary>
        [XmlIgnore]
        public ApiMsg? Msg { get; set; }
        public string NameFirstname()
        {
            return this.Name + " " + this.Firstname;
        }
        /// <summary>
        /// Runs every check without stopping and collects one message per failed rule, so several
        /// can be returned at once.
        /// </summary>
        public List<string> GetErrorList(bool isManager)
        {
            List<string> errorList = new();
            if (String.IsNullOrEmpty(this.Name))
            {
                errorList.Add("vous devez renseigner votre nom");
            }
            if (String.IsNullOrEmpty(this.Firstname))
            {
                errorList.Add("vous devez renseigner votre prénom");
            }
            if (this.BirthDate == default(DateTime))
            {
                errorList.Add("vous devez renseigner votre date de naissance");
            }
            // The address counts as missing if any of Address1, CP or Town is absent, and this
            // adds a single combined message.
            if (this.Address1 == "" || this.CP == 0 || this.Town == "")
            {
                errorList.Add("vous devez renseigner votre adresse");
            }
            // Checked only when AgreementOk is Oui. AgreementNb must then be non-empty and
            // Agreement must be from 1 to 5, so an Agreement of 6 or 0 adds the message.
            if (this.AgreementOk == Enums.NonOui.Oui)
            {
                if (this.AgreementNb == "" || this.Agreement < 1 || this.Agreement > 5)
                {
                    errorList.Add("Votre agrément n'est pas valide, contrôlez votre numéro et le nombre d'enfants");
                }
            }
            // Uses the formatted views, so a message is added only when both numbers format to
            // empty text.
            if (this.PhoneStr == "" && this.Phone2Str == "")
            {
                errorList.Add("vous devez renseigner un numéro de téléphone");
            }
            return errorList;
        }

    }
}
