/*
 * Loads the mail settings from the shared ReadXml.Settings DataSet into the text boxes, fetches
 * DOT records over REST to fill the cbDots combobox, and shows the codes of stored Kind "1" form
 * types as comma-separated combobox text. Save copies the fields back into the same tables,
 * rebuilds FormTypes by looking up each typed code among the active DOT records, and writes the
 * DataSet with WriteXml.WriteSettings. Test passes the current field values to SendMail.TestEmail.
 * The request field is created in Set and reused by Save, so Save depends on Set having run at
 * least that far.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using AlnoRexWMS.Models;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Printing;
using System.Data;
using AlnoRexWMS.Settings;
using AlnoRexUser.Functions;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for EmailSettings.xaml
    /// </summary>
    public partial class EmailSettings : UserControl
    {
        /// <summary>
        /// Created in Set just before the REST call and reused by SaveButton_Click for its code
        /// lookups.
        /// </summary>
        private RestRequests request;
        private MainWindow parentWindow;
        /// <summary>
        /// Holds only the active DOT rows. Set replaces the whole collection on each run and then
        /// rebinds it as the combobox ItemsSource.
        /// </summary>
        private ObservableCollection<Dots> _List;
        public ObservableCollection<Dots> List
        {
            get
            {
                return _List;
            }
            set
            {
                _List = value;
            }
        }
        public EmailSettings(MainWindow parentWindow)
        {
            // InitializeComponent has to run before Set, because Set writes straight into the
            // named controls.
            this.parentWindow = parentWindow;
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Because this is async void, the constructor returns at the first await. The XML-backed
        /// fields are filled synchronously before that await, and the combobox is filled later. Any
        /// exception, such as a missing table or row, is caught and shown in an error box.
        /// </summary>
        public async void Set()
        {
            try
            {
                DataSet dsEmails = new DataSet();
                DataTable dtEmailSettings = new DataTable();
                DataTable dtEmailExtra = new DataTable();
                DataTable dtFormTypes = new DataTable();
                DataTable dtAsosOrder = new DataTable();
                dsEmails = ReadXml.Settings;
                dtEmailSettings = dsEmails.Tables["Mail"];
                dtEmailExtra = dsEmails.Tables["Extra"];
                dtFormTypes = dsEmails.Tables["FormTypes"];
                dtAsosOrder = dsEmails.Tables["AsosEmail"];
                tbxEmail.Text = dtEmailSettings.Rows[0]["From"].ToString();
                tbxUsername.Text = dtEmailSettings.Rows[0]["Username"].ToString().Trim();
                tbxPassword.Text = dtEmailSettings.Rows[0]["Password"].ToString().Trim();
                tbxSmtp.Text = dtEmailSettings.Rows[0]["SmtpClient"].ToString().Trim();
                tbxSmtpPort.Text = dtEmailSettings.Rows[0]["SmtpPort"].ToString().Trim();
                // A DBNull here fails the Boolean cast, so the catch runs and the Extra e-mail
                // boxes below stay unfilled.
                cbxSsl.IsChecked = (Boolean)dtEmailSettings.Rows[0]["SSL"];
                tbxEmail1.Text = dtEmailExtra.Rows[0]["EMail1"].ToString().Trim();
                tbxEmail2.Text = dtEmailExtra.Rows[0]["EMail2"].ToString().Trim();
                tbxEmail3.Text = dtEmailExtra.Rows[0]["EMail3"].ToString().Trim();
                this.request = new RestRequests();
                // The first table of the result is expected to have BOID, Code and Active columns.
                var ds = await this.request.FillMobileCombobox("BOID,Code,Active", "DOT");
                List = new ObservableCollection<Dots>();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Active is compared as text, which matches what a Boolean column's ToString
                    // gives.
                    if (row["Active"].ToString() == "True")
                    {
                        List.Add(new Dots() { ID = row["BOID"].ToString(), Description = row["Code"].ToString() });
                    }
                }
                this.cbDots.ItemsSource = List;
                this.cbDots.DisplayMember = "Description";
                this.cbDots.ValueMember = "ID";
                // The text is cleared first so that a refresh does not append the codes to those
                // from the previous run.
                this.cbDots.Text = "";
                foreach (DataRow row in dtFormTypes.Rows)
                {
                    switch (row["Kind"].ToString())
                    {
                        case "1":
                            // A comma is added only when text is already present. For example,
                            // Kind "1" rows with codes A and B give "A,B". Rows of any other Kind
                            // are ignored.
                            cbDots.Text = cbDots.Text + (string.IsNullOrWhiteSpace(cbDots.Text) ? null : ",") + row["Code"];
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// A non-numeric port makes Int32.Parse throw, and a null SSL checkbox state makes .Value
        /// throw. Both errors end in the catch below. The wait cursor is released when the using
        /// block ends.
        /// </summary>
        private void TestButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    bool testOk = SendMail.TestEmail(tbxSmtp.Text, tbxEmail.Text, Int32.Parse(tbxSmtpPort.Text), tbxUsername.Text, tbxPassword.Text, cbxSsl.IsChecked.Value);
                    if (testOk)
                        DevExpress.Xpf.Core.DXMessageBox.Show("Επιτυχία", "Test", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show("Αποτυχία", "Test", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Re-reads from ReadXml.Settings, which overwrites any unsaved edits in the boxes.
            Set();
        }

        /// <summary>
        /// Writes into the tables returned by ReadXml.Settings and then persists that DataSet. Any
        /// exception skips WriteSettings, but assignments already made to the tables before the
        /// exception stay in place.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    DataSet dsSettings = new DataSet();
                    dsSettings = ReadXml.Settings;
                    DataTable dtEmailSettings = new DataTable();
                    DataTable dtEmailExtra = new DataTable();
                    DataTable dtFormTypes = new DataTable();
                    DataTable dtAsosOrder = new DataTable();
                    dtEmailSettings = dsSettings.Tables["Mail"];
                    dtEmailExtra = dsSettings.Tables["Extra"];
                    dtFormTypes = dsSettings.Tables["FormTypes"];
                    dtAsosOrder = dsSettings.Tables["AsosEmail"];
                    dtEmailExtra.Rows[0]["EMail1"] =  tbxEmail1.Text.Trim();
                    dtEmailExtra.Rows[0]["EMail2"] =  tbxEmail2.Text.Trim();
                    dtEmailExtra.Rows[0]["EMail3"] =  tbxEmail3.Text.Trim();

                    dtEmailSettings.Rows[0]["From"] =  tbxEmail.Text.Trim();
                    dtEmailSettings.Rows[0]["Username"] = tbxUsername.Text.Trim();
                    dtEmailSettings.Rows[0]["Password"] =  tbxPassword.Text.Trim();
                    dtEmailSettings.Rows[0]["SmtpClient"] =  tbxSmtp.Text.Trim();
                    // The port is stored as an int. Non-numeric text throws here, after the Extra
                    // fields and From through SmtpClient have already been assigned.
                    dtEmailSettings.Rows[0]["SmtpPort"] =  Int32.Parse(tbxSmtpPort.Text.Trim());
                    dtEmailSettings.Rows[0]["SSL"] = cbxSsl.IsChecked.Value;

                    // Empty text splits into one empty element, which sends control to the
                    // placeholder branch. Parts are not trimmed, so "A, B" looks up " B". Blank
                    // parts such as the middle one in "A,,B" are skipped.
                    string[] types =  cbDots.Text.Split(',');
                    // Cleared so that FormTypes holds only the codes from this save.
                    dtFormTypes.Rows.Clear();
                    if (!string.IsNullOrEmpty(types[0])){
                        foreach (var type in types)
                        {
                            if (!string.IsNullOrWhiteSpace(type))
                            {
                                string ID = string.Empty;
                                DataTable dt = new DataTable();
                                // A fresh REST call is made for each code, and the code is matched
                                // exactly against Code among the active rows only.
                                var ds = await this.request.FillMobileCombobox("BOID,Code,Active", "DOT");
                                bool found = false;
                                string boid = string.Empty;
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    if (row["Active"].ToString() == "True" && row["Code"].ToString() == type)
                                    {
                                        boid = row["BOID"].ToString();
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                {
                                    DataRow row = dtFormTypes.NewRow();
                                    row["BOID"] = boid;
                                    row["Code"] = type;
                                    row["Kind"] = "1";

                                    dtFormTypes.Rows.Add(row);
                                }
                                else
                                {
                                    // An unknown code only produces a message. The loop continues,
                                    // and the settings are still saved without that code.
                                    DevExpress.Xpf.Core.DXMessageBox.Show("Δεν βρέθηκε τύπος παραστατικού με κωδικό "+type+".", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                         }
                    }
                    else
                    {
                        // With no codes, a single row of empty values is written instead of
                        // leaving FormTypes with no rows.
                        DataRow row = dtFormTypes.NewRow();
                        row["BOID"] = "";
                        row["Code"] = "";
                        row["Kind"] = "";

                        dtFormTypes.Rows.Add(row);
                    }

                    WriteXml.WriteSettings(dsSettings);
                    DevExpress.Xpf.Core.DXMessageBox.Show("Οι Ρυθμίσεις Αποθηκεύτικαν", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Opens the dropdown on any left press on the editor, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var comboBox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBox != null) comboBox.IsPopupOpen = true;
        }

        /// <summary>
        /// ID carries BOID and Description carries Code. These property names must match the
        /// DisplayMember and ValueMember strings set in Set, or the binding stops showing values.
        /// </summary>
        public class Dots
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }
    }
}
