/*
 * Builds the schema of the plPeriodicChargeWage slDataTable. The parameterless constructor calls
 * InitMetaData, which names the table, adds twenty-nine columns in a fixed order and sets plID as
 * the only PrimaryKey column. Identifier columns are String, numeric columns are Decimal and
 * plHasInsDailyWage is Int16. Each column is tagged through the slColumnFlags extended property as
 * fPrimaryKey, as fVirtual, or not at all. Only the PrimaryKey array is enforced by the DataTable
 * itself. The serialization constructor relies on the base class and does not run InitMetaData.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;


namespace Britetor.Data.Structure
{
	[Serializable]
	public class plPeriodicChargeWageDataTable : slDataTable
	{

		public plPeriodicChargeWageDataTable()
		{
			this.InitMetaData();
		}

		/// <summary>
		/// The column set of a deserialized instance comes only from what the base class restores
		/// from info, because InitMetaData is not called on this path.
		/// </summary>
		public plPeriodicChargeWageDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}


		protected void InitMetaData()
		{	//	MetaData initialization for plPeriodicChargeWage

			// Table preferences
			this.TableName = "plPeriodicChargeWage";

			// The single col variable is reused for every column; each assignment creates a fresh
			// DataColumn, so ExtendedProperties.Add never meets an existing slColumnFlags key.
			DataColumn col = null;
			DataColumn[] pk = null;


			// Columns

				// plID
				col = new DataColumn("plID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plPediID
				col = new DataColumn("plPediID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plCurrID
				col = new DataColumn("plCurrID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plSciiID
				col = new DataColumn("plSciiID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plWadeID
				col = new DataColumn("plWadeID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plFideIDMoney
				col = new DataColumn("plFideIDMoney", typeof(System.String));
				// plFideIDMoney and plFloatValueMoney form a String and Decimal pair, and both are
				// flagged fPrimaryKey; the Hours and Days pairs below follow the same String and
				// Decimal shape but get no flag.
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plFloatValueMoney
				col = new DataColumn("plFloatValueMoney", typeof(System.Decimal));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plFideIDHours
				col = new DataColumn("plFideIDHours", typeof(System.String));
			// Columns added without slColumnFlags have no entry in ExtendedProperties at all, so
			// code reading the flag must handle its absence rather than expect a default value.
			this.Columns.Add(col);

				// plFloatValueHours
				col = new DataColumn("plFloatValueHours", typeof(System.Decimal));
			this.Columns.Add(col);

				// plFideIDDays
				col = new DataColumn("plFideIDDays", typeof(System.String));
			this.Columns.Add(col);

				// plFloatValueDays
				col = new DataColumn("plFloatValueDays", typeof(System.Decimal));
			this.Columns.Add(col);

				// plEmployeeCharge
				col = new DataColumn("plEmployeeCharge", typeof(System.Decimal));
				// The four Decimal columns from plEmployeeCharge to plReduction are all tagged
				// fPrimaryKey. As with every such flag, the DataTable does not make them unique or
				// non-null; only plID is constrained.
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plEmployerCharge
				col = new DataColumn("plEmployerCharge", typeof(System.Decimal));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plEEE
				col = new DataColumn("plEEE", typeof(System.Decimal));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plReduction
				col = new DataColumn("plReduction", typeof(System.Decimal));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plIncoID
				col = new DataColumn("plIncoID", typeof(System.String));
			this.Columns.Add(col);

				// plWakiID
				col = new DataColumn("plWakiID", typeof(System.String));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plRealWages
				col = new DataColumn("plRealWages", typeof(System.Decimal));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plInsuredDailyWage
				col = new DataColumn("plInsuredDailyWage", typeof(System.Decimal));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plHasInsDailyWage
				col = new DataColumn("plHasInsDailyWage", typeof(System.Int16));
				// plHasInsDailyWage is stored as Int16, not Boolean, so values must be written as
				// short numbers; assigning a bool to it relies on DataColumn conversion.
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fPrimaryKey);
			this.Columns.Add(col);

				// plOaedWages
				col = new DataColumn("plOaedWages", typeof(System.Decimal));
			// The columns from plOaedWages to plLawReduction are all unflagged; they differ from
			// the others only by lacking the slColumnFlags entry.
			this.Columns.Add(col);

				// plOaedPercent
				col = new DataColumn("plOaedPercent", typeof(System.Decimal));
			this.Columns.Add(col);

				// plFideIDErCharge
				col = new DataColumn("plFideIDErCharge", typeof(System.String));
			this.Columns.Add(col);

				// plFideIDOaedSub
				col = new DataColumn("plFideIDOaedSub", typeof(System.String));
			this.Columns.Add(col);

				// plSickSubsidy
				col = new DataColumn("plSickSubsidy", typeof(System.Decimal));
			this.Columns.Add(col);

				// plInsuredWages
				col = new DataColumn("plInsuredWages", typeof(System.Decimal));
			this.Columns.Add(col);

				// plLawReduction
				col = new DataColumn("plLawReduction", typeof(System.Decimal));
			this.Columns.Add(col);

				// plEmplID
				col = new DataColumn("plEmplID", typeof(System.String));
				// plEmplID and plVasiEpidotis are the only columns here tagged fVirtual. Like
				// every column, they are still real DataColumns that hold values in each row.
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fVirtual);
			this.Columns.Add(col);

				// plVasiEpidotis
				col = new DataColumn("plVasiEpidotis", typeof(System.Decimal));
				col.ExtendedProperties.Add("slColumnFlags", slExtendedColumnFlags.fVirtual);
			this.Columns.Add(col);

			// primary key
			pk = new DataColumn[1];
			// The name looked up here must match the column added first; setting PrimaryKey then
			// makes plID unique and non-null for every row added.
			pk[0] = this.Columns["plID"];
			this.PrimaryKey = pk;

		} // protected void InitMetaData()

	} // public class plPeriodicChargeWageDataTable

} // namespace Britetor.Data.Structure
