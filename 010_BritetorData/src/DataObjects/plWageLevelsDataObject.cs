/*
 * Wraps one wage-levels data row as a typed object: each property reads or writes a "pl"-prefixed
 * column through the base class's raw-value helpers, and Levels exposes the child detail rows
 * through a named schema relation. CreateRules adds not-null and maximum-length checks on top of
 * the base list. InitDefaultValues fills in a fresh ID.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Strongly typed plWageLevels Data Object
	/// </summary>
	public class plWageLevelsDataObject : slDataObject
	{
		// Constructors
		public plWageLevelsDataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}
		
		public string ID
		{
			get {
				return GetRawValue<string>("plID");
			}
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
		
		public string Code
		{
			get {
				return GetRawValue<string>("plCode");
			}
			set {
				SetRawValueString("plCode", "Code", value);
			}
		}
		
		public string Description
		{
			get {
				return GetRawValue<string>("plDescription");
			}
			set {
				SetRawValueString("plDescription", "Description", value);
			}
		}
		
		public DateTime? KnownFrom
		{
			get {
				return GetRawValue<DateTime?>("plKnownFrom");
			}
			set {
				SetRawValueNullable<DateTime>("plKnownFrom", "KnownFrom", value);
			}
		}
		
		public string Comments
		{
			get {
				return GetRawValue<string>("plComments");
			}
			set {
				SetRawValueString("plComments", "Comments", value);
			}
		}
		
		/// <summary>
		/// Backing field for Levels; it stays null until the getter first runs.
		/// </summary>
		private plLevelsDetCollection _Levels;
		[slTypedCollection(typeof(plLevelsDetDataObject))]
		public plLevelsDetCollection Levels
		{
			// The collection is built on the first read and reused after that. Its parent,
			// relation name and the data object context current at that moment are set only once,
			// and every later read returns the same instance.
			get {
				if (_Levels == null) {
					_Levels = new plLevelsDetCollection();
					_Levels.ParentObject = this;
					// Name of the relation object on Schema
					_Levels.RelationName = "plWageLevelsplIDToplLevelsDetplWaleIDRel";
					_Levels.DataObjectContext = DataObjectContext;
				}
				return _Levels;
			}
		}
		
		// Rule functions
		private bool CheckNull_ID()
		{
			return (ID != null);
		}

		private bool CheckNull_Code()
		{
			return (Code != null);
		}

		private bool CheckNull_KnownFrom()
		{
			return (KnownFrom.HasValue);
		}

		
		// Size functions
		private bool CheckSize_Code()
		{
// may be null, otherwise smaller or equal to the max length
  return (Code == null || Code.Length <= 20);
		}
		
		/// <summary>
		/// Description has no null rule, so null passes here and the field is optional. A
		/// 255-character text passes and a 256-character text fails.
		/// </summary>
		private bool CheckSize_Description()
		{
// may be null, otherwise smaller or equal to the max length
  return (Description == null || Description.Length <= 255);
		}
		
		private bool CheckSize_Comments()
		{
// may be null, otherwise smaller or equal to the max length
  return (Comments == null || Comments.Length <= 255);
		}

		
		/// <summary>
		/// Appends to the base rule list rather than replacing it. Code gets two rules, and its
		/// length check passes on null, so a missing Code is reported only by its null rule. A
		/// 20-character Code passes and a 21-character Code fails.
		/// </summary>
		protected override List<slRule> CreateRules() {
			var result = base.CreateRules();
			
			result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			result.Add(new SimpleRule("KnownFrom", "KnownFrom cannot be null", CheckNull_KnownFrom));
			result.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			result.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			result.Add(new SimpleRule("Comments", "Comments exceeds the maximum length assigned", CheckSize_Comments));
		
			return result;
		}
		
		/// <summary>
		/// Only ID is set here, so right after this Code and KnownFrom still break their null rules
		/// until the caller assigns them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}
		
		/// <summary>
		/// Being virtual, a subclass can change how InitDefaultValues builds the ID; here it is the
		/// text form of slSys.NewGuid().
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
