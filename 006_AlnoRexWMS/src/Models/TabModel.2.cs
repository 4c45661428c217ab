/*
 * Holds the data for one tab: its title, whether its close button shows, the WPF control it hosts
 * and a type string. All four are set by the constructor.
 */
using DevExpress.Utils;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Models
{
    public class TabModel
    {
        public string Title { get; set; }
        public DefaultBoolean ShowClose { get; set; }
        public UserControl Content { get; set; }
        public string Type { get; set; }

        public TabModel (string Title, DefaultBoolean ShowClose, UserControl Content, string Type)
        {
            this.Title = Title;
            this.ShowClose = ShowClose;
            this.Content = Content;
            this.Type = Type;
        }
    }
}
