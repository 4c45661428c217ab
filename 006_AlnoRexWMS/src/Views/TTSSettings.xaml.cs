/*
 * Edits the TTS table in a grid and writes it back as a whole. Set fetches every column of TTS
 * through FillMobileCombobox, turns each row into a TTS object and binds the collection to gcTTS;
 * the refresh button repeats this. The save button copies the current collection, grid edits
 * included, into a new single-table DataSet, sends it through SaveTTSSettings and reloads from the
 * server only when the call returns 1.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for TTSSettings.xaml
    /// </summary>
    public partial class TTSSettings : UserControl
    {
        RestRequests request;
        DataSet dsTTS;
        /// <summary>
        /// CREDIT and DEBIT are filled with bool.Parse, so the fetched text must be a form it
        /// accepts, such as True or False; anything else, an empty value included, throws and ends
        /// Set in its catch.
        /// </summary>
        public class TTS
        {
            public string ID { get; set; }
            public string CODE { get; set; }
            public string NOTES { get; set; }
            public bool CREDIT { get; set; }
            public bool DEBIT { get; set; }
        }
        ObservableCollection<TTS> ttsList;
        public TTSSettings()
        {
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                // A new RestRequests is made on each load, and SaveButton_Click uses whichever
                // instance the last Set created.
                request = new RestRequests();
                dsTTS = new DataSet();
                var newList = new ObservableCollection<TTS>();
                using (new WaitCursor())
                {
                    dsTTS = await request.FillMobileCombobox("*", "TTS");
                    foreach (DataRow row in dsTTS.Tables[0].Rows)
                    {
                        newList.Add(new TTS()
                        {
                            ID = row["ID"].ToString(),
                            CODE = row["CODE"].ToString(),
                            NOTES = row["NOTES"].ToString(),
                            CREDIT = bool.Parse(row["CREDIT"].ToString()),
                            DEBIT = bool.Parse(row["DEBIT"].ToString()),
                        });
                    }
                    // Built in a local and bound only after every row converts, so a row that
                    // fails leaves the earlier collection on screen.
                    ttsList = newList;
                    gcTTS.ItemsSource = ttsList;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeDotSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("CODE");
                dt.Columns.Add("NOTES");
                dt.Columns.Add("CREDIT");
                dt.Columns.Add("DEBIT");
                // ttsList is the collection the grid edits, so changed and added rows both end up
                // in the table sent.
                foreach (TTS item in ttsList)
                {
                    var dtr = dt.NewRow();
                    // Empty text is written as null rather than as an empty string; the same
                    // applies to CODE and NOTES.
                    dtr["ID"] = string.IsNullOrEmpty(item.ID) ? null : item.ID;
                    dtr["CODE"] = string.IsNullOrEmpty(item.CODE) ? null : item.CODE;
                    dtr["NOTES"] = string.IsNullOrEmpty(item.NOTES) ? null : item.NOTES;
                    // bool.ToString never returns an empty string, so the value written is the
                    // item's CREDIT flag; the same holds for DEBIT.
                    dtr["CREDIT"] = string.IsNullOrEmpty(item.CREDIT.ToString()) ? false : item.CREDIT;
                    dtr["DEBIT"] = string.IsNullOrEmpty(item.DEBIT.ToString()) ? false : item.DEBIT;
                    dt.Rows.Add(dtr);
                }
                ds.Tables.Add(dt);

                var result = await request.SaveTTSSettings(ds);
                // Only exactly 1 counts as saved; any other number shows the failure box and
                // leaves the unsaved edits in the grid.
                if (result == 1)
                {
                    DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    Set();
                }
                else
                    DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (Exception ex)
            {
                // Save failures go to the console and a message box, not to SetError as load
                // failures do.
                Console.WriteLine(ex);
                DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
