/*
 * Maps one wage row onto typed properties over a DataRow, with each property reading and writing
 * its own column by name through the slDataObject base. CreateRules adds its rules to the base's
 * own list: null checks for ID, PEDIID, WAGEDESCRIPTION and COLUMNNUMBER, plus a 100-character
 * limit on the description. The two decimal values, WAGEVALUEB and WAGEVALUEE, have no rule and
 * may be null. NewGuid yields the identifier text for a new row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	#region vlPrintPayrollEntryWageDataObject
	/// <summary>
	/// vlPrintPayrollEntryWageDataObject DataObject
	/// </summary>
	public  class vlPrintPayrollEntryWageDataObject : slDataObject
	{
		/// <summary>
		/// Constructor class
		/// </summary>
        public vlPrintPayrollEntryWageDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
		{
		}		

#region Class Properties

		/// <summary>
		/// ID
		/// </summary>
		public string ID
		{
            get { return this.GetRawValue<string>("ID"); }
            // The first argument is the column the getter reads and the second is the property
            // name; here both are "ID".
            set { this.SetRawValueString("ID", "ID", value); }
		}
		/// <summary>
		/// ID do Periodic Detail
		/// </summary>
		public string PEDIID
		{
            get { return this.GetRawValue<string>("PEDIID"); }
            set { this.SetRawValueString("PEDIID", "PEDIID", value); }
		}
		/// <summary>
		/// Nome da remuneração
		/// </summary>
		public string WAGEDESCRIPTION
		{
            get { return this.GetRawValue<string>("WAGEDESCRIPTION"); }
            set { this.SetRawValueString("WAGEDESCRIPTION", "WAGEDESCRIPTION", value); }
		}
		/// <summary>
		/// Remuneração na primeira coluna
		/// </summary>
		public Decimal? WAGEVALUEB
		{
            // No rule covers this value or WAGEVALUEE, so either may be null while the object
            // still meets every rule added here.
            get { return this.GetRawValue<Decimal?>("WAGEVALUEB"); }
            set { this.SetRawValueNullable<Decimal>("WAGEVALUEB", "WAGEVALUEB", value); }
		}
		/// <summary>
		/// Remuneração na segunda coluna
		/// </summary>
		public Decimal? WAGEVALUEE
		{
            get { return this.GetRawValue<Decimal?>("WAGEVALUEE"); }
            set { this.SetRawValueNullable<Decimal>("WAGEVALUEE", "WAGEVALUEE", value); }
		}
		/// <summary>
		/// Coluna associada
		/// </summary>
		public Int16? COLUMNNUMBER
		{
            // Int16? lets the column hold no value; only the CheckNull_COLUMNNUMBER rule demands
            // one.
            get { return this.GetRawValue<Int16?>("COLUMNNUMBER"); }
            set { this.SetRawValueNullable<Int16>("COLUMNNUMBER", "COLUMNNUMBER", value); }
		}

        private Boolean CheckNull_ID()
        {
            Boolean result = false;
            result = (this.ID != null);
            return result;
        }

        private Boolean CheckNull_PEDIID()
        {
            Boolean result = false;
            result = (this.PEDIID != null);
            return result;
        }

        private Boolean CheckNull_WAGEDESCRIPTION()
        {
            Boolean result = false;
            result = (this.WAGEDESCRIPTION != null);
            return result;
        }

        private Boolean CheckNull_COLUMNNUMBER()
        {
            Boolean result = false;
            result = (this.COLUMNNUMBER != null);
            return result;
        }

        private Boolean CheckSize_WAGEDESCRIPTION()
        {
            Boolean result = false;
            // Null passes here, so a missing description is caught only by the null rule.
            // Otherwise, a 100-character description passes and a 101-character one fails.
            result = (this.WAGEDESCRIPTION == null || this.WAGEDESCRIPTION.Length <= 100);
            return result;
        }

#endregion

		/// <summary>
		/// Create the business rules for the Data Object
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			// Starting from the base list keeps any rules the base defines, and the five added
			// below follow them.
			List<slRule> result = base.CreateRules();
			result.Add(new SimpleRule("ID", "ID Periodic detail cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("PEDIID", "ID Periodic cannot be null", CheckNull_PEDIID));
			result.Add(new SimpleRule("WAGEDESCRIPTION", "Wage description cannot be null", CheckNull_WAGEDESCRIPTION));
            result.Add(new SimpleRule("COLUMNNUMBER", "Column number cannot be null", CheckNull_COLUMNNUMBER));
            // This is the second rule under WAGEDESCRIPTION: the first checks that a value is
            // present, this one checks its length.
            result.Add(new SimpleRule("WAGEDESCRIPTION", "WAGEDESCRIPTION exceeds the maximum length assigned", CheckSize_WAGEDESCRIPTION));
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
            // The identifier is the string form of whatever slSys.NewGuid returns; a subclass can
            // override this to use another format.
            return slSys.NewGuid().ToString();
        }
	}
	#endregion

}
