/*
 * Models a header record with a code, description, KnownFrom date and comments, and exposes its
 * detail rows through a PointDet collection tied to it by a named relation. The collection is
 * built lazily on first read, cached in _PointDet, and shares this object's DataObjectContext.
 * CreateRules adds not-null checks on ID, Code and KnownFrom, plus length caps of 20 on Code and
 * 255 on Description and Comments. InitDefaultValues sets only ID.
 */
using System;
using System.Collections.Generic;

namespace Britetor.Data.DataObjects {
	public class plAdminPointDataObject : DalreTix.Base.DataObjects.slDataObject {

		/// <summary>
		/// Child collection cache. It stays null until PointDet is first read and is then reused
		/// for the life of this object.
		/// </summary>
		private plPointsDetCollection _PointDet;

		public plAdminPointDataObject(System.Data.DataRow row, DalreTix.Base.DataObjects.slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }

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
		/// The attribute names plPointsDetDataObject as the item type of the collection.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollection(typeof(plPointsDetDataObject))]
		public plPointsDetCollection PointDet {
			get {
				// Created once. Parent, relation name and context are all assigned before the
				// instance is returned, so every later read gets the same collection with the same
				// links.
				if (_PointDet == null) {
					_PointDet = new plPointsDetCollection();
					_PointDet.ParentObject = this;
					_PointDet.RelationName = "plAdminPointplIDToplPointsDetplAdpoIDRel";
					_PointDet.DataObjectContext = base.DataObjectContext;
				}

				return _PointDet;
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
		/// 21-character one fails.
		/// </summary>
		bool CheckSize_Code() {
			if (Code != null && Code.Length > 20) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Description and Comments share the 255 cap: 255 characters pass and 256 fail, while null
		/// passes because neither has a not-null rule.
		/// </summary>
		bool CheckSize_Description() {
			if (Description != null && Description.Length > 255) {
				return false;
			}
			return true;
		}

		bool CheckSize_Comments() {
			if (Comments != null && Comments.Length > 255) {
				return false;
			}
			return true;
		}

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
		/// Only ID is filled. Code and KnownFrom are left to the caller, so their not-null rules
		/// fail until the caller sets them.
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
