/*
 * Bundles one tab's Title, ShowClose DefaultBoolean, WPF UserControl Content and Type string; the
 * constructor fills all four, and each stays settable afterwards.
 */
using DevExpress.Utils;
using System;

namespace AlnoRexWMS.Models
{
    public class TabModel
    {
        public string Title { get; set; }
        public DefaultBoolean ShowClose { get; set; }
        public System.Windows.Controls.UserControl Content { get; set; }
        public string Type { get; set; }


        public TabModel(string Title, DefaultBoolean ShowClose, System.Windows.Controls.UserControl Content, string Type)
        {
            this.Title = Title;
            this.ShowClose = ShowClose;
            this.Content = Content;
            this.Type = Type;
        }
    }
}
