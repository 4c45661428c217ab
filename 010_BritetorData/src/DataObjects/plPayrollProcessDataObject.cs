/*
 * Represents a payroll process row: key, code, description, revision, a ProcessEnum value, a
 * reserved number and a short report code. Each property reads and writes its named column through
 * the slDataObject base. CreateRules builds nine SimpleRule entries, six presence checks and three
 * length checks. A null value passes its length check and is left to the matching presence rule.
 * InitDefaultValues sets the key, revision 1 and Reserved 0. Code, Process and RepCode are
 * required but not defaulted, so a new record fails three rules until the caller fills them.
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
	/// DataObject Name: plPayrollProcessDataObject
	/// Table Name: pxpayrollprocess
	/// Table ID: plVR
	///  Generated on : 04/07/2014 15:34:49
	///
	/// </summary>
	public class plPayrollProcessDataObject : slDataObject
	{
		/// <summary>
		/// No local state is declared, so the properties act on the row held by the base.
		/// </summary>
		public plPayrollProcessDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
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
        /// Process
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plProcess", "plProcess", "Process", StringSize = 0, SortGroup = "P")]
		public plPayrollProcessDataObject.ProcessEnum? Process 
        { 
            // The enum type is passed as an argument alongside the nullable ProcessEnum? generic
            // parameter. A null Process fails CheckNull_Process.
            get { return GetRawValueEnum<plPayrollProcessDataObject.ProcessEnum?>(typeof(ProcessEnum), "plProcess"); }
            set { SetRawValueNullable<plPayrollProcessDataObject.ProcessEnum>("plProcess", "Process", value); }
        }

        /// <summary>
        /// Reserved
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plReserved", "plReserved", "Reserved", StringSize = 0, SortGroup = "P")]
		public System.Int16? Reserved 
        { 
            get { return GetRawValue<System.Int16?>("plReserved"); }
            // Reserved is required, and InitDefaultValues writes 0 so that a new record passes its
            // null rule.
            set { SetRawValueNullable<System.Int16>("plReserved", "Reserved", value); }
        }

        /// <summary>
        /// Report Code
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plRepCode", "plRepCode", "RepCode", StringSize = 5, SortGroup = "P")]
		public string RepCode 
        { 
            get { return GetRawValue<string>("plRepCode"); }
            // RepCode is both required and capped at 5 characters, the tightest string limit in
            // this class.
            set { SetRawValueString("plRepCode", "RepCode", value); }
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

        private bool CheckNull_Process()
        {
            return ( this.Process.HasValue );
        }

        private bool CheckNull_Reserved()
        {
            // The cast to int? keeps the null test intact, so 0 passes and only a missing value
            // fails.
            return (int?) this.Reserved != null;
        }

        private bool CheckNull_RepCode()
        {
            return ( this.RepCode != null );
        }

        private bool CheckSize_Code()
        {
            // A null Code passes here and is caught by CheckNull_Code instead. A 15-character code
            // passes and a 16-character code fails.
            return (this.Code == null || this.Code.Length <= 15);
        }

        private bool CheckSize_Description()
        {
            return (this.Description == null || this.Description.Length <= 100);
        }

        private bool CheckSize_RepCode()
        {
            // A 5-character RepCode passes and a 6-character one fails. A null RepCode is left to
            // CheckNull_RepCode.
            return (this.RepCode == null || this.RepCode.Length <= 5);
        }

		protected override List<slRule> CreateRules()
		{
			// Base rules stay first, and the nine local rules are appended in the order below.
			List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("Process", "Process cannot be null", CheckNull_Process));
            rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
            rules.Add(new SimpleRule("RepCode", "Report code cannot be null", CheckNull_RepCode));
            // Code and RepCode each have two rules. A null value fails only the presence rule, and
            // an overlong one fails only the length rule.
            rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
            rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
            rules.Add(new SimpleRule("RepCode", "RepCode exceeds the maximum length assigned", CheckSize_RepCode));

            return rules;
		}
		#endregion Integrity Check Rules

		#region Init Default Values and key 

        public override void InitDefaultValues()
        {
			// The key comes from the overridable NewGuid. Code, Process and RepCode are left for
			// the caller to set.
			this.ID = NewGuid();
			this.RevNum = 1;
			this.Reserved = 0;
        }

        public virtual string NewGuid()
        {
            // Returns the string form of slSys.NewGuid for the 36-character plID column.
            return slSys.NewGuid().ToString();
        }

		#endregion Init Default Values and key 

		#region Enums for the DataObjects

		/// <summary>
		/// Members are numbered 1 to 5, with no zero member.
		/// </summary>
		public enum ProcessEnum
		{
			/// <summary>
            /// Clearance
			/// </summary>
			Clearance = 1,

			/// <summary>
            /// Adv.Payment
			/// </summary>
			AdvPayment = 2,

			/// <summary>
            /// Budget
			/// </summary>
			Budget = 3,

			/// <summary>
            /// Forecast
			/// </summary>
			Forecast = 4,

			/// <summary>
            /// Net-to-Gross
			/// </summary>
			NetToGross = 5,

		}

		#endregion Enums for the DataObjects

	}

}
