/*
 * An XML-serialisable record for a school transport subscription, with enums for boarding status,
 * grade, payment mode, request status, frequency and price type. Each optional property has a
 * ShouldSerializeX method that XmlSerializer consults. Empty strings, zero ids, None values and
 * unset dates are therefore left out of the Abo element, while Frequence and DemiPensionnaire are
 * always written. New records start with Price 225, DemiPensionnaire Extern and an empty BusLines
 * list. Sub140Json validation reads the stops, lines, grade, school town, payment mode and bank
 * details from this record.
 */
using AmiLite;
using AmiLite.Enums;
using System.ComponentModel;
using System.Xml.Serialization;

namespace wPostGet_All
{
    [Serializable]
    [XmlRoot(ElementName = "Abo")]
    public class Sub140
    {
        #region Enumerations
        public enum Student_Status
        {
            [Description("Externe")]
            [XmlEnum("0")]
            Extern = 0,
            [Description("Demi-pensionnaire")]
            [XmlEnum("1")]
            HalfBoarder = 1,
            [Description("Interne")]
            [XmlEnum("2")]
            Boarder = 2
        }
        /// <summary>
        /// Has no XmlEnum attributes, so XmlSerializer writes member names such as CE1 rather than
        /// numbers. Renaming a member therefore stops older XML from reading back. None is the
        /// unchosen value that ShouldSerializeClasse and Sub140Json.GetListError test.
        /// </summary>
        public enum Grade
        {
            [Description("(choix)")]
            None = 0,
            // School
            [Description("Petite section")]
            Petite = 1,
            [Description("Moyenne section")]
            Moyenne = 2,
            [Description("Grande section")]
            Grande = 3,
            [Description("CP")]
            CP = 4,
            [Description("CE1")]
            CE1 = 5,
            [Description("CE2")]
            CE2 = 6,
            [Description("CM1")]
            CM1 = 7,
            [Description("CM2")]
            CM2 = 8,
            // Collège
            [Description("Sixième")]
            Sixieme = 9,
            [Description("Cinquième")]
            Cinquieme = 10,
            [Description("Quatrième")]
            Quatrieme = 11,
            [Description("Troisième")]
            Troisieme = 12,
            [Description("CAP")]
            CAP = 13,
            [Description("BEP")]
            BEP = 14,
            // Lycée
            [Description("Seconde")]
            Seconde = 15,
            [Description("Première")]
            Premiere = 16,
            [Description("Terminale")]
            Terminale = 17,
        }
        /// <summary>
        /// None means no mode is chosen yet. MonthlyPayment is the only mode for which Sub140Json
        /// requires IBAN and BIC.
        /// </summary>
        public enum TransportContract_Payment
        {
            [Description("(choix)")]
            [XmlEnum("0")]
            None = 0,
            [Description("CB (en ligne)")]
            [XmlEnum("1")]
            CB = 1,
            [Description("Mensualisation (en 10 fois)")]
            [XmlEnum("2")]
            MonthlyPayment = 2,
            [Description("Paiement en mairie")]
            [XmlEnum("3")]
            Autre = 3
        }

        public enum TransportContract_Status
        {
            [Description("Aucun")]
            [XmlEnum("0")]
            None = 0,
            [Description("Transmis")]
            [XmlEnum("1")]
            Transmis = 1,
            [Description("Règlement des transports scolaires accepté")]
            [XmlEnum("2")]
            RulesOk = 2

        }

        /// <summary>
        /// Has no XmlEnum, so names such as RoundTrip are written. RoundTrip is 0, the default, and
        /// it is still written because ShouldSerializeFrequence always returns true.
        /// </summary>
        public enum FrequencyOfUse
        {
            [Description("Un aller/retour tous les jours")]
            RoundTrip = 0,
            [Description("Un aller tous les matins")]
            OneWay = 1,
            [Description("Un retour tous les soirs")]
            Return = 2,
            [Description("1 aller tous les lundi matins et 1 retour tous les vendredi soirs")]
            OneRoundTrip = 3,
            [Description("1 aller tous les lundi et mercredi matins et 1 retour tous les mardi et vendredi soirs")]
            TwoRoundTrip = 4,
        }

        /// <summary>
        /// Written by member name. Normal, the default, is omitted by ShouldSerializePricetype.
        /// </summary>
        public enum PriceType
        {
            [Description("Plein tarif")]
            Normal = 0,
            [Description("Tarif réduit")]
            Half = 1,
            [Description("Tarif non ayant-droit")]
            Over = 2,
        }
        #endregion
        [XmlAttribute("Frequency")]
        public FrequencyOfUse Frequence { get; set; }

        public bool ShouldSerializeFrequence()
        {
            return true;
        }

        [XmlAttribute("SharedCustody")]
        public bool GardeAlterne { get; set; }

        /// <summary>
        /// SharedCustody is written only when true, so a missing attribute reads back as false.
        /// </summary>
        public bool ShouldSerializeGardeAlterne()
        {
            return this.GardeAlterne;
        }

