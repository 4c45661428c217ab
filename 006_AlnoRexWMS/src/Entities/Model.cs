/*
 * Holds an ID, a description and Number1, all as strings, so Number1 is text, not a number.
 */
using AlnoRexWMS.Entities;
using System.Windows;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    public partial class Model
    {
        public string ID { get; set; }
        public string Description { get; set; }
        public string Number1 { get; set; }
    }
}
