using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	#region vlPrintPayrollEntryTotalDataObject
	/// <summary>
	/// vlPrintPayrollEntryTotalDataObject DataObject
	/// </summary>
	public  class vlPrintPayrollEntryTotalDataObject : slDataObject
	{
		/// <summary>
		/// Constructor class
		/// </summary>
        public vlPrintPayrollEntryTotalDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
		{
		}		

#region Class Properties

		/// <summary>
		/// ID
		/// </summary>
		public string ID
		{
            // Getter reads the "ID" column; the setter takes the column name, then the property
            // name, then the value.
            get { return this.GetRawValue<string>("ID"); }
            set { this.SetRawValueString("ID", "ID", value); }
		}
		/// <summary>
		/// ID da Recibo de Vencimento Detalhe
		/// </summary>
		public string PEDIID
		{
            // PEDIID is required, tying each total to its parent detail row.
            get { return this.GetRawValue<string>("PEDIID"); }
            set { this.SetRawValueString("PEDIID", "PEDIID", value); }
		}
		/// <summary>
		/// Nome do total
		/// </summary>
		public string TOTALDESCRIPTION
		{
            get { return this.GetRawValue<string>("TOTALDESCRIPTION"); }
            set { this.SetRawValueString("TOTALDESCRIPTION", "TOTALDESCRIPTION", value); }
		}
		/// <summary>
		///  Valor do total na primeira coluna
		/// </summary>
		public Decimal? TOTALVALUEB
		{
            // The total value columns have no rule, so both may be null on a valid row.
            get { return this.GetRawValue<Decimal?>("TOTALVALUEB"); }
            set { this.SetRawValueNullable<Decimal>("TOTALVALUEB", "TOTALVALUEB", value); }
		}
		/// <summary>
		///  Valor do total na segunda coluna
		/// </summary>
		public Decimal? TOTALVALUEE
		{
            get { return this.GetRawValue<Decimal?>("TOTALVALUEE"); }
            set { this.SetRawValueNullable<Decimal>("TOTALVALUEE", "TOTALVALUEE", value); }
		}
		/// <summary>
		/// Coluna associada
		/// </summary>
		public Int16? COLUMNNUMBER
		{
            // Int16? bounds the column number to -32768 to 32767.
            get { return this.GetRawValue<Int16?>("COLUMNNUMBER"); }
            set { this.SetRawValueNullable<Int16>("COLUMNNUMBER", "COLUMNNUMBER", value); }
		}

        private Boolean CheckNull_ID()
        {
            Boolean result = false;
            // Only null fails; an empty ID passes.
            result = (this.ID != null);
            return result;
        }

        private Boolean CheckNull_PEDIID()
        {
            Boolean result = false;
            result = (this.PEDIID != null);
            return result;
        }

        private Boolean CheckNull_TOTALDESCRIPTION()
        {
            Boolean result = false;
            result = (this.TOTALDESCRIPTION != null);
            return result;
        }

        private Boolean CheckNull_COLUMNNUMBER()
        {
            Boolean result = false;
            // A null column number fails validation even though the property type allows null.
            result = (this.COLUMNNUMBER != null);
            return result;
        }

        private Boolean CheckSize_TOTALDESCRIPTION()
        {
            Boolean result = false;
            // Null passes so the missing description is flagged only once. The limit is 100 UTF-16
            // chars: 100 passes, 101 fails.
            result = (this.TOTALDESCRIPTION == null || this.TOTALDESCRIPTION.Length <= 100);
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
			// TOTALDESCRIPTION gets a presence rule here and a length rule below, each with its
			// own message.
			result.Add(new SimpleRule("TOTALDESCRIPTION", "Total description cannot be null", CheckNull_TOTALDESCRIPTION));
            result.Add(new SimpleRule("COLUMNNUMBER", "Column number cannot be null", CheckNull_COLUMNNUMBER));
            result.Add(new SimpleRule("TOTALDESCRIPTION", "TOTALDESCRIPTION exceeds the maximum length assigned", CheckSize_TOTALDESCRIPTION));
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
            // Virtual so a subclass can supply another identifier; returned as text for the string
            // ID.
            return slSys.NewGuid().ToString();
        }
	}
	#endregion

}
