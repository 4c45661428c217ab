/*
 * Data contract for a project header: code, description, customer, date, type, seven cost-category
 * percentages and comments.
 */
using System;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    /// <summary>
    /// Internal class, visible only within this assembly, as Product is.
    /// </summary>
    [DataContract]
    class Project
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        /// <summary>
        /// Date is a non-nullable DateTime, so an absent value reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public string TypeID { get; set; }
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// All seven percentage fields are strings, so numeric use needs parsing, with null or
        /// empty text handled first.
        /// </summary>
        [DataMember]
        public string LaborPercent { get; set; }
        [DataMember]
        public string ElectrocomPercent { get; set; }
        [DataMember]
        public string ElectricallyPercent { get; set; }
        [DataMember]
        public string PackingPercent { get; set; }
        [DataMember]
        public string BuildingPercent { get; set; }
        [DataMember]
        public string PlumbingPercent { get; set; }
        [DataMember]
        public string ConsumablesPercent { get; set; }
        [DataMember]
        public string Comments { get; set; }
    }
}
