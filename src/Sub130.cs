/*
 * An XML-serialisable record for a maintenance contract: contact, status, object, renewal mode,
 * price, details, signatory, place, index and VAT. Most properties have a ShouldSerializeX method,
 * which XmlSerializer calls to decide whether to write that property. As a result, empty strings,
 * None enums, zero amounts and early dates are left out of the output. The root element is named
 * Abo, the same name that Sub140 uses.
 */
using AmiLite;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace wPostGet_All
{
    [Serializable]
    [XmlRoot(ElementName = "Abo")]
    public class Sub130
    {
        [XmlAttribute("Contact")]
        public string ContactName { get; set; }

        public bool ShouldSerializeContactName()
        {
            return this.ContactName != "";
        }

        [XmlIgnore]
        public int ParentId { get; set; }

        [XmlAttribute("Mail")]
        public string ContactMail { get; set; }

        public bool ShouldSerializeContactMail()
        {
            return this.ContactMail != "";
        }

        [XmlAttribute()]
        public MaintenanceContract_Status Status { get; set; }

        public bool ShouldSerializeStatus()
        {
            return this.Status != MaintenanceContract_Status.None;
        }

        [XmlAttribute()]
        public MaintenanceContract_Object Object { get; set; }

        public bool ShouldSerializeObject()
        {
            return this.Object != MaintenanceContract_Object.None;
        }

        [XmlAttribute("Renew")]
        public MaintenanceContract_RenewalMode RenewalMode { get; set; }

        public bool ShouldSerializeRenewalMode()
        {
            return this.RenewalMode != MaintenanceContract_RenewalMode.None;
        }

        [XmlAttribute("Price")]
        public decimal Price { get; set; }

        public bool ShouldSerializePrice()
        {
            return this.Price > 0;
        }

        /// <summary>
        /// PriceDetail and Equipments have no XmlAttribute, so XmlSerializer writes them as child
        /// elements rather than as attributes of Abo.
        /// </summary>
        public string PriceDetail { get; set; }

        public bool ShouldSerializePriceDetail()
        {
            return this.PriceDetail != "";
        }

        public string Equipments { get; set; }

        public bool ShouldSerializeEquipments()
        {
            return this.Equipments != "";
        }

        [XmlAttribute("Sign")]
        public string Signatory { get; set; }

        public bool ShouldSerializeSignatory()
        {
            return this.Signatory != "";
        }

        [XmlAttribute("SignQual")]
        public string SignatoryQuality { get; set; }

        public bool ShouldSerializeSignatoryQuality()
        {
            return this.SignatoryQuality != "";
        }

        [XmlAttribute("Place")]
        public string ServerPlace { get; set; }
        
        public bool ShouldSerializeServerPlace()
        {
            return this.ServerPlace != "";
        }

        #region indice Syntec
        [XmlAttribute("Indice")]
        public decimal IndiceSyntec { get; set; }

        public bool ShouldSerializeIndiceSyntec()
        {
            return this.IndiceSyntec > 0;
        }

        [XmlAttribute("VAT")]
        public decimal VAT { get; set; }
        /// <summary>
        /// VAT is written for every value except exactly 4, including 0.
        /// </summary>
        public bool ShouldSerializeVAT()
        {
            return this.VAT != 4;
        }

        /// <summary>
        /// Text view of the VAT fraction as a percentage. A VAT of 0.2 reads as "20%", and 0.1234
        /// reads as "12.3%" because "0.#" keeps one decimal. Setting strips "%" and divides by 100,
        /// so "20%" stores 0.2, and null or empty stores 0. Both directions use the current
        /// culture, and non-numeric text throws FormatException.
        /// </summary>
        [NotMapped]
        public string VATStr
        {
            get => $"{(this.VAT * 100):0.#}%";
            set => this.VAT = string.IsNullOrEmpty(value) ? 0 : Convert.ToDecimal(value.Replace("%", "")) / 100;
        }

        /// <summary>
        /// NotMapped excludes this property from Entity Framework mapping.
        /// </summary>
        [NotMapped]
        public int VATId { get; set; }

        [XmlAttribute("IndiceDate")]
        public DateTime IndiceSyntecDate { get; set; }

        /// <summary>
        /// Dates in or before the year 2000, including the default DateTime, are left out.
        /// </summary>
        public bool ShouldSerializeIndiceSyntecDate()
        {
            return this.IndiceSyntecDate.Year > 2000;
        }
        #endregion

        /// <summary>
        /// Returns an empty list whatever the state, because no rule is checked.
        /// </summary>
        public List<string> GetErrors()
        {
            var errors = new List<string>() { };
            return errors;
        }

        /// <summary>
        /// XmlEnum writes each member as the text of its number, "0" to "3". Description holds its
        /// label.
        /// </summary>
        public enum MaintenanceContract_Object
        {
            [Description("None")]
            [XmlEnum("0")]
            None = 0,
            [Description("Progiciel")]
            [XmlEnum("1")]
            Progiciel = 1,
            [Description("Materiel")]
            [XmlEnum("2")]
            Materiel = 2,
            [Description("Progiciel et Materiel")]
            [XmlEnum("3")]
            Progiciel_Materiel = 3
        }

        public enum MaintenanceContract_RenewalMode
        {
            [Description("None")]
            [XmlEnum("0")]
            None = 0,
            [Description("Tacite")]
            [XmlEnum("1")]
            Tacite = 1,
            [Description("Expresse")]
            [XmlEnum("2")]
            Expresse = 2
        }

        public enum MaintenanceContract_Status
        {
            [Description("None")]
            [XmlEnum("0")]
            None = 0,
            [Description("En Attente")]
            [XmlEnum("1")]
            Attente = 1,
            [Description("Transmis")]
            [XmlEnum("2")]
            Transmit = 2,
            [Description("Refuse")]
            [XmlEnum("3")]
            Refuse = 3,
            [Description("Accepte")]
            [XmlEnum("4")]
            Accepte = 4

        }



    }
}
