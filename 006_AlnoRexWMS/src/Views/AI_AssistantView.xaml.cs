/*
 * Runs a chat panel where the user asks questions about the WMS documentation PDF and shows the
 * replies as colored bubbles. On construction, Set asks the shared `_gemini` service for the PDF's
 * file ID and posts a status line and a welcome text. Each question goes from the textbox through
 * BtnSend_Click to AskPdfGemini. The reply is typed out character by character while the input
 * stays disabled. AddMessage and AddMessageAsync build the same bubble layout, so a color or style
 * change has to be made in both.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Windows.Media;
using AlnoRexWMS.Functions;
using System;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    public partial class AI_AssistantView : UserControl
    {
        RestRequests request;
        System.Data.DataSet dsAreas;
        private TextBlock _currentAiBlock;

        
        /// <summary>
        /// One instance serves both the startup call in Set and every question sent from
        /// BtnSend_Click.
        /// </summary>
        private readonly GeminiService _gemini = new GeminiService();
        private MainWindow parentWindow;

        public AI_AssistantView(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            DataContext = this;
            InitializeComponent();            
            // Set is async void and is not awaited, so the constructor returns while the PDF
            // request is still pending.
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor()) {
                    // If this call throws, the empty catch below skips both the status and the
                    // welcome messages.
                    await _gemini.GetFileID("WMS Documentation.pdf");
                    AddMessage("System", "PDF loaded successfully.");


                    AddMessage("AI", "Γεια σου! 👋\r\nΕίμαι το NorthBot, ο βοηθός υποστήριξης της Talleno.\r\n\r\nΈχω ήδη πρόσβαση στο documentation του προγράμματος και μπορώ να σε βοηθήσω να βρεις γρήγορα πληροφορίες, οδηγίες και απαντήσεις σχετικά με τη λειτουργία του WMS.\r\n\r\nΜπορείς να με ρωτήσεις για:\r\n•λειτουργίες του προγράμματος,\r\n•οδηγίες χρήσης,\r\n•ρυθμίσεις και παραμετροποίηση,\r\n•διαδικασίες και βήματα,\r\n•ή οτιδήποτε περιλαμβάνεται στο documentation.\r\n\r\nΑπλώς γράψε την ερώτησή σου και θα προσπαθήσω να σε βοηθήσω άμεσα! 🚀");                    
                }
            }
            catch (Exception)
            {
                
            }

        }

      

        private async void BtnSend_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string question = TxtQuestion.Text;
                // Blank or whitespace-only input returns before the textbox is cleared, so nothing
                // is lost or posted.
                if (string.IsNullOrWhiteSpace(question)) return;

                TxtQuestion.Clear();
                AddMessage("You", question);

                SetLoading(true);
                SetQDisable(true);

                try
                {
                    string answer = await _gemini.AskPdfGemini(question);
                    SetLoading(false);
                    // A reply starting with "ex:" is labelled "System Error", which falls through
                    // to the gray bubble instead of green.
                    await AddMessageAsync(answer.StartsWith("ex:") ? "System Error" : "AI", answer);
                }
                catch (Exception ex)
                {
                    SetLoading(false);
                    AddMessage("Error", ex.Message);
                }

                // This runs only after the typing animation finishes, or after the error bubble on
                // failure, so the user cannot send a second question mid-reply.
                SetQDisable(false);
            }
            catch (Exception ex)
            {
                AddMessage("Error", ex.Message);
            }
        }

        /// <summary>
        /// Shows the whole text at once. "You" is light blue, "AI" is light green, and any other
        /// sender (System, Error, System Error) is light gray.
        /// </summary>
        private void AddMessage(string sender, string text)
        {
            var border = new Border
            {
                Background = sender == "You" ? System.Windows.Media.Brushes.LightBlue :
                             sender == "AI" ? System.Windows.Media.Brushes.LightGreen :
                             System.Windows.Media.Brushes.LightGray,
                IsEnabled = true,
                CornerRadius = new System.Windows.CornerRadius(8),
                Padding = new System.Windows.Thickness(10),
                Margin = new System.Windows.Thickness(5)
            };

            // A read-only TextBox, unlike a TextBlock, lets the user select and copy the message
            // text.
            var tb = new TextBox
            {
                Text = $"{sender}: {text}",
                IsReadOnly = true,
                TextWrapping = System.Windows.TextWrapping.Wrap,                
                Background = Brushes.Transparent,
                BorderThickness = new Thickness(0),
                IsTabStop = false,
                Focusable = true,
                
            };

            border.Child = tb;
            ChatPanel.Children.Add(border);
            ScrollChat.ScrollToEnd();
        }

        /// <summary>
        /// Adds the bubble with only the "sender: " label, then fills in the text through
        /// TypeTextAsync. Awaiting it lasts as long as the animation.
        /// </summary>
        private async Task AddMessageAsync(string sender, string text)
        {
            var border = new Border
            {
                Background = sender == "You" ? System.Windows.Media.Brushes.LightBlue :
                             sender == "AI" ? System.Windows.Media.Brushes.LightGreen :
                             System.Windows.Media.Brushes.LightGray,
                CornerRadius = new System.Windows.CornerRadius(8),
                Padding = new System.Windows.Thickness(10),
                Margin = new System.Windows.Thickness(5)
            };

            var tb = new TextBox
            {
                Text = $"{sender}: ",
                IsReadOnly = true,
                TextWrapping = System.Windows.TextWrapping.Wrap,                
                Background = Brushes.Transparent,
                BorderThickness = new Thickness(0),
                IsTabStop = false,
                Focusable = true
            };

            border.Child = tb;
            ChatPanel.Children.Add(border);
            ScrollChat.ScrollToEnd();

            // Gradual typing effect
            await TypeTextAsync(tb, text);

        }
                      
        /// <summary>
        /// Appends one character every 20 ms and scrolls after each, so a 500-character answer
        /// takes at least 10 seconds to appear.
        /// </summary>
        private async Task TypeTextAsync(TextBox tb, string text)
        {
            foreach (char c in text)
            {
                tb.Text += c;
                ScrollChat.ScrollToEnd();

                await Task.Delay(20); //typing speed
            }
        }

        private void SetLoading(bool isLoading)
        {

            LoadingOverlay.Visibility = isLoading
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        private void SetQDisable(bool isLoading)
        {            
            // Button and textbox are toggled together, so true disables both and false re-enables
            // both.
            BtnSend.IsEnabled = !isLoading;
            TxtQuestion.IsEnabled = !isLoading;
        }

        private void TxtQuestion_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The handler reads neither sender nor event args, so passing null is enough to
                // trigger the same send path as the button.
                BtnSend_Click(null, null);
            }
        }
    }
}
