using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	#region vlPrintPayrollEntryChargeDataObject
	/// <summary>
	/// vlPrintPayrollEntryChargeDataObject DataObject
	/// </summary>
	public  class vlPrintPayrollEntryChargeDataObject : slDataObject
	{
		/// <summary>
		/// Constructor class
		/// </summary>
        public vlPrintPayrollEntryChargeDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		/// ID da Periodic Detail
		/// </summary>
		public string PEDIID
		{
            get { return this.GetRawValue<string>("PEDIID"); }
            // PEDIID is required by CreateRules, so a charge line is rejected without the detail
            // it belongs to.
            set { this.SetRawValueString("PEDIID", "PEDIID", value); }
		}
		/// <summary>
		/// Descripção do débito
		/// </summary>
		public string CHARGEDESCRIPTION
		{
            get { return this.GetRawValue<string>("CHARGEDESCRIPTION"); }
            set { this.SetRawValueString("CHARGEDESCRIPTION", "CHARGEDESCRIPTION", value); }
		}
		/// <summary>
		/// Valores designados na primeira coluna do recibo de vencimento.
		/// </summary>
		public Decimal? CHARGEVALUEB
		{
            // Column values have no rule, so either may be null; readers should not assume a zero
            // in place of null.
            get { return this.GetRawValue<Decimal?>("CHARGEVALUEB"); }
            set { this.SetRawValueNullable<Decimal>("CHARGEVALUEB", "CHARGEVALUEB", value); }
		}
		/// <summary>
		/// Valores designados na segunda coluna do recibo de vencimento.
		/// </summary>
		public Decimal? CHARGEVALUEE
		{
            get { return this.GetRawValue<Decimal?>("CHARGEVALUEE"); }
            set { this.SetRawValueNullable<Decimal>("CHARGEVALUEE", "CHARGEVALUEE", value); }
		}
		/// <summary>
		/// Coluna associada
		/// </summary>
		public Int16? COLUMNNUMBER
		{
            // Int16? maps the column to a 16-bit integer; a value outside -32768 to 32767 cannot
            // be set through this property.
            get { return this.GetRawValue<Int16?>("COLUMNNUMBER"); }
            set { this.SetRawValueNullable<Int16>("COLUMNNUMBER", "COLUMNNUMBER", value); }
		}

        private Boolean CheckNull_ID()
        {
            Boolean result = false;
            // Returns false only for null; an empty string passes, so an empty ID is accepted
            // here.
            result = (this.ID != null);
            return result;
        }

        private Boolean CheckNull_PEDIID()
        {
            Boolean result = false;
            result = (this.PEDIID != null);
            return result;
        }

        private Boolean CheckNull_CHARGEDESCRIPTION()
        {
            Boolean result = false;
            result = (this.CHARGEDESCRIPTION != null);
            return result;
        }

        private Boolean CheckNull_COLUMNNUMBER()
        {
            Boolean result = false;
            // A null column number fails validation even though the property type allows null.
            result = (this.COLUMNNUMBER != null);
            return result;
        }

        private Boolean CheckSize_CHARGEDESCRIPTION()
        {
            Boolean result = false;
            // Null passes here so a missing description is reported once, by the null rule, not
            // also as too long. Length counts UTF-16 chars, so 100 chars passes and 101 fails.
            result = (this.CHARGEDESCRIPTION == null || this.CHARGEDESCRIPTION.Length <= 100);
            return result;
        }

#endregion

		/// <summary>
		/// Create the business rules for the Data Object
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			// Base rules come first, and the rules below are appended after them.
			List<slRule> result = base.CreateRules();
			result.Add(new SimpleRule("ID", "ID Periodic detail cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("PEDIID", "ID Periodic detail cannot be null", CheckNull_PEDIID));
			// CHARGEDESCRIPTION gets two rules, presence and length, and each yields its own
			// message.
			result.Add(new SimpleRule("CHARGEDESCRIPTION", "Charge description cannot be null", CheckNull_CHARGEDESCRIPTION));
            // Only ID, PEDIID, the description and COLUMNNUMBER are required; both charge values
            // may stay null.
            result.Add(new SimpleRule("COLUMNNUMBER", "Column number cannot be null", CheckNull_COLUMNNUMBER));
            result.Add(new SimpleRule("CHARGEDESCRIPTION", "CHARGEDESCRIPTION exceeds the maximum length assigned", CheckSize_CHARGEDESCRIPTION));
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
            // Virtual so a subclass can supply another identifier format; the value is returned as
            // text to match the string ID column.
            return slSys.NewGuid().ToString();
        }
	}
	#endregion

}
