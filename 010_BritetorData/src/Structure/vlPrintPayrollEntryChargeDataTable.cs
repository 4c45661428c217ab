/*
 * Defines the schema of a six-column DataTable keyed by a string ID: a string PEDIID, a
 * description of up to 100 characters, two nullable Decimal amounts and an Int16 COLUMNNUMBER. The
 * parameterless constructor adds the columns through InitMetaData. The serialization constructor
 * leaves the schema to the base.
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
	public class vlPrintPayrollEntryChargeDataTable : slDataTable{
		
		
		public vlPrintPayrollEntryChargeDataTable() {
			this.InitMetaData();
		}

		/// <summary>
		/// InitMetaData is not called here. Calling it on top of columns the base restored would
		/// make the first Columns.Add throw DuplicateNameException for "ID".
		/// </summary>
		public vlPrintPayrollEntryChargeDataTable(SerializationInfo info, StreamingContext context):base(info,context){
			
		}
		
		protected void InitMetaData() {
			this.TableName = "vlPrintPayrollEntryCharge";
#region Row Mapping Fields 
			DataColumn column;

			column = new DataColumn("ID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PEDIID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CHARGEDESCRIPTION", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CHARGEVALUEB", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("CHARGEVALUEE", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("COLUMNNUMBER", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

#endregion
#region Primary Key Mapping Fields

			// Setting PrimaryKey makes ID unique and non-nullable. A second row with the same ID
			// fails with ConstraintException, and Rows.Find can look rows up by ID.
			this.PrimaryKey = new DataColumn[] { 
							this.Columns["ID"] 
										};


#endregion

		}
	}

}
