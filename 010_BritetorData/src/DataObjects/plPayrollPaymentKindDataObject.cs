/*
 * Wraps one DataRow of payroll payment kinds as a typed object. Each column is exposed through a
 * property that reads and writes the row by column name via the slDataObject base. Validation is
 * declared in CreateRules as a list of SimpleRule entries, each pairing a property name and a
 * message with a private check method, so the base can evaluate them against the current values.
 * InitDefaultValues fills the key, revision and reserved columns of a new record. Code and Kind
 * are required but not defaulted, so their null rules fail until a caller assigns them.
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
	/// DataObject Name: plPayrollPaymentKindDataObject
	/// Table Name: pxpayrollpaymntkind
	/// Table ID: plTX
	///  Generated on : 04/07/2014 15:34:16
	///
	/// </summary>
	public class plPayrollPaymentKindDataObject : slDataObject
	{
		/// <summary>
		/// The row and context go straight to the base class. No fields are declared here, so every
		/// property read reflects the row's current contents.
		/// </summary>
		public plPayrollPaymentKindDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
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
            // The StringSize of 36 is the length of a standard hyphenated GUID string, 32 hex
            // digits plus 4 hyphens, which is the form InitDefaultValues stores through NewGuid.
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
            // The RevNum null rule checks HasValue on the value read back through the getter, so
            // clearing this property makes the record fail that rule.
            set { SetRawValueNullable<System.Int32>("plRevNum", "RevNum", value); }
        }

        /// <summary>
        /// Code
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plCode", "plCode", "Code", StringSize = 15, SortGroup = "P")]
		public string Code 
        { 
            get { return GetRawValue<string>("plCode"); }
            // Code is governed by two separate rules keyed to the same property name:
            // CheckNull_Code for presence and CheckSize_Code for the 15-character limit.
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

        /// <summary>
        /// Kind
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plKind", "plKind", "Kind", StringSize = 0, SortGroup = "P")]
		public plPayrollPaymentKindDataObject.KindEnum? Kind 
        { 
            // The enum type is passed as a runtime argument alongside the nullable generic
            // parameter KindEnum?.
            get { return GetRawValueEnum<plPayrollPaymentKindDataObject.KindEnum?>(typeof(KindEnum), "plKind"); }
            set { SetRawValueNullable<plPayrollPaymentKindDataObject.KindEnum>("plKind", "Kind", value); }
        }

        /// <summary>
        /// Reserved
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plReserved", "plReserved", "Reserved", StringSize = 0, SortGroup = "P")]
		public System.Int16? Reserved 
        { 
            // Reserved is only required to be present. InitDefaultValues sets it to 0 so that a
            // new record passes its null rule.
            get { return GetRawValue<System.Int16?>("plReserved"); }
            set { SetRawValueNullable<System.Int16>("plReserved", "Reserved", value); }
        }
		#endregion Columns

		#region Integrity Check Rules

        /// <summary>
        /// Each check returns true when the record satisfies that rule, and CreateRules wraps it in
        /// a SimpleRule.
        /// </summary>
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

        private bool CheckNull_Kind()
        {
            return ( this.Kind.HasValue );
        }

        private bool CheckNull_Reserved()
        {
            // Lifting the Int16? to int? and comparing with null behaves like Reserved.HasValue,
            // so a value of 0 passes and only a missing value fails.
            return (int?) this.Reserved != null;
        }

        private bool CheckSize_Code()
        {
            // A null Code passes this check because the missing value is reported by
            // CheckNull_Code. A 15-character code passes and a 16-character code fails.
            return (this.Code == null || this.Code.Length <= 15);
        }

        private bool CheckSize_Description()
        {
            // Description has no null rule, so null or any string of up to 100 characters is
            // accepted.
            return (this.Description == null || this.Description.Length <= 100);
        }

		protected override List<slRule> CreateRules()
		{
			// Starting from the base list keeps whatever rules the base class defines, and the
			// local rules are appended after them in the order shown.
			List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("Kind", "Payment kind cannot be null", CheckNull_Kind));
            rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
            // A null Code fails only the presence rule above, and an overlong Code fails only this
            // length rule.
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));

            return rules;
		}
		#endregion Integrity Check Rules

		#region Init Default Values and key 

        public override void InitDefaultValues()
        {
			// The key comes from the virtual NewGuid, so a subclass can change how IDs are
			// produced. Code, Description and Kind are left unset.
			this.ID = NewGuid();
			this.RevNum = 1;
			this.Reserved = 0;
        }

        /// <summary>
        /// Returns the string form of the value from slSys.NewGuid, for use as the plID key.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }

		#endregion Init Default Values and key 

		#region Enums for the DataObjects

		/// <summary>
		/// The members are numbered 1 to 4, and no member has the value 0.
		/// </summary>
		public enum KindEnum
		{
			/// <summary>
            /// Monthly Wage
			/// </summary>
			MonthlyWage = 1,

			/// <summary>
            /// Daily Wage
			/// </summary>
			DailyWage = 2,

			/// <summary>
            /// Hourly Wage
			/// </summary>
			HourlyWage = 3,

			/// <summary>
            /// Other
			/// </summary>
			Other = 4,

		}

		#endregion Enums for the DataObjects

	}

}
