/*
 * Maps one time-element row onto typed properties over a DataRow, with each property reading and
 * writing its own column by name through the slDataObject base. CreateRules adds its rules to the
 * base's own list: null checks for ID, PEDIID, TIMEELEMENTDESCRIPTION and COLUMNNUMBER, plus a
 * 100-character limit on the description. TIMEELEMENTVALUEB has no rule and may stay null. NewGuid
 * yields the identifier text for a new row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	#region vlPrintPayrollEntryTimeDataObject
	/// <summary>
	/// vlPrintPayrollEntryTimeDataObject DataObject
	/// </summary>
	public  class vlPrintPayrollEntryTimeDataObject : slDataObject
	{
		/// <summary>
		/// Constructor class
		/// </summary>
        public vlPrintPayrollEntryTimeDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		/// ID da Periodic Detail
		/// </summary>
		public string PEDIID
		{
            get { return this.GetRawValue<string>("PEDIID"); }
            set { this.SetRawValueString("PEDIID", "PEDIID", value); }
		}
		/// <summary>
		/// Nome do elemento de tempo
		/// </summary>
		public string TIMEELEMENTDESCRIPTION
		{
            get { return this.GetRawValue<string>("TIMEELEMENTDESCRIPTION"); }
            set { this.SetRawValueString("TIMEELEMENTDESCRIPTION", "TIMEELEMENTDESCRIPTION", value); }
		}
		/// <summary>
		/// Tempo na 1ª coluna do recibo de vencimento.
		/// </summary>
		public Decimal? TIMEELEMENTVALUEB
		{
            // This row kind has a single decimal value column, and no rule checks it, so null is
            // allowed.
            get { return this.GetRawValue<Decimal?>("TIMEELEMENTVALUEB"); }
            set { this.SetRawValueNullable<Decimal>("TIMEELEMENTVALUEB", "TIMEELEMENTVALUEB", value); }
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

        private Boolean CheckNull_TIMEELEMENTDESCRIPTION()
        {
            Boolean result = false;
            result = (this.TIMEELEMENTDESCRIPTION != null);
            return result;
        }

        private Boolean CheckNull_COLUMNNUMBER()
        {
            Boolean result = false;
            result = (this.COLUMNNUMBER != null);
            return result;
        }

        private Boolean CheckSize_TIMEELEMENTDESCRIPTION()
        {
            Boolean result = false;
            // Null passes here, so a missing description is caught only by the null rule.
            // Otherwise, a 100-character description passes and a 101-character one fails.
            result = (this.TIMEELEMENTDESCRIPTION == null || this.TIMEELEMENTDESCRIPTION.Length <= 100);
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
			result.Add(new SimpleRule("TIMEELEMENTDESCRIPTION", "Time element description cannot be null", CheckNull_TIMEELEMENTDESCRIPTION));
            result.Add(new SimpleRule("COLUMNNUMBER", "Column number cannot be null", CheckNull_COLUMNNUMBER));
            // This is the second rule under TIMEELEMENTDESCRIPTION: the first checks that a value
            // is present, this one checks its length.
            result.Add(new SimpleRule("TIMEELEMENTDESCRIPTION", "TIMEELEMENTDESCRIPTION exceeds the maximum length assigned", CheckSize_TIMEELEMENTDESCRIPTION));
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
