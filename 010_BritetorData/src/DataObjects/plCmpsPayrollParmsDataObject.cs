/*
 * Wraps one DataRow as a payroll-parameter record tied to a CompID and a CmpsID, with an optional
 * FileID and a RevNum. It exposes two child collections, HistoricData and Reports, each bound to
 * this record through a named relation. Each collection is built on first read and cached in its
 * backing field. Rules require ID, RevNum, CompID and CmpsID, and InitDefaultValues sets a GUID ID
 * and a RevNum of 1.
 */
namespace Britetor.Data.DataObjects
{
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	public class plCmpsPayrollParmsDataObject : slDataObject
	{
		public plCmpsPayrollParmsDataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{}

		#region Public and Protected Properties

		public string ID
		{
		    get
		    {
		        return GetRawValue<string>("plID");
		    }set
		    {
		        SetRawValueString("plID", "ID", value);
		    }
		}
		public int? RevNum
		{
		    get
		    {
		        return GetRawValue<int?>("plRevNum");
		    }set
		    {
		        SetRawValueNullable<int>("plRevNum", "RevNum", value);
		    }
		}
		public string CompID
		{
		    get
		    {
		        return GetRawValue<string>("plCompID");
		    }set
		    {
		        SetRawValueString("plCompID", "CompID", value);
		    }
		}
		public string CmpsID
		{
		    get
		    {
		        return GetRawValue<string>("plCmpsID");
		    }set
		    {
		        SetRawValueString("plCmpsID", "CmpsID", value);
		    }
		}
		public string FileID
		{
		    get
		    {
		        return GetRawValue<string>("plFileID");
		    }set
		    {
		        SetRawValueString("plFileID", "FileID", value);
		    }
		}
		
		/// <summary>
		/// Null until HistoricData is first read. The getter then creates the collection once and
		/// returns that same instance on every later read.
		/// </summary>
		private plHistoricCollection _HistoricData;
		[slTypedCollection(typeof (plHistoricDataObject))]
		public plHistoricCollection HistoricData
		{
			get
			{
				// At creation the collection receives this object as parent, the relation name and
				// this object's DataObjectContext. These are assigned only once, so a later change
				// to this object's DataObjectContext property is not copied to the collection.
				if ( _HistoricData == null )
				{
					_HistoricData = new plHistoricCollection();
					_HistoricData.ParentObject = this;
					_HistoricData.RelationName = "plCmpsPayrollParmsplIDToplHistoricplEntityIDRel";
					_HistoricData.DataObjectContext = DataObjectContext;

				}
				return _HistoricData;
			}
		}

		private plRepPersonsCmpsCollection _Reports;
		[slTypedCollection(typeof (plRepPersonsCmpsDataObject))]
		public plRepPersonsCmpsCollection Reports
		{
			get
			{
				// Same lazy pattern as HistoricData, with its own relation name and
				// plRepPersonsCmpsCollection type.
				if ( _Reports == null )
				{
					_Reports = new plRepPersonsCmpsCollection();
					_Reports.ParentObject = this;
					_Reports.RelationName = "plCmpsPayrollParmsplIDToplRepPersonsCmpsplCppaIDRel";
					_Reports.DataObjectContext = DataObjectContext;

				}
				return _Reports;
			}
		}
		
		#endregion

		#region Check Methods

		private bool CheckNull_ID()
		{
			if ( ID == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_RevNum()
		{
			if ( RevNum == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_CompID()
		{
			if ( CompID == null )
			{ return false; }
			return true;
		}

		private bool CheckNull_CmpsID()
		{
			if ( CmpsID == null )
			{ return false; }
			return true;
		}

		#endregion

		protected override List<slRule> CreateRules()
		{
			// FileID gets no rule, so it may be null, and no string lengths are checked in this
			// class.
			List<slRule> ret =	base.CreateRules();
			ret.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			ret.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			ret.Add(new SimpleRule("CompID", "Company cannot be null", CheckNull_CompID));
			ret.Add(new SimpleRule("CmpsID", "Company site cannot be null", CheckNull_CmpsID));
			return ret;
		}

		#region Create Methods

		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RevNum = 1;
		}

		#endregion

		public  virtual string  NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
