using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AlnoRexWMS.Models
{
    /// <summary>
    /// The list is used only inside Dispatcher.Invoke and Closed handlers, both on the UI thread,
    /// so it needs no lock.
    /// </summary>
    public static class ToastNotificationManager
    {
        // Κρατάει όλα τα ενεργά toasts, ώστε να τα τοποθετούμε, ως "στοίβα", ό ένα από κάτω από το άλλο
        private static readonly List<Windows.ToastNotificationWindow> _openToasts
            = new List<Windows.ToastNotificationWindow>();

        private const int Margin = 10; // απόσταση από τις άκρες της οθόνης
        private const int Gap = 8; // κενό μεταξύ των toasts

        public static void Show(string title, string message, int durationMs = 3500, int Width = 400, int Height = 80)
        {
            // Invoke blocks the caller until the toast is shown, so Show can be called from any
            // thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var toast = new Windows.ToastNotificationWindow(title, message, durationMs, Width, Height);

                // Δεν χρειάζεται Owner — τα toasts είναι ανεξάρτητα παράθυρα
                toast.Owner = null;
                toast.WindowStartupLocation = WindowStartupLocation.Manual;

                // Τοποθετούμε πριν το εμφανίσουμε ώστε να μη "ξεσκάει" στο wrong position
                PositionToast(toast);

                // Όταν κλείσει, αφαιρείται από τη λίστα και ξανατοποθετούνται τα υπόλοιπα
                toast.Closed += (s, e) =>
                {
                    _openToasts.Remove(toast);
                    RearrangeToasts();
                };

                _openToasts.Add(toast);
                toast.Show();
            });
        }

        /// <summary>
        /// Τοποθετεί το νέο toast κάτω-δεξιά, πάνω από τα ήδη ανοιχτά.
        /// </summary>
        private static void PositionToast(Windows.ToastNotificationWindow toast)
        {
            var desktop = SystemParameters.WorkArea;

            // Πον θα ξεκινήσει η στοίβα (κάτω-δεξιά)
            double bottomLimit = desktop.Bottom - Margin;

            // Υπολογίζουμε το ύψος που καταλαμβάνουν ήδη ανοιχτά toasts
            double offset = 0;
            // The order does not affect the sum. With two open 80-high toasts the offset is 176,
            // so Top = bottom - 10 - 80 - 176.
            foreach (var existing in _openToasts.AsEnumerable().Reverse())
            {
                offset += existing.Height + Gap;
            }

            toast.Left = desktop.Right - toast.Width - Margin;
            toast.Top = bottomLimit - toast.Height - offset;
        }

        /// <summary>
        /// Ξανατοποθετεί όλα τα ανοιχτά toasts μετά το κλείσιμο ενός.
        /// </summary>
        private static void RearrangeToasts()
        {
            var desktop = SystemParameters.WorkArea;
            double bottomLimit = desktop.Bottom - Margin;

            // The running bottom edge moves up by each toast's height, then by Gap before the next
            // toast.
            foreach (var toast in _openToasts.AsEnumerable().Reverse())
            {
                toast.Left = desktop.Right - toast.Width - Margin;
                bottomLimit -= toast.Height;
                toast.Top = bottomLimit;
                bottomLimit -= Gap;
            }
        }
        /// <summary>
        /// Αναχωρεί (dismiss) όλα τα ανοιχτά toasts.
        /// </summary>
        public static void DismissAll()
        {
            // Iterates a copy, because the Closed handler removes toasts from _openToasts while
            // the loop runs.
            foreach (var toast in _openToasts.ToArray())
            {
                toast.Dismiss();
            }
        }
    }
}