        [XmlAttribute("Commentary")]
        public string Commentaires { get; set; }

        public bool ShouldSerializeCommentaires()
        {
            return this.Commentaires != "";
        }

        [XmlAttribute("Parent2Id")]
        public int Parent2Id { get; set; }

        /// <summary>
        /// Ids of 0 or below are omitted.
        /// </summary>
        public bool ShouldSerializeParent2Id()
        {
            return this.Parent2Id > 0;
        }

        [XmlAttribute("SchoolName")]
        public string NomEtablissement { get; set; }

        public bool ShouldSerializeNomEtablissement()
        {
            return this.NomEtablissement != "";
        }

        [XmlAttribute("Date")]
        public DateTime DateDemande { get; set; }

        public bool ShouldSerializeDateDemande()
        {
            // DateTime.MinValue, the default, marks an unset date, and it is left out.
            return this.DateDemande > DateTime.MinValue;
        }

        [XmlAttribute("SchoolCity")]
        public string VilleEtablissement { get; set; }

        public bool ShouldSerializeVilleEtablissement()
        {
            return this.VilleEtablissement != "";
        }

        [XmlAttribute("Grade")]
        public Grade Classe { get; set; }

        public bool ShouldSerializeClasse()
        {
            return this.Classe != Grade.None;
        }

        /// <summary>
        /// Even with its default of 225, Price is written unless it is set to 0 or below.
        /// </summary>
        public bool ShouldSerializePrice()
        {
            return this.Price > 0;
        }
        public bool ShouldSerializeBusLines()
        {
            return this.BusLines != null && this.BusLines.Count > 0;
        }


        [XmlAttribute("StartCity")]
        public string VilleDepart { get; set; }
        public bool ShouldSerializeVilleDepart()
        {
            return this.VilleDepart != "";
        }

        [XmlAttribute("BusStart")]
        public int BusDepart { get; set; }

        public bool ShouldSerializeBusDepart()
        {
            return this.BusDepart > 0;
        }


        /// <summary>
        /// Second start town and stop, written only when set. Sub140Json.GetListError does not
        /// check them.
        /// </summary>
        [XmlAttribute("StartCity2")]
        public string VilleDepart2 { get; set; }

        public bool ShouldSerializeVilleDepart2()
        {
            return this.VilleDepart2 != "";
        }


        [XmlAttribute("BusStart2")]
        public int BusDepart2 { get; set; }

        public bool ShouldSerializeBusDepart2()
        {
            return this.BusDepart2 > 0;
        }

        [XmlAttribute("BusArrival")]
        public int BusArrive { get; set; }

        public bool ShouldSerializeBusArrive()
        {
            return this.BusArrive > 0;
        }

        /// <summary>
        /// Starts empty rather than null, so Sub140Json.GetListError can read Count on a new
        /// record.
        /// </summary>
        [XmlAttribute("BusLines")]
        public List<int> BusLines { get; set; } = new List<int>() { };

        private Student_Status _demipension = Student_Status.Extern;
        [XmlAttribute("Half-Boarder")]
        public Student_Status DemiPensionnaire
        {
            get => this._demipension;
            set => this._demipension = value;
        }

        /// <summary>
        /// Always true, so the boarding status is written even at its default, Extern.
        /// </summary>
        public bool ShouldSerializeDemiPensionnaire()
        {
            return true;
        }


        /// <summary>
        /// New records start at a price of 225. Nothing in this class derives the price from
        /// Pricetype.
        /// </summary>
        private decimal _price = 225;
        [XmlAttribute("Price")]
        public decimal Price
        {
            get => this._price;
            set => this._price = value;
        }


        [XmlAttribute("IBAN")]
        public string IBAN { get; set; }

        public bool ShouldSerializeIBAN()
        {
            return this.IBAN != "";
        }

        [XmlAttribute("BIC")]
        public string BIC { get; set; }


        public bool ShouldSerializeBIC()
        {
            return this.BIC != "";
        }

        [XmlAttribute("Status")]
        public TransportContract_Status Status { get; set; }

        public bool ShouldSerializeStatus()
        {
            return this.Status != TransportContract_Status.None;
        }


        [XmlAttribute("ValidationDate")]
        public DateTime DateValidation { get; set; }
        public bool ShouldSerializeDateValidation()
        {
            return this.DateValidation > DateTime.MinValue;
        }


        [XmlAttribute("ValidationIP")]
        public string IP { get; set; }
        public bool ShouldSerializeIP()
        {
            return this.IP != "";
        }

        [XmlAttribute("PaymentMode")]
        public TransportContract_Payment PaymentMode { get; set; }

        public bool ShouldSerializePaymentMode()
        {
            return this.PaymentMode != TransportContract_Payment.None;
        }

        [XmlAttribute("PriceType")]
        public PriceType Pricetype { get; set; }
        public bool ShouldSerializePricetype()
        {
            return this.Pricetype != PriceType.Normal;
        }
    }
}
