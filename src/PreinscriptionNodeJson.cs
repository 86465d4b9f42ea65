/*
 * Models tree rows that carry a text, details and a Line_Icon kind. It styles rows and renders the
 * icon markup the same way as EntityFileNodeJson, using its own nested enum.
 */
using AmiLite.HtmlOptions;
using System.Text.Json.Serialization;

namespace wPostGet_All
{
    public class PreinscriptionNodeJson : TreeNode<PreinscriptionNodeJson>
    {
        public string? Text { get; set; }
        public string Details { get; set; }
        public Line_Icon LineIcon { get; set; }

        public PreinscriptionNodeJson(bool isSeparator, int id) : base(id)
        {
            IsSeparator = isSeparator;
            ForeColor = WebColor.crimson;
        }
        public PreinscriptionNodeJson() : base() { }
        /// <summary>
        /// Runs the parameterless base constructor, so Id stays 0 unless assigned later. Child
        /// becomes bold, Group crimson and File blue, while None and Abo stay unstyled.
        /// </summary>
        public PreinscriptionNodeJson(string text, string details, Line_Icon lineIcon)
        {
            Text = text;
            Details = details;
            LineIcon = lineIcon;
            switch (LineIcon)
            {
                case Line_Icon.Child:
                    Style = TextStyle.bold;
                    break;

                case Line_Icon.Group:
                    ForeColor = WebColor.crimson;
                    break;

                case Line_Icon.File:
                    ForeColor = WebColor.blue;
                    break;
            }
        }

        [JsonIgnore]
        public string LineIconStr
        {
            get
            {
                // Ids in the markup come from Id, so rows built with the text constructor render
                // Ide_0 or file_0 unless Id is assigned first.
                switch (LineIcon)
                {
                    case Line_Icon.Child:
                        return "<i" + " id=\"Ide_" + Id.ToString() + "\" class=\"fas fa-user m-1 \"></i>";

                    case Line_Icon.Group:
                        return "<i id=0 class=\"far fa-folder m-1 \"></i>";

                    case Line_Icon.File:
                        return "<i" + " id=\"file_" + Id.ToString() + "\" class=\"far fa-file m-1 \"></i>";

                    case Line_Icon.Abo:
                        return "<i" + " id=\"file_" + Id.ToString() + "\" class=\"far fa-file-alt m-1 \"></i>";

                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Distinct from EntityFileNodeJson.Line_Icon; values must be cast to cross between the
        /// two.
        /// </summary>
        public enum Line_Icon { None, Child, Group, File, Abo }
    }
}
