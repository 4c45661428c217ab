/*
 * Defines a six-column DataTable schema: a string ID key, a string PEDIID, an
 * OTHERCHARGEDESCRIPTION of up to 100 characters, two nullable Decimal amounts and a flagged Int16
 * COLUMNNUMBER. Only the parameterless constructor builds the columns.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	[Serializable()]
	public class vlPrintPayrollEntryOtherChargeDataTable : slDataTable{
		
		
		public vlPrintPayrollEntryOtherChargeDataTable() {
			this.InitMetaData();
		}

		/// <summary>
		/// Skips InitMetaData so columns come from the base deserialization. Adding them again
		/// would throw DuplicateNameException.
		/// </summary>
		public vlPrintPayrollEntryOtherChargeDataTable(SerializationInfo info, StreamingContext context):base(info,context){
			
		}
		
		protected void InitMetaData() {
			this.TableName = "vlPrintPayrollEntryOtherCharge";
#region Row Mapping Fields 
			DataColumn column;

			column = new DataColumn("ID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PEDIID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("OTHERCHARGEDESCRIPTION", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// Neither amount carries the NotNull flag, so DBNull.Value is valid here. Readers must
			// check IsNull before casting to decimal.
			column = new DataColumn("OTHERCHARGEVALUEB", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("OTHERCHARGEVALUEE", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("COLUMNNUMBER", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

#endregion
#region Primary Key Mapping Fields

			// The key makes ID non-nullable and unique, so adding a row with an existing ID throws
			// ConstraintException.
			this.PrimaryKey = new DataColumn[] { 
							this.Columns["ID"] 
										};


#endregion

		}
	}

}
