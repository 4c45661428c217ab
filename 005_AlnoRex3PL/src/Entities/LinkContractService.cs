/*
 * Links a contract to a service with its charge method and unit price, for binding.
 * ServiceDescription is not stored: it is looked up in the static ServicesView, which every
 * instance shares, so that view has to be assigned before any description shows. ServiceID,
 * ChargeMethodID and UnitPrice raise PropertyChanged only on a real change; the other properties
 * raise nothing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Contexts;

namespace AlnoRex3PL.Entities
{
    public class LinkContractService: INotifyPropertyChanged
    {
        public static DataView ServicesView { get; set; }

        public long ID { get; set; }
        public long ContractID { get; set; } = 0;
        private long serviceID = 0;

        public long ServiceID { 
            get { return serviceID; }
            set {
                if (serviceID != value)
                {
                    serviceID = value;
                    OnPropertyChanged("ServiceID");
                    // The description depends on ServiceID, so its name is raised too, making
                    // bound views re-read it.
                    OnPropertyChanged("ServiceDescription");
                }
            }
        }

        public string ServiceDescription
        {
            get
            {
                if (ServicesView == null) return string.Empty;

                // Scans the rows in order and takes the first whose ID, converted to long, equals
                // ServiceID; with no match, or a null Description, the result is empty text.
                var row = ServicesView
                    .Cast<DataRowView>()
                    .FirstOrDefault(r => Convert.ToInt64(r["ID"]) == ServiceID);

                return row?["Description"]?.ToString() ?? string.Empty;
            }
        }


        private long chargeMethodID;

        public long ChargeMethodID {
            get { return chargeMethodID; }
            set
            {
                if (chargeMethodID != value)
                {
                    chargeMethodID = value;
                    OnPropertyChanged("ChargeMethodID");
                }
            }
        }

        private decimal unitPrice = 0;

        public decimal UnitPrice {
            get { return unitPrice; }
            set {
                if (unitPrice != value) {
                    unitPrice= value;
                    OnPropertyChanged("UnitPrice");
                }
            } 
        }

        public string Base { get; set; }
        public Rounding Round { get; set; }
        public ScaleType ScaleType { get; set; }
        public int State { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }
}
