/*
 * Holds one contract's fields for data binding: each public setter stores the value and then
 * raises PropertyChanged with the property's name, even when the new value equals the old one, so
 * bound views re-read it on every assignment.
 */
using System;
using System.ComponentModel;
using System.Runtime.Remoting.Contexts;

namespace AlnoRex3PL.Entities
{
    public class Contract : INotifyPropertyChanged
    {
        private long id;
        private string code;
        private string description;
        private string notes;
        private Boolean active;
        private Boolean cdo;

        public long ID { 
            get { return id; }
            set {
                id = value;
                OnPropertyChanged("ID");
            } 
        }

        public string Code {
            get { return code; }
            set
            {
                code = value;
                OnPropertyChanged("Code");
            }
        }

        public string Description {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public string Notes {
            get { return notes; }
            set
            {
                notes = value;
                OnPropertyChanged("Notes");
            }
        }

        public Boolean Active {
            get { return active; }
            set
            {
                active = value;
                OnPropertyChanged("Active");
            }
        }

        public Boolean CDO
        {
            get { return cdo; }
            set
            {
                cdo = value;
                OnPropertyChanged("CDO");
            }
        }

        /// <summary>
        /// Built anew on each read; no change event carries this name, so a binding shows a new
        /// Code or Description here only when it re-reads. For Code "C1" and Description "Storage"
        /// it gives "C1 - Storage"; a null part becomes empty text.
        /// </summary>
        public string CodeDescription => Code + " - " + Description;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
