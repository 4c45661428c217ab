/*
 * Fills the form from the "Mail" and "Extra" tables of ReadXml.Settings, sends a test mail using
 * whatever is currently typed, and writes edited values back before saving. Set runs at
 * construction and on Refresh. Save assigns row 0 of both tables from the boxes and then passes
 * the same DataSet to WriteXml.WriteSettings. Load and save errors appear in a message box.
 * Test-mail errors go to SetError.NewError instead.
 */
using DevExpress.Xpf.Core;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for EmailSettings.xaml
    /// </summary>
    public partial class EmailSettings : UserControl
    {
        private RestRequests request;

        /// <summary>
        /// Plain pair of ID and Description strings, exposed through the List property.
        /// </summary>
        public class Dots
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }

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

        public EmailSettings()
        {
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                // Only row 0 of each table is read. A missing table yields null and an empty table
                // makes Rows[0] throw. Both errors end in the catch below.
                DataSet dsEmails = ReadXml.Settings;
                DataTable dtEmailSettings = dsEmails.Tables["Mail"];
                DataTable dtEmailExtra = dsEmails.Tables["Extra"];
                DataTable dtFormTypes = dsEmails.Tables["FormTypes"];
                DataTable dtAsosOrder = dsEmails.Tables["AsosEmail"];

                tbxEmail.Text = dtEmailSettings.Rows[0]["From"].ToString();
                tbxUsername.Text = dtEmailSettings.Rows[0]["Username"].ToString().Trim();
                tbxPassword.Text = dtEmailSettings.Rows[0]["Password"].ToString().Trim();
                tbxSmtp.Text = dtEmailSettings.Rows[0]["SmtpClient"].ToString().Trim();
                tbxSmtpPort.Text = dtEmailSettings.Rows[0]["SmtpPort"].ToString().Trim();
                // The direct cast needs the SSL cell to hold a boolean. DBNull or text throws
                // InvalidCastException.
                cbxSsl.IsChecked = (bool)dtEmailSettings.Rows[0]["SSL"];

                tbxEmail1.Text = dtEmailExtra.Rows[0]["EMail1"].ToString().Trim();
                tbxEmail2.Text = dtEmailExtra.Rows[0]["EMail2"].ToString().Trim();
                tbxEmail3.Text = dtEmailExtra.Rows[0]["EMail3"].ToString().Trim();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void TestButton_Click(object sender, RoutedEventArgs e)
        {
            using (WaitCursor wait = new WaitCursor())
            {
                try
                {
                    // int.Parse throws on a non-numeric port such as "abc" or one above int range.
                    // The cast of IsChecked throws if the box is in its null state.
                    SendMail.TestEmail(tbxSmtp.Text, tbxEmail.Text, int.Parse(tbxSmtpPort.Text), tbxUsername.Text, tbxPassword.Text, (bool)cbxSsl.IsChecked);
                }
                catch (Exception cwe)
                {
                    Console.WriteLine(cwe);
                    // The failure is recorded under "Email" rather than shown directly in this
                    // handler.
                    SetError.NewError("Email", cwe?.ToString() ?? "", cwe.Message);
                }
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Refills every box from ReadXml.Settings, overwriting anything typed but not saved.
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (WaitCursor wait = new WaitCursor())
            {
                try
                {
                    DataSet dsSettings = ReadXml.Settings;
                    DataTable dtEmailSettings = dsSettings.Tables["Mail"];
                    DataTable dtEmailExtra = dsSettings.Tables["Extra"];
                    DataTable dtFormTypes = dsSettings.Tables["FormTypes"];
                    DataTable dtAsosOrder = dsSettings.Tables["AsosEmail"];

                    dtEmailExtra.Rows[0]["EMail1"] = tbxEmail1.Text.Trim();
                    dtEmailExtra.Rows[0]["EMail2"] = tbxEmail2.Text.Trim();
                    dtEmailExtra.Rows[0]["EMail3"] = tbxEmail3.Text.Trim();
                    dtEmailSettings.Rows[0]["From"] = tbxEmail.Text.Trim();
                    dtEmailSettings.Rows[0]["Username"] = tbxUsername.Text.Trim();
                    dtEmailSettings.Rows[0]["Password"] = tbxPassword.Text.Trim();
                    dtEmailSettings.Rows[0]["SmtpClient"] = tbxSmtp.Text.Trim();
                    // The port is stored as a number: " 587 " becomes 587. If parsing fails here,
                    // the rows already hold the assignments above, but WriteSettings is skipped,
                    // so nothing is written.
                    dtEmailSettings.Rows[0]["SmtpPort"] = int.Parse(tbxSmtpPort.Text.Trim());
                    dtEmailSettings.Rows[0]["SSL"] = (bool)cbxSsl.IsChecked;

                    // Persisting comes last, so only a fully assigned set is written.
                    WriteXml.WriteSettings(dsSettings);

                    DXMessageBox.Show("Οι Ρυθμίσεις Αποθηκεύτηκαν", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
