/*
 * Downloads a PDF over FTP when the help screen is built, writes it to a file in the temp folder
 * and shows it in the viewer. Any failure is logged and shown to the user in a message box.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;


namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for HelpScreen.xaml
    /// </summary>
    public partial class HelpScreen : UserControl
    {
        public HelpScreen()
        {
            InitializeComponent();
            // Set is async void, so the constructor returns before the download finishes and the
            // viewer fills in later.
            Set();
        }

        public async void Set()
        {            
            try
            {                
                // The wait cursor lasts until this block ends, covering the download, the file
                // write and the viewer update.
                using (var cursor = new WaitCursor())
                {
                    string PDFPath = "WMS Documentation.pdf";
                    string ftpUrl = "ftp://ftp.docs.example/" + Uri.EscapeDataString(PDFPath);
                    string ftpUser = "documents@docs.example";
                    string ftpPass = "<FTP_PASSWORD>";                    

                    var ftpRequest = (FtpWebRequest)WebRequest.Create(ftpUrl);
                    ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                    ftpRequest.Credentials = new NetworkCredential(ftpUser, ftpPass);

                    byte[] fileBytes;

                    using (var ftpResponse = (FtpWebResponse)await ftpRequest.GetResponseAsync())
                    using (var responseStream = ftpResponse.GetResponseStream())
                    using (var ms = new MemoryStream())
                    {
                        await responseStream.CopyToAsync(ms);
                        // The whole file is held in memory before anything is written to disk.
                        fileBytes = ms.ToArray();
                    }

                    // The file name is fixed, so each load overwrites the same temp file.
                    string tempPdf = Path.Combine(Path.GetTempPath(), "temp.pdf");
                    File.WriteAllBytes(tempPdf, fileBytes);

                    pdfViewer.DocumentSource = tempPdf;
                }
            }
            catch (Exception ex)
            {
                // Errors are recorded first and then shown in a modal message box.
                SetError.NewError("InitializeHelpScreen", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
        }
    }
}
