/*
 * Creates the vlBankExpPayEvent table schema: seven columns, all flagged PrimaryKey in their
 * slColumnFlags metadata, of which only plID becomes the enforced DataTable key. Deserialized
 * instances skip InitMetaData and rely on the base class for their columns.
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
	[Serializable]
	public class vlBankExpPayEventDataTable : slDataTable
	{
		#region Constructors
	
		public vlBankExpPayEventDataTable()
		{
			InitMetaData();
		}

		public vlBankExpPayEventDataTable( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
		#endregion
				

		protected void InitMetaData()
		{
			this.TableName = "vlBankExpPayEvent";
			
			DataColumn column;
			column = new DataColumn("plID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plBankExID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plPaevID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plCode", typeof(System.String));
			column.MaxLength = 20;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plDescription", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plPaymentDate", typeof(System.DateTime));
			// Unspecified mode stores every DateTime with Kind Unspecified: a Local or Utc value
			// keeps its clock time but loses its Kind, and serialization writes it with no
			// time-zone offset.
			column.DateTimeMode = DataSetDateTime.Unspecified;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			// plSelected is stored as a 16-bit integer, so a value outside -32768 to 32767 cannot
			// be assigned.
			column = new DataColumn("plSelected", typeof(System.Int16));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			
			// Only plID gets the uniqueness and non-null constraints; two rows may share every
			// other value despite their flags.
			PrimaryKey = new DataColumn[] { this.Columns["plID"]};
		}
	}
}
