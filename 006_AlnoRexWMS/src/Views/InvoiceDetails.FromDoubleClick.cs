/*
 * Handles a double-click on a row of the gcWDocFrom grid by opening that document's ID in an
 * InvoiceDetails tab of the parent window. An existing tab with the same title is reused, so each
 * ID gets at most one tab from here.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for InvoiceDetails.xaml
    /// </summary>
    public partial class InvoiceDetails : UserControl, INotifyPropertyChanged
    {
        private void grvRows_MouseDoubleClick2(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                // With no selected row, drv is null and the next line throws, which lands in the
                // catch below.
                DataRowView drv = gcWDocFrom.SelectedItem as DataRowView;
                string docId = Convert.ToString(drv.Row["ID"].ToString());


                // For ID 15 the title is "Παραστατικό:15", which the loop below matches against.
                TabModel _tabModelDetails = new TabModel("Παραστατικό:" + docId, DevExpress.Utils.DefaultBoolean.True, 
                        invoicesWindow == null ? new InvoiceDetails("DOD_FROM_DOC", docId, parentWindow, "1") : 
                        new InvoiceDetails("DOD_FROM_DOC", docId, parentWindow, "1", invoicesWindow), "1");

                bool alreadyExists = false;
                // Tabs are matched by title alone, and the first match replaces the model built
                // above.
                foreach (var item in this.parentWindow.Tabs)
                {
                    if (item.Title == "Παραστατικό:" + docId)
                    {
                        _tabModelDetails = item;
                        alreadyExists = true;
                        break;
                    }
                }
                if (alreadyExists)
                {
                    parentWindow.tbcMain.SelectedItem = _tabModelDetails;
                }
                else
                {
                    // A new tab is added before it is selected.
                    parentWindow.Tabs.Add(_tabModelDetails);
                    parentWindow.tbcMain.SelectedItem = _tabModelDetails;
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged before the user sees only its message.
                SetError.NewError("OpenDetailsBrowser", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
