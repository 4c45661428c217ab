/*
 * Defines a five-column DataTable schema keyed by a string ID: a string PEDIID, a description of
 * up to 100 characters, a single nullable Decimal TIMEELEMENTVALUEB and a flagged Int16
 * COLUMNNUMBER. The parameterless constructor adds the columns; the serialization constructor
 * relies on the base.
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
	public class vlPrintPayrollEntryTimeDataTable : slDataTable{
		
		
		public vlPrintPayrollEntryTimeDataTable() {
			this.InitMetaData();
		}

		/// <summary>
		/// No InitMetaData call here, because repeating Columns.Add for restored names would throw
		/// DuplicateNameException.
		/// </summary>
		public vlPrintPayrollEntryTimeDataTable(SerializationInfo info, StreamingContext context):base(info,context){
			
		}
		
		protected void InitMetaData() {
			this.TableName = "vlPrintPayrollEntryTime";
#region Row Mapping Fields 
			DataColumn column;

			column = new DataColumn("ID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PEDIID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("TIMEELEMENTDESCRIPTION", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// This table has one amount column, and it may be DBNull.
			column = new DataColumn("TIMEELEMENTVALUEB", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("COLUMNNUMBER", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

#endregion
#region Primary Key Mapping Fields

			// ID as primary key rejects duplicates with ConstraintException and nulls with
			// NoNullAllowedException.
			this.PrimaryKey = new DataColumn[] { 
							this.Columns["ID"] 
										};


#endregion

		}
	}

}
