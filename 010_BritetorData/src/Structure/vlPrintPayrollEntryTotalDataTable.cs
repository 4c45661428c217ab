/*
 * Defines a six-column DataTable schema: string ID key, string PEDIID, a TOTALDESCRIPTION of up to
 * 100 characters, two nullable Decimal totals and a flagged Int16 COLUMNNUMBER. The parameterless
 * constructor calls InitMetaData; the serialization constructor takes the schema from the base.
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
	public class vlPrintPayrollEntryTotalDataTable : slDataTable{
		
		
		public vlPrintPayrollEntryTotalDataTable() {
			this.InitMetaData();
		}

		/// <summary>
		/// InitMetaData stays out of this path so restored columns are not added twice, which would
		/// throw DuplicateNameException.
		/// </summary>
		public vlPrintPayrollEntryTotalDataTable(SerializationInfo info, StreamingContext context):base(info,context){
			
		}
		
		protected void InitMetaData() {
			this.TableName = "vlPrintPayrollEntryTotal";
#region Row Mapping Fields 
			DataColumn column;

			column = new DataColumn("ID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PEDIID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("TOTALDESCRIPTION", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("TOTALVALUEB", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("TOTALVALUEE", typeof(System.Decimal));
			this.Columns.Add(column);

			// COLUMNNUMBER is Int16, so 32767 is the largest storable value and 32768 fails
			// conversion.
			column = new DataColumn("COLUMNNUMBER", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

#endregion
#region Primary Key Mapping Fields

			// Making ID the key forces it non-null and unique, so Rows.Find can locate a row by
			// its ID.
			this.PrimaryKey = new DataColumn[] { 
							this.Columns["ID"] 
										};


#endregion

		}
	}

}
