/*
 * Item-movement document record made of auto-properties, holding identifiers, dates and notes as
 * strings and an int Source. Its lines are an ObservableCollection of Item that stays null until
 * set.
 */
using System;
using System.Collections.ObjectModel;

namespace AlnoRexUser.Entities
{
    public class ItemInvoice
    {
        public string ID { get; set; }
        public string FirstInvoiceID { get; set; }

        public string Device { get; set; }
        public string Type { get; set; }
        public string Date { get; set; }
        public string CounterID { get; set; }
        public string WarehouseID { get; set; }
        public string DeliveryWarehouseID { get; set; }
        public string TransportPurposeID { get; set; }
        public string Description { get; set; }
        public string CountNum { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Nullable, so the status can be true, false or unset.
        /// </summary>
        public bool? Status { get; set; }
        public ObservableCollection<Item> Lines { get; set; }
        public string MobDevice { get; set; }
        public string BOCODE { get; set; }

        public int Source { get; set; }
        public bool bool0 { get; set; }

    }
}
