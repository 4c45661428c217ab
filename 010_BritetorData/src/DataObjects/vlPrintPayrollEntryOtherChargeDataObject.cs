using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	#region vlPrintPayrollEntryOtherChargeDataObject
	/// <summary>
	/// vlPrintPayrollEntryOtherChargeDataObject DataObject
	/// </summary>
	public  class vlPrintPayrollEntryOtherChargeDataObject : slDataObject
	{
		/// <summary>
		/// Constructor class
		/// </summary>
        public vlPrintPayrollEntryOtherChargeDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
		{
		}		

#region Class Properties

		/// <summary>
		/// ID
		/// </summary>
		public string ID
		{
            // Getter reads the "ID" column of the wrapped DataRow; the first setter argument is
            // that column name and the second is the property name.
            get { return this.GetRawValue<string>("ID"); }
            set { this.SetRawValueString("ID", "ID", value); }
		}
		/// <summary>
		/// ID da PE Detail
		/// </summary>
		public string PEDIID
		{
            get { return this.GetRawValue<string>("PEDIID"); }
            // PEDIID is required by CreateRules, so an other-charge line is rejected without its
            // parent detail.
            set { this.SetRawValueString("PEDIID", "PEDIID", value); }
		}
		/// <summary>
		///  Nome do débito genérico
		/// </summary>
		public string OTHERCHARGEDESCRIPTION
		{
            get { return this.GetRawValue<string>("OTHERCHARGEDESCRIPTION"); }
            set { this.SetRawValueString("OTHERCHARGEDESCRIPTION", "OTHERCHARGEDESCRIPTION", value); }
		}
		/// <summary>
		/// Valores originais na primeira coluna do mapa.
		/// </summary>
		public Decimal? OTHERCHARGEVALUEB
		{
            // Neither value column has a rule, so both may be null on a valid row.
            get { return this.GetRawValue<Decimal?>("OTHERCHARGEVALUEB"); }
            set { this.SetRawValueNullable<Decimal>("OTHERCHARGEVALUEB", "OTHERCHARGEVALUEB", value); }
		}
		/// <summary>
		/// Valores originais na segunda coluna do mapa.
		/// </summary>
		public Decimal? OTHERCHARGEVALUEE
		{
            get { return this.GetRawValue<Decimal?>("OTHERCHARGEVALUEE"); }
            set { this.SetRawValueNullable<Decimal>("OTHERCHARGEVALUEE", "OTHERCHARGEVALUEE", value); }
		}
		/// <summary>
		/// Coluna associada
		/// </summary>
		public Int16? COLUMNNUMBER
		{
            // Int16? limits the stored column number to -32768 to 32767.
            get { return this.GetRawValue<Int16?>("COLUMNNUMBER"); }
            set { this.SetRawValueNullable<Int16>("COLUMNNUMBER", "COLUMNNUMBER", value); }
		}

        private Boolean CheckNull_ID()
        {
            Boolean result = false;
            // Only null fails; an empty ID string passes this check.
            result = (this.ID != null);
            return result;
        }

        private Boolean CheckNull_PEDIID()
        {
            Boolean result = false;
            result = (this.PEDIID != null);
            return result;
        }

        private Boolean CheckNull_OTHERCHARGEDESCRIPTION()
        {
            Boolean result = false;
            result = (this.OTHERCHARGEDESCRIPTION != null);
            return result;
        }

        private Boolean CheckNull_COLUMNNUMBER()
        {
            Boolean result = false;
            // A null column number fails validation even though the property type allows null.
            result = (this.COLUMNNUMBER != null);
            return result;
        }

        private Boolean CheckSize_OTHERCHARGEDESCRIPTION()
        {
            Boolean result = false;
            // Null passes so the absent description is reported only by the null rule. Limit is
            // 100 UTF-16 chars: 100 passes, 101 fails.
            result = (this.OTHERCHARGEDESCRIPTION == null || this.OTHERCHARGEDESCRIPTION.Length <= 100);
            return result;
        }

#endregion

		/// <summary>
		/// Create the business rules for the Data Object
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			// Base rules are kept and these are appended after them.
			List<slRule> result = base.CreateRules();
			result.Add(new SimpleRule("ID", "ID Periodic detail cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("PEDIID", "ID Periodic cannot be null", CheckNull_PEDIID));
			// OTHERCHARGEDESCRIPTION has both a presence and a length rule, each with its own
			// message.
			result.Add(new SimpleRule("OTHERCHARGEDESCRIPTION", "Other charge description cannot be null", CheckNull_OTHERCHARGEDESCRIPTION));
            result.Add(new SimpleRule("COLUMNNUMBER", "Column number cannot be null", CheckNull_COLUMNNUMBER));
            result.Add(new SimpleRule("OTHERCHARGEDESCRIPTION", "OTHERCHARGEDESCRIPTION exceeds the maximum length assigned", CheckSize_OTHERCHARGEDESCRIPTION));
			return result;
		}

        /// <summary>
        /// Define which fields should be initialized to default value(s)
        /// </summary>
        public override void InitDefaultValues()
        {
        }

		/// <summary>
		/// Create identifier for a new row
		/// This method can be overrided
		/// </summary>
        public virtual string NewGuid()
        {
            // Virtual so a subclass can change how new row identifiers are made; the result is
            // text to fit the string ID.
            return slSys.NewGuid().ToString();
        }
	}
	#endregion

}
