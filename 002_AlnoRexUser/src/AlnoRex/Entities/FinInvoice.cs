/*
 * Holds one invoice as plain data: header values as public fields, a Total stored as a double, two
 * status flags, and its detail rows in an observable collection of nested line objects. No logic
 * runs here; other code fills and reads these values.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Windows;

namespace AlnoRex.Entities
{
    public class FinInvoice
    {
        public string ID;
        public string Device;
        public string Type;
        public string SerID;
        public string SerNumber;
        public string Payment;
        public string ActiveCompanyID;
        public string CustomerID;
        public string AddressID;
        public string Date;
        public string Time;
        public string SellerID;
        public string Notes;
        public double Total;
        public bool isSent;
        public bool isNew;

        /// <summary>
        /// Nothing here initializes this, so it is null on a new instance until assigned. An
        /// ObservableCollection raises change notifications when rows are added or removed.
        /// </summary>
        public ObservableCollection<FinInvoiceLine> Lines;

        public class FinInvoiceLine
        {
            /// <summary>
            /// Line members are properties, unlike the invoice's fields, so property-based data
            /// binding can read them.
            /// </summary>
            public string ID { get; set; }
            public string InvoiceID { get; set; }
            public string CompanyID { get; set; }
            public string AccountID { get; set; }
            public string BankID { get; set; }
            public string ExDate { get; set; }
            public string Number { get; set; }
            public string Value { get; set; }
            public string Type { get; set; }
        }

    }
}
