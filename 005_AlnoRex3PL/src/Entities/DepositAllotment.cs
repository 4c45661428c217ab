/*
 * Holds one deposit allotment's fields for binding and converts them to a DepositAllotmentDTO.
 * Every property but ID stores its value and raises PropertyChanged with its own name on each set,
 * changed or not. ToDTO is static and reads only the public getters, turning the dates into text
 * and leaving the DTO's detail list empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlnoRex3PL.Entities
{
    public class DepositAllotment : INotifyPropertyChanged
    {
        /// <summary>
        /// ID has no backing field and raises no change event, so a binding to it does not refresh
        /// when it is assigned.
        /// </summary>
        public long ID { get; set; } 
        private string code;
        private string description;
        private Boolean active;
        private string notes;
        private long cusID;
        private long contractID;
        private DateTime cdate;
        /// <summary>
        /// The three nullable dates may be unset; ToDTO writes an unset one as empty text rather
        /// than null.
        /// </summary>
        private DateTime? lastCalcDate;
        private DateTime? fromDate;
        private DateTime? toDate;
        private int state;

        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                OnPropertyChanged("Code");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public Boolean Active
        {
            get { return active; }
            set
            {
                active = value;
                OnPropertyChanged("Active");
            }
        }

        public string Notes
        {
            get { return notes; }
            set
            {
                notes = value;
                OnPropertyChanged("Notes");
            }
        }

        public long CusID
        {
            get { return cusID; }
            set
            {
                cusID = value;
                OnPropertyChanged("CusID");
            }
        }

        public long ContractID
        {
            get { return contractID; }
            set
            {
                contractID = value;
                OnPropertyChanged("ContractID");
            }
        }

        public DateTime Cdate
        {
            get { return cdate; }
            set
            {
                cdate = value;
                OnPropertyChanged("Cdate");
            }
        }

        public DateTime? LastCalcDate
        {
            get { return lastCalcDate; }
            set
            {
                lastCalcDate = value;
                OnPropertyChanged("LastCalcDate");
            }
        }

        public DateTime? FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                OnPropertyChanged("FromDate");
            }
        }

        public DateTime? ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                OnPropertyChanged("ToDate");
            }
        }

        public int State
        {
            get { return state; }
            set
            {
                state = value;
                OnPropertyChanged("State");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event for the given name; the null-conditional call makes it a no-op when
        /// nothing is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Returns null for a null entity instead of throwing; otherwise copies the scalar fields
        /// one to one.
        /// </summary>
        public static DepositAllotmentDTO ToDTO(DepositAllotment entity)
        {
            if (entity == null)
                return null;

            // Each date becomes a four-digit year, two-digit month and day, 24-hour hour, minutes
            // and seconds, with a literal T between date and time. Cdate is not nullable and is
            // always formatted, while LastCalcDate, FromDate and ToDate fall back to empty text.
            // Details is a new empty list of TalriRel.Entities.DepositAllotmentDetail, so detail
            // rows are not carried over by this method.
            return new DepositAllotmentDTO
            {
                ID = entity.ID,
                Code = entity.Code,
                Description = entity.Description,
                Active = entity.Active,
                Notes = entity.Notes,
                CusID = entity.CusID,
                ContractID = entity.ContractID,
                Cdate = entity.Cdate.ToString("yyyy-MM-ddTHH:mm:ss"),
                LastCalcDate = entity.LastCalcDate.HasValue ? entity.LastCalcDate.Value.ToString("yyyy-MM-ddTHH:mm:ss") : "",
                FromDate = entity.FromDate.HasValue ? entity.FromDate.Value.ToString("yyyy-MM-ddTHH:mm:ss") : "",
                ToDate = entity.ToDate.HasValue ? entity.ToDate.Value.ToString("yyyy-MM-ddTHH:mm:ss") : "",
                State = entity.State,
                Details = new List<TalriRel.Entities.DepositAllotmentDetail>()
            };
        }
    }
}
