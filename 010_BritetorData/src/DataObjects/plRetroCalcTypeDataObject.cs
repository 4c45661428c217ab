/*
 * Wraps one data row as a typed object whose properties map to "pl"-prefixed columns through the
 * base raw-value getters and setters. CreateRules adds SimpleRule entries that require ID,
 * ProcessNum and PaedID and cap Description at 100 characters. InitDefaultValues gives a new
 * object its GUID identifier, leaving the process number and linked ID to the caller.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
    public class plRetroCalcTypeDataObject : slDataObject 
	{
		public plRetroCalcTypeDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }
        	     			
		public string ID {
			get {
				
				return GetRawValue<string>("plID");
				
			}
			
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
			     			
		/// <summary>
		/// Declared as int? while the setter passes Int32 to SetRawValueNullable; both name the
		/// same type.
		/// </summary>
		public int? ProcessNum {
			get {
				
				return GetRawValue<int?>("plProcessNum");
				
			}
			
			set {
				SetRawValueNullable<Int32>("plProcessNum", "ProcessNum", value);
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
			     			
		public string PaedID {
			get {
				
				return GetRawValue<string>("plPaedID");
				
			}
			
			set {
				SetRawValueString("plPaedID", "PaedID", value);
			}
		}
		
		// Rules
		
		private bool CheckNull_ID() {
			return ID != null;
		}
		
		private bool CheckNull_ProcessNum() {
			return ProcessNum != null;
		}
		
		private bool CheckNull_PaedID() {
			return PaedID != null;
		}
		
		private bool CheckSize_Description() {
			
			// A null Description passes, since no presence rule exists for it; 101 characters
			// fails, 100 passes.
			return Description == null || Description.Length <= 100;

		}
		
		protected override List<slRule> CreateRules() {
			
			// Extends the inherited list rather than replacing it, so base rules still run
			// alongside these four.
			List<slRule> r = base.CreateRules();
			
			r.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			r.Add(new SimpleRule("ProcessNum", "Retroactive process number cannot be null", CheckNull_ProcessNum));
			r.Add(new SimpleRule("PaedID", "Payroll event detail cannot be null", CheckNull_PaedID));
			r.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			
			return r;
		}
		
		public override void InitDefaultValues() {
			// ProcessNum and PaedID stay unset here, so their null rules fail until assigned.
			ID = NewGuid();
		}
		
		/// <summary>
		/// Generates a Guid as string
		/// </summary>
		public virtual string NewGuid() {
			return slSys.NewGuid().ToString();
		}

	}
}
