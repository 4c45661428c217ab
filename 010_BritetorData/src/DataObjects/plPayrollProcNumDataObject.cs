/*
 * Wraps a row that holds only a key and a process number, exposing both as properties backed by
 * named columns through the slDataObject base. Both are required by its rules, but
 * InitDefaultValues sets only the key. ProcessNum must therefore be assigned before the record
 * validates.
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
	/// DataObject Name: plPayrollProcNumDataObject
	/// Table Name: pxpayrollprocnum
	/// Table ID: plVS
	///  Generated on : 04/07/2014 15:34:59
	///
	/// </summary>
	public class plPayrollProcNumDataObject : slDataObject
	{
		/// <summary>
		/// All values live in the row given to the base.
		/// </summary>
		public plPayrollProcNumDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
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
        /// Process Number
        /// </summary>
        /// <returns></returns>		
        [TableColumn( "plProcessNum", "plProcessNum", "ProcessNum", StringSize = 0, SortGroup = "P")]
		public System.Int32? ProcessNum 
        { 
            get { return GetRawValue<System.Int32?>("plProcessNum"); }
            // There is no default and no range rule, so any Int32 passes as long as a value is
            // present.
            set { SetRawValueNullable<System.Int32>("plProcessNum", "ProcessNum", value); }
        }
		#endregion Columns

		#region Integrity Check Rules

        private bool CheckNull_ID()
        {
            return ( this.ID != null );
        }

        private bool CheckNull_ProcessNum()
        {
            return ( this.ProcessNum.HasValue );
        }

		protected override List<slRule> CreateRules()
		{
			// Base rules come first, followed by the two null checks.
			List<slRule> rules = base.CreateRules();

            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("ProcessNum", "Process number cannot be null", CheckNull_ProcessNum));

            return rules;
		}
		#endregion Integrity Check Rules

		#region Init Default Values and key 

        public override void InitDefaultValues()
        {
			// Only the key is defaulted, so ProcessNum stays null until a caller sets it.
			this.ID = NewGuid();
        }

        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }

		#endregion Init Default Values and key 

	}

}
