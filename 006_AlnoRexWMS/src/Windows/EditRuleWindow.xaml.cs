/*
 * A dialog that edits a rule string for a WDotDetails screen, with the same token-appending editor
 * as the method dialog. One constructor takes a WMS2BOModel and a column name, and Save writes the
 * text to its WMSRULE or QuantityToSave property and refreshes gcWMS2BO. The other constructor
 * takes a WDotRuleModel, and Save always writes WMSRULE and refreshes gcWDotRules. Each
 * constructor sets only one of the two models, which is how Save picks its branch before closing
 * the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Views;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using RestSharp;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for EditRuleWindow.xaml
    /// </summary>
    public partial class EditRuleWindow : ThemedWindow
    {
        /// <summary>
        /// Rule is the starting text. Column chooses which property of wms2BOModel Save fills, and
        /// only "WMSRULE" and "QuantityToSave" are handled.
        /// </summary>
        private string Rule, Column;
        public ObservableCollection<Model> variables { get; set; }
        private RestRequests request;
        private WDotDetails wDotDetails;
        private WDotDetails.WMS2BOModel wms2BOModel;
        private WDotDetails.WDotRuleModel wDotRuleModel;

        /// <summary>
        /// Used for WMS2BO rows, where Column decides which of the model's two text properties is
        /// edited.
        /// </summary>
        public EditRuleWindow(string Rule, ObservableCollection<Model> variables, WDotDetails.WMS2BOModel wms2BOModel, WDotDetails wDotDetails, string Column)
        {
            this.Rule = Rule;
            this.Column = Column;
            this.variables = variables;
            this.wms2BOModel = wms2BOModel;
            this.wDotDetails = wDotDetails;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Used for rule rows. wms2BOModel stays null here, so Save takes the wDotRuleModel branch
        /// and never reads Column.
        /// </summary>
        public EditRuleWindow(string Rule, ObservableCollection<Model> variables, WDotDetails.WDotRuleModel wDotRuleModel, WDotDetails wDotDetails)
        {
            this.Rule = Rule;
            this.Column = Column;
            this.variables = variables;
            this.wDotRuleModel = wDotRuleModel;
            this.wDotDetails = wDotDetails;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }
        public void Set()
        {
            try
            {
                if (string.IsNullOrEmpty(Rule)) Rule = "";
                teRule.Text = Rule;
                listbox.ItemsSource = variables;
            }
            catch (Exception e) { DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // wms2BOModel is checked first. If neither model is set, nothing is written and
                // the window stays open.
                if (wms2BOModel != null)
                {
                    // For any other Column value, nothing is written, but the grid is still
                    // refreshed and the window closes.
                    if (Column == "WMSRULE")
                    {
                        wms2BOModel.WMSRULE = teRule.Text;
                    }
                    else if (Column == "QuantityToSave")
                    {
                        wms2BOModel.QuantityToSave = teRule.Text;
                    }
                    wDotDetails.gcWMS2BO.RefreshData();
                    this.Close();
                }
                else if (wDotRuleModel != null)
                {

                    wDotRuleModel.WMSRULE = teRule.Text;

                    // Refreshes the rules grid, because the grid does not show the new value from
                    // the model assignment alone.
                    wDotDetails.gcWDotRules.RefreshData();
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
                // A separating space is added only when the text doesn't end in one. For example,
                // "X >" with ID "Q" gives "X > Q ". A null item from an empty selection throws,
                // and the empty catch swallows it.
                if (teRule.Text.Length == 0 || teRule.Text[teRule.Text.Length - 1] == ' ')
                    teRule.Text += item.ID + " ";
                else
                    teRule.Text += " " + item.ID + " ";

                // Puts the caret back at the end so the next key press or click continues the
                // rule.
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
                // "#" gets no trailing space, so text ending in "5" becomes "5 #".
                if (simpleButton.Content.ToString() == "#")
                {
                    if (teRule.Text.Length == 0 || teRule.Text[teRule.Text.Length - 1] == ' ')
                        teRule.Text += simpleButton.Content?.ToString();
                    else
                        teRule.Text += " " + simpleButton.Content?.ToString();
                }
                else
                {
                    // Both checks matter: a "⎵" press falls through to the else branch and adds a
                    // single space, while other symbols are wrapped in spaces. For example, ""
                    // plus "(" gives "( ".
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
