/*
 * Models rows of a file tree, namely group folders, child rows, file rows and Abo rows, and
 * renders an icon cell and a text cell for each as HTML. Each row kind has its own constructor:
 * group rows are not checkable, indented file rows are not selectable, and the Line_Icon
 * constructors derive bold style or color from the icon kind. The HTML properties are JsonIgnore'd
 * and computed from the stored fields on each read.
 */
namespace wPostGet_All
{
    using System.Text.Json.Serialization;
    using AmiLite.HtmlOptions;
    using AmiCommun;
    using AmiLite;

    public class EntityFileNodeJson:TreeNode<EntityFileNodeJson>
    {
        public string Text { get; set; }
        public string FileName { get; set; }
        public string FileLink { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime AcceptedDate { get; set; }
        public int IdE { get; set; }
        public Line_Icon LineIcon { get; set; }
        public string Details { get; set; }

        /// <summary>
        /// System.Text.Json picks this public parameterless constructor because no other is marked,
        /// leaving Id at 0 for the serialized values to fill.
        /// </summary>
        public EntityFileNodeJson() : base() { }

        /// <summary>
        /// Group row: IsNotCheckable keeps it from being checked, and the given children are
        /// reparented under it.
        /// </summary>
        public EntityFileNodeJson(int id, bool isGroup, string? text, string? fileName, List<EntityFileNodeJson>? children) : base(id)
        {
            IsGroup = isGroup;
            IsNotCheckable = true;
            Text = text;
            FileName = fileName;
            if (children != null) Children = children;
            ForeColor = WebColor.crimson;
        }
        public EntityFileNodeJson(bool isSeparator, int id) : base(id)
        {
            IsSeparator = isSeparator;
            ForeColor = WebColor.crimson;
        }

        /// <summary>
        /// Indented leaf row; IsNotSelectable makes IsSelected ignore every assignment, so its
        /// colors never switch.
        /// </summary>
        public EntityFileNodeJson(int id, string text, string fileName, float paddingLeft) : base(id)
        {
            Text = text;
            FileName = fileName;
            PaddingLeft = paddingLeft;
            IsNotSelectable = true;
        }

        /// <summary>
        /// Row with Id 0: AcceptedDate is set to DateHours.Date2078 and EndDate to the default
        /// DateTime.
        /// </summary>
        public EntityFileNodeJson(string text, string details, Line_Icon lineIcon) : base(0)
        {
            Text = text;
            AcceptedDate = DateHours.Date2078;
            EndDate = new();
            Details = details;
            LineIcon = lineIcon;
            // None and Abo match no case and keep the default style and colors.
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

        public EntityFileNodeJson(string text, DateTime endDate, DateTime acceptedDate, string fileName, Line_Icon lineIcon , int id, int idE) : base(id)
        {
            Text = text;
            AcceptedDate = acceptedDate;
            EndDate = endDate;
            FileName = fileName;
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
            IdE = idE ;
        }


        [JsonIgnore]
        public string LineIconStr
        {
            get
            {
                // Icon ids embed Id behind a prefix per kind: Ide_ for Child and file_ for both
                // File and Abo. For example, Id 12 as a File gives id="file_12", while every group
                // icon carries id=0.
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

        [JsonIgnore]
        public string TextStr
        {
            get
            {
                // Both link and text are HTML-encoded; with a null or empty FileLink only the
                // encoded text is returned.
                if (!string.IsNullOrEmpty(FileLink)) return $"<a href=\"{System.Net.WebUtility.HtmlEncode(FileLink)}\" target=\"_blank\">{System.Net.WebUtility.HtmlEncode(Text)}</a>";
                return System.Net.WebUtility.HtmlEncode(Text);
            }
        }

        [JsonIgnore]
        public string EndDateStr => EndDate.ToShortDateString_();

        #region enum
        /// <summary>
        /// A separate type from PreinscriptionNodeJson.Line_Icon despite identical members, so
        /// values need a cast to pass between them.
        /// </summary>
        public enum Line_Icon { None, Child, Group, File, Abo }
        #endregion

    }



}
