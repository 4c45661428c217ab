/*
 * Represents a coded record with a description, active and user-defined flags, and a revision
 * number. Every property has a not-null rule, and Code is capped at 10 characters and Description
 * at 1000. Properties go through the base raw-value helpers by "pl" column name. CreateRules
 * extends the base list. InitDefaultValues gives a new record an ID, revision 1, IsActive 0 and
 * IsUserDefined 1.
 */
using System;
using System.Collections.Generic;

namespace Britetor.Data.DataObjects {
	public class plActivityCodeNumDataObject : DalreTix.Base.DataObjects.slDataObject {

		public plActivityCodeNumDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

		#region Properties

		// String property

		public string ID {
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		// String property

		public string Code {
			get { return GetRawValue<string>("plCode"); }
			set { SetRawValueString("plCode", "Code", value); }
		}

		// String property

		public string Description {
			get { return GetRawValue<string>("plDescription"); }
			set { SetRawValueString("plDescription", "Description", value); }
		}

		// Int16 property

		public Int16? IsActive {
			get { return GetRawValue<Int16?>("plIsActive"); }
			set { SetRawValueNullable("plIsActive", "IsActive", value); }
		}

		// Int16 property

		public Int16? IsUserDefined {
			get { return GetRawValue<Int16?>("plIsUserDefined"); }
			set { SetRawValueNullable("plIsUserDefined", "IsUserDefined", value); }
		}

		// Int32 property

		public Int32? RevNum {
			get { return GetRawValue<Int32?>("plRevNum"); }
			set { SetRawValueNullable("plRevNum", "RevNum", value); }
		}

		#endregion

		#region Rules

		bool CheckNull_ID() {
			return !(ID == null);
		}

		bool CheckNull_Code() {
			return !(Code == null);
		}

		bool CheckNull_Description() {
			return !(Description == null);
		}

		/// <summary>
		/// The cast to Int32? keeps null, so this is just a null test on IsActive.
		/// CheckNull_IsUserDefined below works the same way.
		/// </summary>
		bool CheckNull_IsActive() {
			return (Int32?)IsActive != null;
		}

		bool CheckNull_IsUserDefined() {
			return (Int32?)IsUserDefined != null;
		}

		bool CheckNull_RevNum() {
			return RevNum != null;
		}

		/// <summary>
		/// Null passes here because CheckNull_Code reports it. A 10-character code passes, and an
		/// 11-character code returns false.
		/// </summary>
		bool CheckSize_Code() {
			if (Code != null && Code.Length > 10) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// The cap is 1000: a 1000-character description passes and a 1001-character one fails.
		/// Null is left to CheckNull_Description.
		/// </summary>
		bool CheckSize_Description() {
			if (Description != null && Description.Length > 1000) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// The not-null rules come first, then the two size rules, all appended after the base
		/// rules. A property can therefore appear twice in the list, once per kind of check.
		/// </summary>
		protected override List<DalreTix.Base.DataObjects.slRule> CreateRules() {

			List<DalreTix.Base.DataObjects.slRule> rules = base.CreateRules();
			
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description cannot be null", CheckNull_Description));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("IsActive", "Active cannot be null", CheckNull_IsActive));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("IsUserDefined", "User defined cannot be null", CheckNull_IsUserDefined));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));

			return rules;
			}
			#endregion
		/// <summary>
		/// The two flags start at different values, IsActive at 0 and IsUserDefined at 1, so the
		/// not-null rules on both hold for a new record. Code and Description are not set and must
		/// come from the caller before validation passes.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
			RevNum = 1;
			IsActive = 0;
			IsUserDefined = 1;
		}
		#region ServerFunctionsForClients
		
		public virtual string NewGuid() {
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion
	}
}
