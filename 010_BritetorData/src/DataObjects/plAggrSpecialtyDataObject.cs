/*
 * Holds a row that points to a parent through AggrID and carries its own code, description,
 * ScdeID, KnownFrom date and HasRulesChanges flag. plAggreementsDataObject lists rows of this type
 * in its Specialties collection. CreateRules adds not-null checks on ID, Description, AggrID and
 * Code, with caps of 255 on Description and 20 on Code. ScdeID, KnownFrom and HasRulesChanges have
 * no rule. InitDefaultValues sets only ID.
 */
using System;
using System.Collections.Generic;

namespace Britetor.Data.DataObjects {
	public class plAggrSpecialtyDataObject : DalreTix.Base.DataObjects.slDataObject {

		public plAggrSpecialtyDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

		#region Properties

		// String property

		public string ID {
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		// String property

		public string Description {
			get { return GetRawValue<string>("plDescription"); }
			set { SetRawValueString("plDescription", "Description", value); }
		}

		// String property

		public string AggrID {
			// Reference to the parent row. A null value fails CheckNull_AggrID.
			get { return GetRawValue<string>("plAggrID"); }
			set { SetRawValueString("plAggrID", "AggrID", value); }
		}

		// String property

		public string Code {
			get { return GetRawValue<string>("plCode"); }
			set { SetRawValueString("plCode", "Code", value); }
		}

		// String property

		public string ScdeID {
			get { return GetRawValue<string>("plScdeID"); }
			set { SetRawValueString("plScdeID", "ScdeID", value); }
		}

		// DateTime property

		public DateTime? KnownFrom {
			get { return GetRawValue<DateTime?>("plKnownFrom"); }
			set { SetRawValueNullable("plKnownFrom", "KnownFrom", value); }
		}

		// Int16 property

		public Int16? HasRulesChanges {
			get { return GetRawValue<Int16?>("plHasRulesChanges"); }
			set { SetRawValueNullable("plHasRulesChanges", "HasRulesChanges", value); }
		}

		#endregion

		#region Rules

		bool CheckNull_ID() {
			return !(ID == null);
		}

		bool CheckNull_Description() {
			return !(Description == null);
		}

		bool CheckNull_AggrID() {
			return !(AggrID == null);
		}

		bool CheckNull_Code() {
			return !(Code == null);
		}

		/// <summary>
		/// Null passes here and is left to CheckNull_Description. A 255-character description
		/// passes and a 256-character one fails.
		/// </summary>
		bool CheckSize_Description() {
			if (Description != null && Description.Length > 255) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// A 20-character code passes and a 21-character code fails. Null is reported by
		/// CheckNull_Code instead.
		/// </summary>
		bool CheckSize_Code() {
			if (Code != null && Code.Length > 20) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Four presence rules and two size rules are added after the base ones. Description and
		/// Code each appear twice, and at most one of each pair can fail for a given value.
		/// </summary>
		protected override List<DalreTix.Base.DataObjects.slRule> CreateRules() {

			List<DalreTix.Base.DataObjects.slRule> rules = base.CreateRules();
			
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description cannot be null", CheckNull_Description));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("AggrID", "AggreementID cannot be null", CheckNull_AggrID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));

			return rules;
			}
			#endregion
		/// <summary>
		/// Only ID is assigned. AggrID, Code and Description must be set by the caller before their
		/// not-null rules pass.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
		}
		#region ServerFunctionsForClients
		
		public virtual string NewGuid() {
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion
	}
}
