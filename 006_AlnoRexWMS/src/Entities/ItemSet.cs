/*
 * Plain data holder for a set: identifiers, notes, integer balances, a FullSet flag and a
 * collection of Sistatiko rows.
 */
using System;
using AlnoRexWMS.Entities;
using System.Windows;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    public class ItemSet
    {
        public string SETID { get; set; }
        public string SETCODE { get; set; }
        public string SETNOTES { get; set; }
        public Int32 MaxBalance { get; set; }
        public Int32 FinalBalance { get; set; }
        public bool FullSet { get; set; }
        /// <summary>
        /// Nothing here creates or checks this collection; it stays null until assigned.
        /// </summary>
        public ObservableCollection<Sistatiko> sistatika { get; set; }


    }
}
