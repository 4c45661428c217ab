/*
 * Defines a six-column DataTable schema: string ID key, string PEDIID, a WAGEDESCRIPTION capped at
 * 100 characters, two nullable Decimal amounts and a flagged Int16 COLUMNNUMBER. InitMetaData runs
 * only from the parameterless constructor.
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
	public class vlPrintPayrollEntryWageDataTable : slDataTable{
		
		
		/// <summary>
		/// Running InitMetaData here means each new instance starts with all six columns and the ID
		/// key before rows are added.
		/// </summary>
		public vlPrintPayrollEntryWageDataTable() {
			this.InitMetaData();
		}

		public vlPrintPayrollEntryWageDataTable(SerializationInfo info, StreamingContext context):base(info,context){
			
		}
		
		protected void InitMetaData() {
			this.TableName = "vlPrintPayrollEntryWage";
#region Row Mapping Fields 
			DataColumn column;

			column = new DataColumn("ID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PEDIID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("WAGEDESCRIPTION", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// Both wage amounts lack the NotNull flag and may hold DBNull, so test IsNull before
			// converting.
			column = new DataColumn("WAGEVALUEB", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("WAGEVALUEE", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("COLUMNNUMBER", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

#endregion
#region Primary Key Mapping Fields

			// As the primary key, ID rejects a repeated value with ConstraintException and a null
			// with NoNullAllowedException.
			this.PrimaryKey = new DataColumn[] { 
							this.Columns["ID"] 
										};


#endregion

		}
	}

}
