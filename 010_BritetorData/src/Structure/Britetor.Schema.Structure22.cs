/*
 * Defines four serializable ADO.NET table classes, one per table name, on top of the DalreTix
 * slDataTable base. Each fixes its column names, CLR types and DalreTix column flags, then sets
 * plID as the single-column primary key. A table created with new gets its schema from
 * InitMetaData. A table rebuilt by deserialization skips InitMetaData and holds only what the base
 * constructor restores. In plAbsence and plAbsenceAnalysis, the columns at the end carry the
 * Virtual flag instead of NotNull.
 */
namespace Britetor.Data.Structure
{
	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using System.Drawing.Design;
	using SLDB = DalreTix.Base.DbUtils;

	/// <summary>
	/// Serializable pairs with the (info, context) constructor below, so runtime serialization can
	/// rebuild the table through that constructor.
	/// </summary>
	[Serializable()]
	public class plAbsCatInBenefitDataTable : DalreTix.Base.DataObjects.slDataTable
	{
		/// <summary>
		/// The parameterless constructor is the one that builds the schema. Without the
		/// InitMetaData call the table would have no columns and no key.
		/// </summary>
		public plAbsCatInBenefitDataTable()
		{
			this.InitMetaData();
		}

		/// <summary>
		/// InitMetaData is not called here, so the columns and key come only from what the base
		/// constructor restores from info.
		/// </summary>
		public plAbsCatInBenefitDataTable(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}

		/// <summary>
		/// Columns are added in a fixed order, so each column's ordinal in Columns and in ItemArray
		/// follows the order of the Add calls. The primary key is set last because Columns["plID"]
		/// only finds the column once it has been added.
		/// </summary>
		protected void InitMetaData()
		{
			this.TableName = "plAbsCatInBenefit";
			DataColumn dc;

			dc = new DataColumn("plID", typeof(string)); 
			// NotNull goes into ExtendedProperties, which only DalreTix code reads;
			// DataColumn.AllowDBNull stays true, so ADO.NET itself accepts null.
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// Int16 holds -32768 to 32767, so a line number of 40000 cannot be stored in this
			// column.
			dc = new DataColumn("plLineNumber", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plAbscID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plType", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plPatyID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);

			// Setting PrimaryKey makes ADO.NET treat plID as unique and non-null. Adding a row
			// with a missing or repeated plID throws, and Rows.Find(id) can look a row up by its
			// plID.
			this.PrimaryKey = new DataColumn[1] { this.Columns["plID"] };

		}

	}
	[Serializable()]
	public class plAbsCatPayableDataTable : DalreTix.Base.DataObjects.slDataTable
	{
		public plAbsCatPayableDataTable()
		{
			this.InitMetaData();
		}

