/*
 * Edits the text of one replacement rule and writes it back into a grid row. Either constructor
 * stores the row and one of two parent views, then Set fills the rule text box and the variable
 * list. Double-clicking a variable or pressing a symbol button appends a token with spaces around
 * it, and Save writes the text to the row's METHOD column and refreshes the parent grid.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for EditReplMethodWindow.xaml
    /// </summary>
    public partial class EditReplMethodWindow : ThemedWindow
    {
        string Method;
        ReplacementMethods replacementMethods;
        ReplacementSettings replacementSettings;
        Functions.RestRequests request;
        DataRow row;
        /// <summary>
        /// Shown in listbox; a double-click appends the selected item's ID to the rule.
        /// </summary>
        public List<Model> variables { get; set; }
        public EditReplMethodWindow(string Method, List<Model> variables, DataRow row, ReplacementMethods replacementMethods)
        {
            this.Method = Method;
            this.variables = variables;
            this.row = row;
            this.replacementMethods = replacementMethods;
            request = new Functions.RestRequests();
            InitializeComponent();
            Set();

        }
        public EditReplMethodWindow(string Method, List<Model> variables, DataRow row, ReplacementSettings replacementSettings)
        {
            this.Method = Method;
            this.variables = variables;
            this.row = row;
            this.replacementSettings = replacementSettings;
            request = new Functions.RestRequests();
            InitializeComponent();
            Set();

        }
        /// <summary>
        /// A null rule is shown as an empty text box, so the append handlers always work on a
        /// string.
        /// </summary>
        public void Set()
        {
            try
            {
                if(String.IsNullOrEmpty(Method))
                    Method = "";
                teRule.Text = Method;
                listbox.ItemsSource = variables;
            }
            catch (Exception e)
            {
                DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Changes only the in-memory DataRow; the parent grid is refreshed to show the new value.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When row is null, nothing is saved and the window stays open.
                if (row != null)
                {
                    row["METHOD"] = teRule.Text;
                    if(replacementMethods != null)
                        replacementMethods.gcMethods.RefreshData();
                    else if(replacementSettings != null)
                        replacementSettings.gcCustomVar.RefreshData();
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Appends the ID so that tokens stay separated by one space: "A" becomes "A 5 ", while "A
        /// " becomes "A 5 ".
        /// </summary>
        private void listbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Model item = listbox.SelectedItem as Model;
                // With no item selected, item is null and the exception is swallowed, so nothing
                // is appended.
                if (teRule.Text.Length == 0 || teRule.Text[teRule.Text.Length - 1] == ' ')
                {
                    teRule.Text += item.ID + " ";
                }
                else
                {
                    teRule.Text += " " + item.ID + " ";
                }
                teRule.Focus();
                teRule.SelectionStart = teRule.Text.Length;
                teRule.SelectionLength = 0;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Uses the button's caption as the token: "#" gets no trailing space, "⎵" adds a single
        /// space, and any other caption is wrapped in spaces.
        /// </summary>
        private void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Core.SimpleButton btn = sender as DevExpress.Xpf.Core.SimpleButton;
                if (btn.Content.ToString() == "#")
                {
                    if (teRule.Text.Length == 0 || teRule.Text[teRule.Text.Length - 1] == ' ')
                    {
                        teRule.Text += btn.Content.ToString();
                    }
                    else
                    {
                        teRule.Text += " " + btn.Content.ToString();
                    }
                }
                else
                {
                    // For example, "A" plus "+" gives "A + ", and "A " plus "+" also gives "A + ".
                    if ((teRule.Text.Length == 0 || teRule.Text[teRule.Text.Length - 1] == ' ') && btn.Content.ToString() != "⎵")
                    {
                        teRule.Text += btn.Content.ToString() + " ";
                    }
                    else
                    {
                        teRule.Text += (btn.Content.ToString() == "⎵" ? " " : " " + btn.Content.ToString() + " ");
                    }
                }
                teRule.Focus();
                teRule.SelectionStart = teRule.Text.Length;
                teRule.SelectionLength = 0;
            }
            catch (Exception) { }
        }
    }
}
