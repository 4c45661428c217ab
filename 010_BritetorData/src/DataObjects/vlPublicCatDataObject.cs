using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	#region vlPublicCatDataObject
	/// <summary>
	/// vlPublicCatDataObject DataObject
	/// </summary>
	public  class vlPublicCatDataObject : slDataObject
	{
		/// <summary>
		/// Constructor class
		/// </summary>
        public vlPublicCatDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
		{
		}		

#region Class Properties

		/// <summary>
		/// ID
		/// </summary>
		public string ID
		{
            // Here the column name differs from the property: the row column is "plID" while rules
            // and setters use "ID". Renaming either side breaks the mapping.
            get { return this.GetRawValue<string>("plID"); }
            set { this.SetRawValueString("plID", "ID", value); }
		}
		/// <summary>
		/// Reference other Pilot Category record defining the superior node.
		/// </summary>
		public string ParentID
		{
            get { return this.GetRawValue<string>("plParentID"); }
            // ParentID has no rule, so it may be null; a node with no parent is accepted.
            set { this.SetRawValueString("plParentID", "ParentID", value); }
		}
		/// <summary>
		/// Code of the Pilot Category.
		/// </summary>
		public string Code
		{
            get { return this.GetRawValue<string>("plCode"); }
            // Code is required and limited to 50 chars.
            set { this.SetRawValueString("plCode", "Code", value); }
		}
		/// <summary>
		/// Code description.
		/// </summary>
		public string Description
		{
            get { return this.GetRawValue<string>("plDescription"); }
            // Description is required and limited to 250 chars.
            set { this.SetRawValueString("plDescription", "Description", value); }
		}
		/// <summary>
		/// Start date of use.
		/// </summary>
		public DateTime? KnownFrom
		{
            get { return this.GetRawValue<DateTime?>("plKnownFrom"); }
            // KnownFrom has no rule and may be null.
            set { this.SetRawValueNullable<DateTime>("plKnownFrom", "KnownFrom", value); }
		}

        private Boolean CheckNull_ID()
        {
            Boolean result = false;
            // Only null fails; an empty ID passes.
            result = (this.ID != null);
            return result;
        }

        private Boolean CheckNull_Code()
        {
            Boolean result = false;
            result = (this.Code != null);
            return result;
        }

        private Boolean CheckNull_Description()
        {
            Boolean result = false;
            result = (this.Description != null);
            return result;
        }

        private Boolean CheckSize_Code()
        {
            Boolean result = false;
            // Null passes so a missing code is reported only by its null rule; 50 chars passes, 51
            // fails.
            result = (this.Code == null || this.Code.Length <= 50);
            return result;
        }

        private Boolean CheckSize_Description()
        {
            Boolean result = false;
            // 250 chars passes, 251 fails; null is left to the null rule.
            result = (this.Description == null || this.Description.Length <= 250);
            return result;
        }

#endregion

		/// <summary>
		/// Create the business rules for the Data Object
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			// Rules are keyed by property name, not by the "pl" column name.
			List<slRule> result = base.CreateRules();
			result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			result.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
			result.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			result.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			return result;
		}

        /// <summary>
        /// Define which fields should be initialized to default value(s)
        /// </summary>
        public override void InitDefaultValues()
        {
        }

		/// <summary>
		/// Create identifier for a new row
		/// This method can be overrided
		/// </summary>
        public virtual string NewGuid()
        {
            // Virtual so a subclass can supply another identifier; returned as text for the string
            // ID.
            return slSys.NewGuid().ToString();
        }
	}
	#endregion

}