		public plAbsCatPayableDataTable(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plAbsCatPayable";
			DataColumn dc;

			dc = new DataColumn("plID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plAbscID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// plCompenKind is stored as a plain Int16 code, and no enum is attached to it in this
			// table.
			dc = new DataColumn("plCompenKind", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plFideIDDaysHours", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// plFideIDWage has no slColumnFlags entry, unlike plFideIDDaysHours above, so DalreTix
			// sees no NotNull flag and it may be left null.
			dc = new DataColumn("plFideIDWage", typeof(string)); 
			this.Columns.Add(dc);

			this.PrimaryKey = new DataColumn[1] { this.Columns["plID"] };

		}

	}
	[Serializable()]
	public class plAbsenceDataTable : DalreTix.Base.DataObjects.slDataTable
	{
		public plAbsenceDataTable()
		{
			this.InitMetaData();
		}

		public plAbsenceDataTable(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plAbsence";
			DataColumn dc;

			dc = new DataColumn("plID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// plRevNum is Int32 while most small counters in these tables use Int16, so it can go
			// past 32767.
			dc = new DataColumn("plRevNum", typeof(Int32)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plEmplID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plPersID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plAbscID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// DataSetDateTime.Unspecified keeps the DateTime value without any local or UTC offset
			// adjustment when the table is serialized. A date of 2 March 00:00 reads back as 2
			// March 00:00 on any machine.
			dc = new DataColumn("plStartDate", typeof(DateTime)); dc.DateTimeMode = DataSetDateTime.Unspecified;
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plEndDate", typeof(DateTime)); dc.DateTimeMode = DataSetDateTime.Unspecified;
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plDuration", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plUnit", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// plStartTime, plEndTime and plIntermediateDate carry no flags, so these three
			// DateTime columns are the optional ones in this table.
			dc = new DataColumn("plStartTime", typeof(DateTime)); dc.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(dc);
			dc = new DataColumn("plEndTime", typeof(DateTime)); dc.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(dc);
			dc = new DataColumn("plIntermediateDate", typeof(DateTime)); dc.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(dc);
			dc = new DataColumn("plRequestDate", typeof(DateTime)); dc.DateTimeMode = DataSetDateTime.Unspecified;
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plPhase", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plAttachedDocs", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// With MaxLength 255, ADO.NET throws when a longer string is assigned. A 256-character
			// comment fails on assignment, not on save.
			dc = new DataColumn("plComment", typeof(string)); dc.MaxLength = 255;
			this.Columns.Add(dc);
			dc = new DataColumn("plOfficeSubsidy", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plEmployerSubsidy", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plCurrIDBook", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plEligible", typeof(Decimal)); 
			// Columns from here on are marked Virtual: they hold values filled in for the row, and
			// the flag tells DalreTix they are not stored columns.
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			// The Group columns that follow mirror plEligible through plBalance. Each one is a
			// Decimal with the same Virtual flag.
			dc = new DataColumn("plPrevYear", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plUsed", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plRequested", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plBalance", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plGroupEligible", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plGroupPrevYear", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plGroupUsed", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plGroupRequested", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plGroupBalance", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			// MaxLength applies to Virtual columns as well, so a plAbsenceUnit string longer than
			// 150 characters is rejected by ADO.NET even though the column is not stored.
			dc = new DataColumn("plAbsenceUnit", typeof(string)); dc.MaxLength = 150;
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plAbsenceToCancel", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			// plHasAnLineToDelete and plCopiedFromReq are Int16 columns. No rule in this class
			// limits them to particular values.
			dc = new DataColumn("plHasAnLineToDelete", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plCopiedFromReq", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plInternalFlags", typeof(Int32)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);

			this.PrimaryKey = new DataColumn[1] { this.Columns["plID"] };

		}

	}
	[Serializable()]
	public class plAbsenceAnalysisDataTable : DalreTix.Base.DataObjects.slDataTable
	{
		public plAbsenceAnalysisDataTable()
		{
			this.InitMetaData();
		}

		public plAbsenceAnalysisDataTable(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}

		protected void InitMetaData()
		{
			this.TableName = "plAbsenceAnalysis";
			DataColumn dc;

			// This table repeats several plAbsence column names, such as plStartDate,
			// plOfficeSubsidy and plCurrIDBook, with the same types and NotNull flags.
			dc = new DataColumn("plID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plAbseID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// plLineNum here is Int32, while plLineNumber in plAbsCatInBenefit is Int16, so the
			// two line counters have different ranges.
			dc = new DataColumn("plLineNum", typeof(Int32)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plStartDate", typeof(DateTime)); dc.DateTimeMode = DataSetDateTime.Unspecified;
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plValue", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plType", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plOfficeSubsidy", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			dc = new DataColumn("plEmployerSubsidy", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// plEsteID and plEstlID carry no flags, so both may stay null.
			dc = new DataColumn("plEsteID", typeof(string)); 
			this.Columns.Add(dc);
			dc = new DataColumn("plEstlID", typeof(string)); 
			this.Columns.Add(dc);
			dc = new DataColumn("plCurrIDBook", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.NotNull;
			this.Columns.Add(dc);
			// plAbscID, plDuration and plUnit are NotNull in plAbsence but flagged Virtual here.
			// In this table they are not stored columns of their own.
			dc = new DataColumn("plAbscID", typeof(string)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plDuration", typeof(Decimal)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plUnit", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);
			dc = new DataColumn("plFinalForCanc", typeof(Int16)); 
			dc.ExtendedProperties["slColumnFlags"] = SLDB.slExtendedColumnFlags.Virtual;
			this.Columns.Add(dc);

			// This is the same single-column key on plID, so a row with a repeated or missing
			// analysis ID is refused.
			this.PrimaryKey = new DataColumn[1] { this.Columns["plID"] };

		}

	}}
