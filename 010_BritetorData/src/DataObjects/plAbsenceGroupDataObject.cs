/*
 * Maps a row to typed properties, checks it with not-null and length rules, and seeds new records
 * with an ID, revision 1, and zeroed MainSocialSick and Limit. Each getter and setter sends its
 * column through the base raw-value helpers, naming both the "pl" column and the property.
 * CreateRules adds the checks to the base list, and InitDefaultValues gets ID from NewGuid. Limit
 * and ScalID have no rule here, so either may stay null without failing validation.
 */
using System;
using System.Collections.Generic;

namespace Britetor.Data.DataObjects {
	public class plAbsenceGroupDataObject : DalreTix.Base.DataObjects.slDataObject {

		public plAbsenceGroupDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

		#region Properties

		// String property

		public string ID {
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		// Int32 property

		public Int32? RevNum {
			get { return GetRawValue<Int32?>("plRevNum"); }
			set { SetRawValueNullable("plRevNum", "RevNum", value); }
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

		// Decimal property

		public Decimal? Limit {
			get { return GetRawValue<Decimal?>("plLimit"); }
			set { SetRawValueNullable("plLimit", "Limit", value); }
		}

		// String property

		public string ScalID {
			get { return GetRawValue<string>("plScalID"); }
			set { SetRawValueString("plScalID", "ScalID", value); }
		}

		// Int16 property

		public Int16? MainSocialSick {
			// Stored as a nullable Int16 and given 0 by InitDefaultValues. A null value fails
			// CheckNull_MainSocialSick.
			get { return GetRawValue<Int16?>("plMainSocialSick"); }
			set { SetRawValueNullable("plMainSocialSick", "MainSocialSick", value); }
		}

		#endregion

		#region Rules

		bool CheckNull_ID() {
			return !(ID == null);
		}

		bool CheckNull_RevNum() {
			return RevNum != null;
		}

		bool CheckNull_Code() {
			return !(Code == null);
		}

		bool CheckNull_Description() {
			return !(Description == null);
		}

		/// <summary>
		/// The cast to Int32? keeps null as null, so this is the same as testing MainSocialSick
		/// itself for null.
		/// </summary>
		bool CheckNull_MainSocialSick() {
			return (Int32?)MainSocialSick != null;
		}

		/// <summary>
		/// A null Code passes here and is left to CheckNull_Code. A 15-character code passes, while
		/// a 16-character code returns false.
		/// </summary>
		bool CheckSize_Code() {
			if (Code != null && Code.Length > 15) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same pattern with a cap of 100: a 100-character description passes and a 101-character
		/// one fails.
		/// </summary>
		bool CheckSize_Description() {
			if (Description != null && Description.Length > 100) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Code and Description each get two rules. A null value trips only the not-null message,
		/// because the size checks let null through, and an overlong value trips only the length
		/// message.
		/// </summary>
		protected override List<DalreTix.Base.DataObjects.slRule> CreateRules() {

			List<DalreTix.Base.DataObjects.slRule> rules = base.CreateRules();
			
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description cannot be null", CheckNull_Description));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("MainSocialSick", "Ika sickness cannot be null", CheckNull_MainSocialSick));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));

			return rules;
			}
			#endregion
		/// <summary>
		/// Limit and MainSocialSick start at 0 rather than null, so the MainSocialSick not-null
		/// rule holds for a new record. Code and Description are not set here and still need values
		/// from the caller.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
			RevNum = 1;
			MainSocialSick = 0;
			Limit = 0;
		}
		#region ServerFunctionsForClients
		
		public virtual string NewGuid() {
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion
	}
}
