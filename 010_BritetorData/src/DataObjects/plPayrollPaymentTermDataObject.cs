/*
 * Maps a row of payroll payment terms to typed properties (ID, Code, Description, RevNum and a
 * Kind enum), each read and written through the slDataObject base by column name. CreateRules
 * lists the record's validity checks as SimpleRule entries that point at private boolean methods.
 * InitDefaultValues gives a new record a GUID key, revision 1 and the Cash kind. Among the
 * required columns, that leaves only Code for the caller to fill.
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
	/// DataObject Name: plPayrollPaymentTermDataObject
	/// Table Name: pxpayrollpaymnttrm
	/// Table ID: plTZ
	///  Generated on : 04/07/2014 15:34:38
	///
	/// </summary>
	public class plPayrollPaymentTermDataObject : slDataObject
	{
		/// <summary>
		/// All state lives in the row passed to the base, and no fields are declared here.
		/// </summary>
		public plPayrollPaymentTermDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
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
        /// Code
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plCode", "plCode", "Code", StringSize = 15, SortGroup = "P")]
		public string Code 
        { 
            get { return GetRawValue<string>("plCode"); }
            // Code is required and capped at 15 characters by two separate rules in CreateRules.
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
        /// Kind
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plKind", "plKind", "Kind", StringSize = 0, SortGroup = "P")]
		public plPayrollPaymentTermDataObject.KindEnum? Kind 
        { 
            // The enum type is passed alongside the nullable KindEnum? generic argument. A null
            // Kind fails CheckNull_Kind.
            get { return GetRawValueEnum<plPayrollPaymentTermDataObject.KindEnum?>(typeof(KindEnum), "plKind"); }
            set { SetRawValueNullable<plPayrollPaymentTermDataObject.KindEnum>("plKind", "Kind", value); }
        }
		#endregion Columns

		#region Integrity Check Rules

        private bool CheckNull_ID()
        {
            return ( this.ID != null );
        }

        private bool CheckNull_Code()
        {
            return ( this.Code != null );
        }

        private bool CheckNull_RevNum()
        {
            return ( this.RevNum.HasValue );
        }

        private bool CheckNull_Kind()
        {
            return ( this.Kind.HasValue );
        }

        private bool CheckSize_Code()
        {
            // Null passes here because presence is checked by CheckNull_Code. A 15-character code
            // passes and a 16-character code fails.
            return (this.Code == null || this.Code.Length <= 15);
        }

        private bool CheckSize_Description()
        {
            // Description has no null rule, so it is optional, and only a length above 100 fails.
            return (this.Description == null || this.Description.Length <= 100);
        }

		protected override List<slRule> CreateRules()
		{
			// Base rules come first, and the six rules added here follow in order.
			List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Kind", "Kind cannot be null", CheckNull_Kind));
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));

            return rules;
		}
		#endregion Integrity Check Rules

		#region Init Default Values and key 

        public override void InitDefaultValues()
        {
			// The ID comes from the overridable NewGuid. Description is left unset because it has
			// no null rule.
			this.ID = NewGuid();
			this.RevNum = 1;
			// With Cash as the default kind, Code is the only required column still null after
			// initialization, until a caller clears another one.
			this.Kind = KindEnum.Cash;
        }

        public virtual string NewGuid()
        {
            // Returns the string form of slSys.NewGuid. A 36-character hyphenated GUID fits the
            // plID StringSize of 36.
            return slSys.NewGuid().ToString();
        }

		#endregion Init Default Values and key 

		#region Enums for the DataObjects

		/// <summary>
		/// Members run from 1 to 4 with no zero member. PromissoryNote is described as P.N. in its
		/// summary.
		/// </summary>
		public enum KindEnum
		{
			/// <summary>
            /// Cash
			/// </summary>
			Cash = 1,

			/// <summary>
            /// P.N.
			/// </summary>
			PromissoryNote = 2,

			/// <summary>
            /// Bank Deposit
			/// </summary>
			BankDeposit = 3,

			/// <summary>
            /// Other
			/// </summary>
			Other = 4,

		}

		#endregion Enums for the DataObjects

	}

}
