/*
 * Models a header record with a code, description, KnownFrom date and comments, and exposes child
 * plAggrSpecialtyDataObject rows through a Specialties collection. The collection is created on
 * first read, linked back to this object as parent under a named relation with this object's
 * DataObjectContext, and then cached in _Specialties. The rules match plAdminPointDataObject: ID,
 * Code and KnownFrom must not be null, Code is capped at 20 characters, and Description and
 * Comments at 255. InitDefaultValues sets only ID from NewGuid.
 */
using System;
using System.Collections.Generic;

namespace Britetor.Data.DataObjects {
	public class plAggreementsDataObject : DalreTix.Base.DataObjects.slDataObject {

		/// <summary>
		/// Cache for the child collection. It is null until Specialties is first read and is reused
		/// after that.
		/// </summary>
		private plAggrSpecialtyCollection _Specialties;

		public plAggreementsDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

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

		// DateTime property

		public DateTime? KnownFrom {
			get { return GetRawValue<DateTime?>("plKnownFrom"); }
			set { SetRawValueNullable("plKnownFrom", "KnownFrom", value); }
		}

		// String property

		public string Comments {
			get { return GetRawValue<string>("plComments"); }
			set { SetRawValueString("plComments", "Comments", value); }
		}

		#endregion

		#region Collections


		/// <summary>
		/// The attribute declares plAggrSpecialtyDataObject as the item type, which matches the
		/// AggrID column those rows carry.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollection(typeof(plAggrSpecialtyDataObject))]
		public plAggrSpecialtyCollection Specialties {
			get {
				// Built only once. Parent, relation name and context are set before the first
				// return, so every later caller gets the same linked instance.
				if (_Specialties == null) {
					_Specialties = new plAggrSpecialtyCollection();
					_Specialties.ParentObject = this;
					_Specialties.RelationName = "plAggreementsplIDToplAggrSpecialtyplAggrIDRel";
					_Specialties.DataObjectContext = base.DataObjectContext;
				}

				return _Specialties;
			}	
		}

		#endregion

		#region Rules

		bool CheckNull_ID() {
			return !(ID == null);
		}

		bool CheckNull_Code() {
			return !(Code == null);
		}

		bool CheckNull_KnownFrom() {
			return KnownFrom != null;
		}

		/// <summary>
		/// Null passes here and is left to CheckNull_Code. A 20-character code passes and a
		/// 21-character code fails.
		/// </summary>
		bool CheckSize_Code() {
			if (Code != null && Code.Length > 20) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Description has no not-null rule, so only its length is checked: 255 characters pass and
		/// 256 fail.
		/// </summary>
		bool CheckSize_Description() {
			if (Description != null && Description.Length > 255) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Comments follow the same 255 rule as Description, and null is allowed.
		/// </summary>
		bool CheckSize_Comments() {
			if (Comments != null && Comments.Length > 255) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Presence rules come first, then size rules, after the inherited ones. Code therefore has
		/// two rules that report different messages.
		/// </summary>
		protected override List<DalreTix.Base.DataObjects.slRule> CreateRules() {

			List<DalreTix.Base.DataObjects.slRule> rules = base.CreateRules();
			
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("KnownFrom", "KnownFrom cannot be null", CheckNull_KnownFrom));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			rules.Add(new DalreTix.Base.DataObjects.SimpleRule("Comments", "Comments exceeds the maximum length assigned", CheckSize_Comments));

			return rules;
			}
			#endregion
		/// <summary>
		/// Only ID is set. Code and KnownFrom are left for the caller, and their not-null rules
		/// depend on the caller setting them.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
		}
		#region ServerFunctionsForClients
		
		/// <summary>
		/// Virtual so that a subtype can provide IDs another way. The result is the string form of
		/// the value from slSys.NewGuid.
		/// </summary>
		public virtual string NewGuid() {
			return DalreTix.Base.slSys.NewGuid().ToString();
		}

		#endregion
	}
}
