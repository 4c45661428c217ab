/*
 * Wraps one data row as a typed object: each property reads its "pl"-prefixed column through
 * GetRawValue and writes through SetRawValueString or SetRawValueNullable, passing both the column
 * key and the property name. CreateRules extends the base rule list with SimpleRule entries that
 * call the private Check predicates, each returning true when its property is acceptable.
 * InitDefaultValues fills the identity and revision of a new object.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
    public class plRegsectionDataObject : slDataObject 
	{
		public plRegsectionDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }
        	     			
		public string ID {
			get {
				
				return GetRawValue<string>("plID");
				
			}
			
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
			     			
		public string Code {
			get {
				
				return GetRawValue<string>("plCode");
				
			}
			
			set {
				SetRawValueString("plCode", "Code", value);
			}
		}
			     			
		public string Description {
			get {
				
				return GetRawValue<string>("plDescription");
				
			}
			
			set {
				SetRawValueString("plDescription", "Description", value);
			}
		}
			     			
		/// <summary>
		/// Nullable, so an unset revision reads as null; the setter passes the underlying Int16
		/// type to SetRawValueNullable.
		/// </summary>
		public Int16? RevNum {
			get {
				
				return GetRawValue<Int16?>("plRevNum");
				
			}
			
			set {
				SetRawValueNullable<Int16>("plRevNum", "RevNum", value);
			}
		}
			     			
		public string RegkID {
			get {
				
				return GetRawValue<string>("plRegkID");
				
			}
			
			set {
				SetRawValueString("plRegkID", "RegkID", value);
			}
		}
		
		// Rules
		
		private bool CheckNull_ID() {
			return ID != null;
		}
		
		private bool CheckNull_Code() {
			return Code != null;
		}
		
		private bool CheckNull_RevNum() {
			return RevNum != null;
		}
		
		private bool CheckNull_RegkID() {
			return RegkID != null;
		}
		
		private bool CheckSize_Code() {
			
			// Null passes here because CheckNull_Code reports it; a 16-character Code fails, a
			// 15-character one passes.
			return Code == null || Code.Length <= 15;

		}
		
		private bool CheckSize_Description() {
			
			// Description has no null rule, so null is accepted and only a length above 100 fails.
			return Description == null || Description.Length <= 100;

		}
		
		protected override List<slRule> CreateRules() {
			
			// Builds on the base list so inherited rules stay in force; Code gets two entries so a
			// missing and an overlong value give different messages.
			List<slRule> r = base.CreateRules();
			
			r.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			r.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			r.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			r.Add(new SimpleRule("RegkID", "RegkID cannot be null", CheckNull_RegkID));
			r.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			r.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			
			return r;
		}
		
		/// <summary>
		/// Code and RegkID are not set here, so their null rules fail until the caller assigns
		/// them.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
			RevNum = 1;
		}
		
		/// <summary>
		/// Generates a Guid as string
		/// </summary>
		public virtual string NewGuid() {
			// Virtual, so a subclass can supply its own identifier scheme; the GUID is stored as
			// its string form.
			return slSys.NewGuid().ToString();
		}

	}
}
