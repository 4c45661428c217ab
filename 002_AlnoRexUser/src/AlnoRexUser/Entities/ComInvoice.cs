/*
 * Plain public-field record for a commercial invoice header and its lines. Identifiers, dates and
 * times are kept as strings, the mail, print, sent and new flags as bools, the discounts as
 * decimal, and the lines as an ObservableCollection of Item.
 */
using System;
using System.Collections.ObjectModel;

namespace AlnoRexUser.Entities
{
    public class ComInvoice
    {
        public string ID;
        public string Device;
        public string WarID;
        public string Type;
        public string Payment;
        public string ShippingMethodID;
        public string TransportPurposeID;

        public string CustomerID;
        public string AddressID;

        public string SupplierID;
        public string SupAddressID;

        public string Date;
        public string Time;
        public string ExecutionDate;

        public string SerID;
        public string SerNumber;

        public string SellerID;
        public string Notes;
        public string Email1;
        public string Email2;
        public bool isMail;
        public bool isPrint;
        public bool isSent;
        public bool isNew;
        public decimal Discount;
        public decimal DiscountPercentage;
        public string MobDevice;
        public string BOCODE;

        /// <summary>
        /// Stays null until a caller assigns a collection; nothing here creates one.
        /// </summary>
        public ObservableCollection<Item> Lines;




    }
}
