/*
 * Wraps one DataRow as a typed record linking several string IDs (AllFideID, PediID, PrevFideID,
 * CurrentFideID, ScciID) with one decimal Vasi, each read and written in a "pl"-prefixed column
 * through the slDataObject accessors. CreateRules requires ID and PediID to be non-null, leaving
 * the other references optional, and InitDefaultValues sets ID to a new GUID string.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlPerIrregularWageDataObject : slDataObject
	{
		//Constructor
		public vlPerIrregularWageDataObject(System.Data.DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}
	
		public string ID
		{ 
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value);}
		}	
	
		public string AllFideID
		{ 
			get { return GetRawValue<string>("plAllFideID"); }
			set { SetRawValueString("plAllFideID", "AllFideID", value);}
		}	
	
		public string PediID
		{ 
			get { return GetRawValue<string>("plPediID"); }
			set { SetRawValueString("plPediID", "PediID", value);}
		}	
	
		public string PrevFideID
		{ 
			get { return GetRawValue<string>("plPrevFideID"); }
			set { SetRawValueString("plPrevFideID", "PrevFideID", value);}
		}	
	
		public Decimal? Vasi
		{ 
			get { return GetRawValue<Decimal?>("plVasi"); }
			set { SetRawValueNullable<Decimal>("plVasi", "Vasi", value);}
		}	
	
		public string CurrentFideID
		{ 
			get { return GetRawValue<string>("plCurrentFideID"); }
			set { SetRawValueString("plCurrentFideID", "CurrentFideID", value);}
		}	
	
		public string ScciID
		{ 
			get { return GetRawValue<string>("plScciID"); }
			set { SetRawValueString("plScciID", "ScciID", value);}
		}	
	
 		/// <summary>
 		/// True whenever ID holds any string, so an empty one passes this rule.
 		/// </summary>
 		private bool CheckNull_ID()
		{ 
			return ID != null;
		}
	
 		private bool CheckNull_PediID()
		{ 
			return PediID != null;
		}
	

		/// <summary>
		/// Base rules stay first in the list; the two null checks are appended after them.
		/// </summary>
		protected override List<slRule> CreateRules()
		{ 
			var rules = base.CreateRules();
	
			rules.Add(new SimpleRule("ID","ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("PediID","PediID cannot be null", CheckNull_PediID));
	
			return rules;
		}
	
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}
	
		/// <summary>
		/// Virtual so a subclass can substitute the key that InitDefaultValues puts in ID.
		/// </summary>
		public virtual string NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}
	}
}
