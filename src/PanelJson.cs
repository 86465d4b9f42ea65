/*
 * Holds the titles and message of a panel, keyed by an integer that PanelKey_ converts to
 * PanelKeyPage. Clone returns a memberwise copy.
 */
using AmiLite.Enums;

namespace wPostGet_All
{
    public class PanelJson
    {
        public int PanelKey { get; set; }
        public string TitleMain { get; set; }
        public string Title { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// This is a plain cast, so an integer with no matching PanelKeyPage member still comes
        /// back as that raw value.
        /// </summary>
        public PanelKeyPage PanelKey_()
        {
            return (PanelKeyPage)PanelKey;
        }
        public PanelJson()
        {}
        public PanelJson(int panelKey, string title, string msg, string titleMain, string img_Path = "")
        {
            PanelKey = panelKey;
            Title = title;
            Msg = msg;
            TitleMain = titleMain;
        }
        public PanelJson Clone()
        {
            return (PanelJson)this.MemberwiseClone();
        }
    }
}
