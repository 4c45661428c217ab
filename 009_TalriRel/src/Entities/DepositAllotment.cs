/*
 * Defines a deposit allotment in three shapes. The first is the stored entity with typed dates.
 * The second is a transfer object with the same fields, its dates as strings, plus a date range
 * and its detail lines. The third is the detail line itself. Converting between the entity's
 * DateTime values and the transfer object's strings is left to the code that fills them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class DepositAllotment
  {
    [DataMember]
    public long ID { get; set; }

    [DataMember]
    public string Code { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public bool Active { get; set; }

    [DataMember]
    public string Notes { get; set; }

    [DataMember]
    public long CusID { get; set; }
    [DataMember]
    public long ContractID { get; set; }

    [DataMember]
    public DateTime Cdate { get; set; }
    /// <summary>
    /// Nullable, so an allotment that has never been calculated keeps null here instead of a
    /// placeholder date.
    /// </summary>
    [DataMember]
    public DateTime? LastCalcDate { get; set; }
    [DataMember]
    public int State { get; set; }
  }
    [DataContract]
    public class DepositAllotmentDTO
    {
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public long CusID { get; set; }
        [DataMember]
        public long ContractID { get; set; }

        /// <summary>
        /// Dates are strings here, so their text format is whatever the filling code writes;
        /// nothing in this class parses them.
        /// </summary>
        [DataMember]
        public string Cdate { get; set; }
        [DataMember]
        public string LastCalcDate { get; set; }
        [DataMember]
        public int State { get; set; }
        [DataMember]
        public string FromDate { get; set; }
        [DataMember]
        public string ToDate { get; set; }
        /// <summary>
        /// The initializer gives every newly constructed instance an empty list, so adding details
        /// right after construction needs no null check.
        /// </summary>
        [DataMember]
        public List<DepositAllotmentDetail> Details { get; set; } = new List<DepositAllotmentDetail>();
    }

    [DataContract]
    public class DepositAllotmentDetail
    {
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public long DaID { get; set; }
        [DataMember]
        public long STOID { get; set; }
        /// <summary>
        /// Declared as decimal, unlike the float amounts in other entities, so the cost is kept
        /// exact in base ten.
        /// </summary>
        [DataMember]
        public decimal InsuranceCost { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public int State { get; set; }
        [DataMember]
        public string StoCode { get; set; }
        [DataMember]
        public string StoDescription { get; set; }

    }
}
