/*
 * Wraps one data row as a record of three string columns, each with a "pl" prefix, and gives every
 * property a not-null rule. The properties read and write the row through the base raw-value
 * helpers, passing both the column name and the property name. CreateRules appends the checks to
 * the base list. InitDefaultValues fills only ID, taking it from NewGuid.
 */
using System;
using System.Collections.Generic;

namespace Britetor.Data.DataObjects {
	public class plAbsenceCatNextDataObject : DalreTix.Base.DataObjects.slDataObject {

		public plAbsenceCatNextDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

		#region Properties

		// String property

		public string ID {
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		// String property

		public string AbscID {
			get { return GetRawValue<string>("plAbscID"); }
			set { SetRawValueString("plAbscID", "AbscID", value); }
		}

		// String property

		public string AbscIDOther {
			get { return GetRawValue<string>("plAbscIDOther"); }
			set { SetRawValueString("plAbscIDOther", "AbscIDOther", value); }
		}

		#endregion

		#region Rules

		bool CheckNull_ID() {
			return !(ID == null);
		}

		bool CheckNull_AbscID() {
			return !(AbscID == null);
		}

		bool CheckNull_AbscIDOther() {
			return !(AbscIDOther == null);
		}

		/// <summary>
		/// Starts from the base list so that inherited checks stay in force. Each added rule pairs
		/// a property name and a message with a check that returns false when the value is missing.
		/// </summary>
		protected override List<DalreTix.Base.DataObjects.slRule> CreateRules() {

			List<DalreTix.Base.DataObjects.slRule> rules = base.CreateRules();
			
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("AbscID", "Master absence category cannot be null", CheckNull_AbscID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("AbscIDOther", "Absence category cannot be null", CheckNull_AbscIDOther));

			return rules;
			}
			#endregion
		/// <summary>
		/// Only ID is assigned here. AbscID and AbscIDOther keep whatever the row holds, so whether
		/// their not-null rules pass depends on the caller.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
		}
		#region ServerFunctionsForClients
		
		/// <summary>
		/// Virtual so that a subtype can supply IDs another way. The result is the string form of
		/// the value returned by slSys.NewGuid.
		/// </summary>
		public virtual string NewGuid() {
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion
	}
}
