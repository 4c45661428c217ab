/*
 * Holds a row that ties together three code-number IDs (AcncID, SpncID and CcncID) with FromDate
 * and ToDate values stored as Int32 and an IsUserDefined flag. Every property gets a not-null rule
 * in CreateRules, added on top of the base rules; there are no length rules. Columns are reached
 * through the base raw-value helpers by "pl" column name and property name. InitDefaultValues
 * fills ID from NewGuid and sets IsUserDefined to 1.
 */
using System;
using System.Collections.Generic;

namespace Britetor.Data.DataObjects {
	public class plActCodeNumAssocDataObject : DalreTix.Base.DataObjects.slDataObject {

		public plActCodeNumAssocDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

		#region Properties

		// String property

		public string ID {
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		// String property

		public string AcncID {
			get { return GetRawValue<string>("plAcncID"); }
			set { SetRawValueString("plAcncID", "AcncID", value); }
		}

		// String property

		public string SpncID {
			get { return GetRawValue<string>("plSpncID"); }
			set { SetRawValueString("plSpncID", "SpncID", value); }
		}

		// String property

		public string CcncID {
			get { return GetRawValue<string>("plCcncID"); }
			set { SetRawValueString("plCcncID", "CcncID", value); }
		}

		// Int32 property

		public Int32? FromDate {
			// Held as a nullable Int32, not a DateTime. The rules only require FromDate and ToDate
			// to be present and do not compare them, so their order is not checked here.
			get { return GetRawValue<Int32?>("plFromDate"); }
			set { SetRawValueNullable("plFromDate", "FromDate", value); }
		}

		// Int32 property

		public Int32? ToDate {
			get { return GetRawValue<Int32?>("plToDate"); }
			set { SetRawValueNullable("plToDate", "ToDate", value); }
		}

		// Int16 property

		public Int16? IsUserDefined {
			get { return GetRawValue<Int16?>("plIsUserDefined"); }
			set { SetRawValueNullable("plIsUserDefined", "IsUserDefined", value); }
		}

		#endregion

		#region Rules

		bool CheckNull_ID() {
			return !(ID == null);
		}

		bool CheckNull_AcncID() {
			return !(AcncID == null);
		}

		bool CheckNull_SpncID() {
			return !(SpncID == null);
		}

		bool CheckNull_CcncID() {
			return !(CcncID == null);
		}

		bool CheckNull_FromDate() {
			return FromDate != null;
		}

		bool CheckNull_ToDate() {
			return ToDate != null;
		}

		/// <summary>
		/// The cast to Int32? keeps null as null, so this simply tests IsUserDefined for null.
		/// </summary>
		bool CheckNull_IsUserDefined() {
			return (Int32?)IsUserDefined != null;
		}

		/// <summary>
		/// Seven rules, one per property, added after the inherited ones. The three code-number IDs
		/// are checked only for presence, never for length or format.
		/// </summary>
		protected override List<DalreTix.Base.DataObjects.slRule> CreateRules() {

			List<DalreTix.Base.DataObjects.slRule> rules = base.CreateRules();
			
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("AcncID", "Activity code number cannot be null", CheckNull_AcncID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("SpncID", "Speciality code number cannot be null", CheckNull_SpncID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("CcncID", "Coverage code number cannot be null", CheckNull_CcncID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("FromDate", "From date cannot be null", CheckNull_FromDate));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ToDate", "To date cannot be null", CheckNull_ToDate));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("IsUserDefined", "User defined cannot be null", CheckNull_IsUserDefined));

			return rules;
			}
			#endregion
		/// <summary>
		/// IsUserDefined starts at 1. The three IDs and both dates are left for the caller, and
		/// each must be set before its not-null rule passes.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
			IsUserDefined = 1;
		}
		#region ServerFunctionsForClients
		
		/// <summary>
		/// Virtual so that a subtype can supply IDs another way. It returns the string form of the
		/// value from slSys.NewGuid.
		/// </summary>
		public virtual string NewGuid() {
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion
	}
}
