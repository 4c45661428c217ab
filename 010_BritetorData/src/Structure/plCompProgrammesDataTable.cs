/*
 * Declares the plCompProgrammes table schema: ten columns of string, DateTime and Int32 type,
 * keyed on plID. Four of them, plID, plCode, plEmprID and plRevNum, are flagged COMPUTED. The
 * parameterless constructor runs InitMetaData, while the serialization constructor skips it and
 * relies on the base to restore the columns.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
    [Serializable]
	public class plCompProgrammesDataTable : slDataTable
    {
		public plCompProgrammesDataTable()
		{
			InitMetaData();
		}

		public plCompProgrammesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plCompProgrammes";
			DataColumn col;
			col = new DataColumn("plID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plCode", typeof(System.String));
			col.MaxLength = 15;
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plDescription", typeof(System.String));
			col.MaxLength = 100;
			Columns.Add(col);
			col = new DataColumn("plStartDate", typeof(System.DateTime));
			// Unspecified replaces the default UnspecifiedLocal, so serialized values carry no
			// local time-zone offset.
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plEndDate", typeof(System.DateTime));
			col.DateTimeMode = DataSetDateTime.Unspecified;
			Columns.Add(col);
			col = new DataColumn("plDecision", typeof(System.String));
			col.MaxLength = 255;
			Columns.Add(col);
			// No MaxLength is set, so it stays at -1 and plComments accepts strings of any length,
			// unlike the 255-character cap on plDecision.
			col = new DataColumn("plComments", typeof(System.String));
			Columns.Add(col);
			col = new DataColumn("plBeneficiariesNo", typeof(System.Int32));
			Columns.Add(col);
			col = new DataColumn("plEmprID", typeof(System.String));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			col = new DataColumn("plRevNum", typeof(System.Int32));
			col.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.COMPUTED;
			Columns.Add(col);
			// Assigning PrimaryKey adds a unique constraint and sets AllowDBNull to false on plID,
			// so adding a row with a null or repeated plID throws.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = Columns["plID"];
			this.PrimaryKey = PrimaryKeyColumns;
		}
    }
}
