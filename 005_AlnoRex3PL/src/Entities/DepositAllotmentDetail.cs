/*
 * Holds one detail row of a deposit allotment for binding; unlike the other entities here, its
 * setters raise PropertyChanged only when the value actually changes.
 */
using System;
using System.ComponentModel;

namespace AlnoRex3PL.Entities
{
    public class DepositAllotmentDetail : INotifyPropertyChanged
    {
        public long ID { get; set; } 
        public long DaID { get; set; } 
        public long STOID { get; set; } 
        private decimal insuranceCost;
        private Boolean active;
        private int state;

        /// <summary>
        /// Default to empty text, so they read as empty rather than null until a caller assigns
        /// them.
        /// </summary>
        public string StoCode { get; set; } = "";
        public string StoDescription { get; set; } = "";

        public decimal InsuranceCost
        {
            get { return insuranceCost; }
            set
            {
                if (insuranceCost != value)
                {
                    insuranceCost = value;

                    // A changed cost moves any non-zero State to 1 and leaves 0 as it is. For
                    // State 2 and a cost going from 10 to 12, listeners get "State" and then
                    // "InsuranceCost". Setting the same cost again changes nothing.
                    if (State != 0) State = 1;
                    OnPropertyChanged("InsuranceCost");
                }
            }
        }

        public Boolean Active
        {
            get { return active; }
            set
            {
                if (active != value)
                {
                    active = value;
                    OnPropertyChanged("Active");
                }
            }
        }

        public int State
        {
            get { return state; }
            set
            {
                if (state != value)
                {
                    state = value;
                    OnPropertyChanged("State");
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }
}
