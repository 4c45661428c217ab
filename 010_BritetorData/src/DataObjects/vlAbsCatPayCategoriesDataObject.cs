/*
 * Wraps one category-entry data row as a typed object over "pl"-prefixed columns. Its rule list
 * makes all six fields required and caps the length of Code and Description. InitDefaultValues
 * gives each new object an ID and a Selected value of zero.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Strongly typed vlAbsCatPayCategories Data Object
	/// </summary>
	public class vlAbsCatPayCategoriesDataObject : slDataObject
	{
		// Constructors
		public vlAbsCatPayCategoriesDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
		
		public string AbsCPayID
		{
			get {
				return GetRawValue<string>("plAbsCPayID");
			}
			set {
				SetRawValueString("plAbsCPayID", "AbsCPayID", value);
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
		
		/// <summary>
		/// A nullable short column that goes through the nullable helpers, so assigning null clears
		/// it.
		/// </summary>
		public short? Selected
		{
			get {
				return GetRawValue<short?>("plSelected");
			}
			set {
				SetRawValueNullable<short>("plSelected", "Selected", value);
			}
		}
		
		public string AbsCatID
		{
			get {
				return GetRawValue<string>("plAbsCatID");
			}
			set {
				SetRawValueString("plAbsCatID", "AbsCatID", value);
			}
		}
		
		// Rule functions
		private bool CheckNull_ID()
		{
			return (ID != null);
		}

		private bool CheckNull_AbsCPayID()
		{
			return (AbsCPayID != null);
		}

		private bool CheckNull_Code()
		{
			return (Code != null);
		}

		private bool CheckNull_Description()
		{
			return (Description != null);
		}

		/// <summary>
		/// Uses HasValue because Selected is a nullable short. A value of 0 counts as present, so
		/// only null fails.
		/// </summary>
		private bool CheckNull_Selected()
		{
			return (Selected.HasValue);
		}

		private bool CheckNull_AbsCatID()
		{
			return (AbsCatID != null);
		}

		
		// Size functions
		private bool CheckSize_Code()
		{
// may be null, otherwise smaller or equal to the max length
  return (Code == null || Code.Length <= 50);
		}
		
		/// <summary>
		/// Null passes here and is caught by the separate Description null rule instead. 250
		/// characters pass and 251 fail.
		/// </summary>
		private bool CheckSize_Description()
		{
// may be null, otherwise smaller or equal to the max length
  return (Description == null || Description.Length <= 250);
		}

		
		/// <summary>
		/// Null checks come first and length checks after them. Since the length checks pass on
		/// null, a missing Code or Description raises only its null rule, not both.
		/// </summary>
		protected override List<slRule> CreateRules() {
			var result = base.CreateRules();
			
			result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("AbsCPayID", "AbsCPayID cannot be null", CheckNull_AbsCPayID));
			result.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			result.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
			result.Add(new SimpleRule("Selected", "Selected cannot be null", CheckNull_Selected));
			result.Add(new SimpleRule("AbsCatID", "AbsCatID cannot be null", CheckNull_AbsCatID));
			result.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			result.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
		
			return result;
		}
		
		/// <summary>
		/// Selected is set to 0 so its null rule passes on a new object. AbsCPayID, Code,
		/// Description and AbsCatID stay null and fail their rules until they are assigned.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			Selected = 0;
		}
		
		/// <summary>
		/// Virtual, so a subclass can override how InitDefaultValues creates the ID.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
