/*
 * Holds one payroll position row behind four typed properties: ID, revision number, code and
 * description. Each property is read and written by column name through the slDataObject base.
 * CreateRules supplies the null and length checks that the base evaluates. InitDefaultValues fills
 * the key and revision, so Code is the only required column left for the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	///
	/// DataObject Name: plPayrollPositionDataObject
	/// Table Name: pxpayrollpos
	/// Table ID: plU6
	///  Generated on : 04/07/2014 15:35:02
	///
	/// </summary>
	public class plPayrollPositionDataObject : slDataObject
	{
		/// <summary>
		/// No local fields are declared, so every property goes through the row held by the base.
		/// </summary>
		public plPayrollPositionDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
		{
		}

		#region Columns

        /// <summary>
        /// ID
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plID", "plID", "ID", StringSize = 36, SortGroup = "P")]
		public string ID 
        { 
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }

        /// <summary>
        /// Revision Number
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plRevNum", "plRevNum", "RevNum", StringSize = 0, SortGroup = "P")]
		public System.Int32? RevNum 
        { 
            get { return GetRawValue<System.Int32?>("plRevNum"); }
            set { SetRawValueNullable<System.Int32>("plRevNum", "RevNum", value); }
        }

        /// <summary>
        /// Code
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plCode", "plCode", "Code", StringSize = 50, SortGroup = "P")]
		public string Code 
        { 
            // Code here allows 50 characters, wider than the 15 used by the payment kind, payment
            // term and process objects. The StringSize here and the limit in CheckSize_Code must
            // stay in step.
            get { return GetRawValue<string>("plCode"); }
            set { SetRawValueString("plCode", "Code", value); }
        }

        /// <summary>
        /// Description
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plDescription", "plDescription", "Description", StringSize = 100, SortGroup = "P")]
		public string Description 
        { 
            get { return GetRawValue<string>("plDescription"); }
            set { SetRawValueString("plDescription", "Description", value); }
        }
		#endregion Columns

		#region Integrity Check Rules

        private bool CheckNull_ID()
        {
            return ( this.ID != null );
        }

        private bool CheckNull_RevNum()
        {
            return ( this.RevNum.HasValue );
        }

        private bool CheckNull_Code()
        {
            return ( this.Code != null );
        }

        private bool CheckSize_Code()
        {
            // A null Code passes here, and CheckNull_Code reports it instead. A 50-character code
            // passes and a 51-character code fails.
            return (this.Code == null || this.Code.Length <= 50);
        }

        private bool CheckSize_Description()
        {
            // Description is optional: null passes, and only more than 100 characters fails.
            return (this.Description == null || this.Description.Length <= 100);
        }

		protected override List<slRule> CreateRules()
		{
			// Local rules are appended after whatever the base returns.
			List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));

            return rules;
		}
		#endregion Integrity Check Rules

		#region Init Default Values and key 

        public override void InitDefaultValues()
        {
			// A new record gets a GUID key from the virtual NewGuid and revision 1. Code and
			// Description stay unset.
			this.ID = NewGuid();
			this.RevNum = 1;
        }

        public virtual string NewGuid()
        {
            // Returns the string form of slSys.NewGuid, which is stored as the plID key.
            return slSys.NewGuid().ToString();
        }

		#endregion Init Default Values and key 

	}

}
