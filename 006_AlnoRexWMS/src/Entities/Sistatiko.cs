/*
 * Data holder for one row carrying a SETID like ItemSet's, with four decimal quantity fields; none
 * is computed from the others here.
 */
using AlnoRexWMS.Entities;
using System.Windows;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    public class Sistatiko
    {
        public string SETID { get; set; }
        public string STOID { get; set; }
        public string STOCODE { get; set; }
        public string STONOTES { get; set; }
        public decimal Balance { get; set; }
        public decimal Quantity { get; set; }
        public decimal QuantityLiveAnalwsis { get; set; }
        public decimal FinalQuantity { get; set; }


    }
}
