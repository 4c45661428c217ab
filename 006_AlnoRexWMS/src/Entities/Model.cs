using AlnoRexWMS.Classes;
using AlnoRexWMS.Entities;
using DalreTix.Sand.RemoteExt.Connection;
using DalreTix.Sand.RemoteExt.Mapping;
using DalreTix.Sand.RemoteExt.Transport;
using System.Windows;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    /// <summary>
    /// Number1 is a string here, unlike the decimal Number fields on WMSInvoice.
    /// </summary>
    public class Model
    {
        public string ID { get; set; }
        public string Description { get; set; }
        public string Number1 { get; set; }
    }
}
