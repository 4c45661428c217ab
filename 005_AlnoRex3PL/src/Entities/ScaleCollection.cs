/*
 * Holds one price step of a scale: FromQty and UnitPrice raise PropertyChanged only when their
 * value changes, while ID, LSCID and State are plain properties that raise nothing.
 */
using System.ComponentModel;

namespace AlnoRex3PL.Entities
{
    public class ScaleCollection : INotifyPropertyChanged
    {
        public long ID { get; set; }
        public long LSCID { get; set; } 

        private decimal fromQty;
        private decimal unitPrice;

        public decimal FromQty {
            get { return fromQty; }
            set {
                if (fromQty != value)
                {
                    fromQty = value;
                    OnPropertyChanged("FromQty");

                }
            }
        }

        public decimal UnitPrice {
            get { return unitPrice; }
            set {
                if (unitPrice != value) {
                    unitPrice = value;
                    OnPropertyChanged("UnitPrice");

                }
            } 
        }
        /// <summary>
        /// Not announced on change, so a binding to State does not refresh when it is set.
        /// </summary>
        public int State { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
