/*
 * Holds a child's food card: a restriction from a fixed list, a free-text diet and the family
 * validation flag, each written to XML only when it differs from its default. ToString gives a
 * plain one-line summary, and ToHtmlString gives the HTML that Summary_Food shows, with "" meaning
 * not validated.
 */
using AmiCommun;
using System.ComponentModel;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using AmiLite.Enums;
using ExtCommun = AmiCommun.Ext;

namespace wPostGet_All
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FamilyProfile_Child_FoodJson
    {
        public enum FoodRestriction
        {
            /// <summary>
            /// XmlEnum writes these values as "0" to "3", and Description supplies the label read
            /// by GetDescription.
            /// </summary>
            [XmlEnum("0")] [Description("Normal")] Normal = 0,
            [XmlEnum("1")] [Description("Sans porc")] Sans_Porc = 1,
            [XmlEnum("2")] [Description("Sans viande")] Sans_Viande = 2,
            [XmlEnum("3")] [Description("Spécifique")] Specifique = 3
        }

        [XmlAttribute("Restrict")]
        [DisplayName("Restriction")]
        public FoodRestriction Restrict { get; set; }
        public bool ShouldSerializeRestrict() { return Restrict != FoodRestriction.Normal; }

        [XmlAttribute("Spec")] [DisplayName("Régime spécifique")]
        public string Spec { get; set; } = "";
        public bool ShouldSerializeSpec() { return String.IsNullOrEmpty(Spec) == false; }

        [XmlAttribute("Validated")] [Browsable(false)]
        public NonOui ValidatedByFamily { get; set; }
        public bool ShouldSerializeValidatedByFamily() { return ValidatedByFamily == NonOui.Oui;  }

        [XmlIgnore]
        [Browsable(false)]
        public bool DBChangesPending { get; set; }


        /// <summary>
        /// For example, Sans_Porc with Spec "sans lactose" gives "Sans porc - sans lactose". Normal
        /// with Spec "x" gives " - x", and Normal with no Spec gives "".
        /// </summary>
        public override string ToString()
        {
            var s = "";

            if (Restrict != FoodRestriction.Normal)
                s = Restrict.GetDescription();

            if (!String.IsNullOrWhiteSpace(Spec))
                s += (" - " + Spec);

            return s;

        }

        public string ToHtmlString()
        {
            string s = "";
            // Returns "" for a card that is Non, which callers treat as not validated. A validated
            // card with no restriction and no diet still gets the "aucune restriction alimentaire"
            // line.
            if (ValidatedByFamily == NonOui.Non) return "";

            if (Restrict != FoodRestriction.Normal)
                s += ("Restriction alimentaires : " + Restrict.GetDescription() + "<br />");

            if (String.IsNullOrWhiteSpace(Spec) == false)
                s += "Régime spécifique : " + System.Net.WebUtility.HtmlEncode(Spec) + "<br />";

            if (String.IsNullOrWhiteSpace(s)) s = "<small>(aucune restriction alimentaire)</small><br />";

            return s ?? "";
        }
    }
}
