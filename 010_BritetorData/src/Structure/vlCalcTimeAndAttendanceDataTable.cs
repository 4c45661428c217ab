/*
 * Declares the vlCalcTimeAndAttendance table schema, built by InitMetaData when the parameterless
 * constructor runs and otherwise restored through the base serialization constructor. It mixes
 * length-capped string filters, a DateTime range flagged in metadata, two Byte[] columns and two
 * Int16 columns, with plID as the only enforced key.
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
	public class vlCalcTimeAndAttendanceDataTable : slDataTable
	{
		#region Constructors
	
		public vlCalcTimeAndAttendanceDataTable()
		{
			InitMetaData();
		}

		public vlCalcTimeAndAttendanceDataTable( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
		#endregion
				

		protected void InitMetaData()
		{
			this.TableName = "vlCalcTimeAndAttendance";
			
			DataColumn column;
			column = new DataColumn("plID", typeof(System.String));
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plCalcModels", typeof(System.String));
			column.MaxLength = 4000;
			Columns.Add(column);
			// plPersonCodeFlt and plEmploymentCodeFlt accept 250 characters, while the person
			// range bounds accept only 25 and the employment bounds 50; a 26-character person
			// bound fails on assignment.
			column = new DataColumn("plPersonCodeFlt", typeof(System.String));
			column.MaxLength = 250;
			Columns.Add(column);
			column = new DataColumn("plPersonCodeFltFrom", typeof(System.String));
			column.MaxLength = 25;
			Columns.Add(column);
			column = new DataColumn("plPersonCodeFltTo", typeof(System.String));
			column.MaxLength = 25;
			Columns.Add(column);
			column = new DataColumn("plEmploymentCodeFlt", typeof(System.String));
			column.MaxLength = 250;
			Columns.Add(column);
			column = new DataColumn("plEmploymentCodeFltFrom", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plEmploymentCodeFltTo", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			// plFromDate and plDateTo are flagged PrimaryKey in metadata only and use Unspecified
			// mode, so assigned values keep their clock time and are stored with Kind Unspecified.
			column = new DataColumn("plFromDate", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plPeriID", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plDateTo", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.PrimaryKey;
			Columns.Add(column);
			column = new DataColumn("plUserID", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plWrpsID", typeof(System.String));
			Columns.Add(column);
			column = new DataColumn("plContCodes", typeof(System.String));
			column.MaxLength = 250;
			Columns.Add(column);
			// plContCodeTo is added before plContCodeFrom, so its ordinal index is the lower one;
			// positional access must follow this order.
			column = new DataColumn("plContCodeTo", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plContCodeFrom", typeof(System.String));
			column.MaxLength = 50;
			Columns.Add(column);
			column = new DataColumn("plCompanies", typeof(System.String));
			column.MaxLength = 4000;
			Columns.Add(column);
			column = new DataColumn("plSites", typeof(System.String));
			column.MaxLength = 4000;
			Columns.Add(column);
			column = new DataColumn("plCalcCategories", typeof(System.String));
			column.MaxLength = 4000;
			Columns.Add(column);
			// These two columns store raw byte arrays; MaxLength applies only to strings, so their
			// size is not limited here.
			column = new DataColumn("plEmplIDs", typeof(System.Byte[]));
			Columns.Add(column);
			column = new DataColumn("plEmplCategory", typeof(System.Byte[]));
			Columns.Add(column);
			// plIsDeletion and plDelProtected are Int16, so stored values must fit -32768 to
			// 32767.
			column = new DataColumn("plIsDeletion", typeof(System.Int16));
			Columns.Add(column);
			column = new DataColumn("plDelProtected", typeof(System.Int16));
			Columns.Add(column);
			
			PrimaryKey = new DataColumn[] { this.Columns["plID"]};
		}
	}
}
