/*
 * A dialog for editing the method text of a DataRow. The text is typed or built by clicking
 * variable IDs in a list and operator buttons, and each click appends one token. Save writes the
 * text to the row's METHOD column, then refreshes the grid of whichever caller opened the window
 * (gcMethods or gcCustomVar) and closes. The two constructors differ only in which caller they
 * keep, and both run Set after InitializeComponent to fill the editor and the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Views;
using Newtonsoft.Json;
using RestSharp;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for EditReplMethodWindow.xaml
    /// </summary>
    public partial class EditReplMethodWindow : ThemedWindow
    {
        /// <summary>
        /// Starting text for the editor; Set turns null into an empty string, so teRule never
        /// receives null.
        /// </summary>
        private string Method;
        public List<Model> variables { get; set; }
        private RestRequests request;
        private ReplacementMethods replacementMethods;
        private ReplacementSettings replacementSettings;
        private System.Data.DataRow row;

        /// <summary>
        /// Keeps a ReplacementMethods owner and leaves replacementSettings null, so Save refreshes
        /// gcMethods. Set must follow InitializeComponent because teRule and listbox exist only
        /// after it.
        /// </summary>
        public EditReplMethodWindow(string Method, List<Model> variables, System.Data.DataRow row, ReplacementMethods replacementMethods)
        {
            this.Method = Method;
            this.variables = variables;
            this.row = row;
            this.replacementMethods = replacementMethods;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Keeps a ReplacementSettings owner and leaves replacementMethods null, so Save refreshes
        /// gcCustomVar.
        /// </summary>
        public EditReplMethodWindow(string Method, List<Model> variables, System.Data.DataRow row, ReplacementSettings replacementSettings)
        {
            this.Method = Method;
            this.variables = variables;
            this.row = row;
            this.replacementSettings = replacementSettings;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }
        public void Set()
        {
            try
            {
                if (string.IsNullOrEmpty(Method)) Method = "";
                teRule.Text = Method;
                listbox.ItemsSource = variables;
            }
            catch (Exception e) { DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no row, Save writes nothing and the window stays open.
                if (row != null)
                {
                    row["METHOD"] = teRule.Text;
                    // Refreshes the owner's grid so it shows the new METHOD value, because the
                    // grid is not refreshed by the row assignment alone.
                    if (replacementMethods != null)
                        replacementMethods.gcMethods.RefreshData();
                    else if (replacementSettings != null)
                        replacementSettings.gcCustomVar.RefreshData();
                    this.Close();
                }
            }
            catch (Exception ex) { DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
        private void listbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Model item = listbox.SelectedItem as Model;
                // Adds a space before the ID only when the text doesn't already end in one. For
                // example, "A" with ID "B" gives "A B ", and "" gives "B ". Errors such as a
                // double click with nothing selected (item is null) are swallowed silently.
                if (teRule.Text.Length == 0 || teRule.Text[teRule.Text.Length - 1] == ' ')
                    teRule.Text += item.ID + " ";
                else
                    teRule.Text += " " + item.ID + " ";

                // Puts the caret at the end so that typing continues after the inserted token.
                teRule.Focus();
                teRule.SelectionStart = teRule.Text.Length;
                teRule.SelectionLength = 0;
            }
            catch (Exception) { }
        }
        private void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SimpleButton simpleButton = sender as SimpleButton;
                // "#" gets a leading space when needed but no trailing one, so "A" becomes "A #".
                if (simpleButton.Content.ToString() == "#")
                {
                    if (teRule.Text.Length == 0 || teRule.Text[teRule.Text.Length - 1] == ' ')
                        teRule.Text += simpleButton.Content?.ToString();
                    else
                        teRule.Text += " " + simpleButton.Content?.ToString();
                }
                else
                {
                    // "⎵" always adds exactly one space, even after an existing one. Other buttons
                    // are spaced on both sides, so "A" plus "+" and "A " plus "+" both give "A +
                    // ".
                    if ((teRule.Text.Length == 0 || teRule.Text[teRule.Text.Length - 1] == ' ') && simpleButton.Content.ToString() != "⎵")
                        teRule.Text += simpleButton.Content?.ToString() + " ";
                    else
                        teRule.Text += (simpleButton.Content.ToString() == "⎵" ? " " : " " + simpleButton.Content?.ToString() + " ");
                }
                teRule.Focus();
                teRule.SelectionStart = teRule.Text.Length;
                teRule.SelectionLength = 0;
            }
            catch (Exception) { }
        }
    }
}
