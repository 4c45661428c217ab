/*
 * Wraps one DataRow as a typed record: ID, PatyID and Used each read and write a "pl"-prefixed
 * column through the slDataObject accessors. CreateRules adds not-null checks for ID and PatyID to
 * the base rules, and InitDefaultValues sets Used to 0 and ID to a new GUID string.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlPayrollTypesDataObject : slDataObject
	{
		//Constructor
		public vlPayrollTypesDataObject(System.Data.DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}
	
		public string ID
		{ 
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value);}
		}	
	
		public string PatyID
		{ 
			get { return GetRawValue<string>("plPatyID"); }
			set { SetRawValueString("plPatyID", "PatyID", value);}
		}	
	
		public Int16? Used
		{ 
			get { return GetRawValue<Int16?>("plUsed"); }
			set { SetRawValueNullable<Int16>("plUsed", "Used", value);}
		}	
	
 		/// <summary>
 		/// Only null fails; an empty string still passes.
 		/// </summary>
 		private bool CheckNull_ID()
		{ 
			return ID != null;
		}
	
 		private bool CheckNull_PatyID()
		{ 
			return PatyID != null;
		}
	

		protected override List<slRule> CreateRules()
		{ 
			var rules = base.CreateRules();
	
			rules.Add(new SimpleRule("ID","ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("PatyID","PatyID cannot be null", CheckNull_PatyID));
	
			return rules;
		}
	
		public override void InitDefaultValues()
		{
			Used = 0;
			ID = NewGuid();
		}
	
		/// <summary>
		/// Virtual so a subclass can supply its own key text, which InitDefaultValues assigns to
		/// ID.
		/// </summary>
		public virtual string NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}
	}
}
