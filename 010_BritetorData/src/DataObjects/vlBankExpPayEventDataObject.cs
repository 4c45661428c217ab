/*
 * Wraps one DataRow as a payment-event record whose seven properties read and write "pl"-prefixed
 * columns through the slDataObject base, passing the property name beside each column name.
 * CreateRules adds to the base rule list one null rule per property plus length caps on Code and
 * Description; each rule pairs a property name and message with a predicate that returns true when
 * the value passes. InitDefaultValues fills ID and Selected, so after it runs the other five
 * properties still have to be set before every null rule passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	public class vlBankExpPayEventDataObject : slDataObject
	{
		/// <summary>
		/// The class keeps no fields of its own, so every property value lives behind the base
		/// accessors.
		/// </summary>
		public vlBankExpPayEventDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}

		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
        }

		public string BankExID
		{
			get { return GetRawValue<string>("plBankExID"); }
			set { SetRawValueString("plBankExID", "BankExID", value); }
        }

		public string PaevID
		{
			get { return GetRawValue<string>("plPaevID"); }
			set { SetRawValueString("plPaevID", "PaevID", value); }
        }

		public string Code
		{
			get { return GetRawValue<string>("plCode"); }
			set { SetRawValueString("plCode", "Code", value); }
        }

		public string Description
		{
			get { return GetRawValue<string>("plDescription"); }
			set { SetRawValueString("plDescription", "Description", value); }
        }

		public DateTime? PaymentDate
		{
			get { return GetRawValue<DateTime?>("plPaymentDate"); }
			set { SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value); }
        }

		public short? Selected
		{
			get { return GetRawValue<short?>("plSelected"); }
			set { SetRawValueNullable<short>("plSelected", "Selected", value); }
        }

        private bool CheckNull_ID()
        {
            return (ID != null);
        }

        private bool CheckNull_BankExID()
        {
            return (BankExID != null);
        }

        private bool CheckNull_PaevID()
        {
            return (PaevID != null);
        }

        private bool CheckNull_Code()
        {
            return (Code != null);
        }

        private bool CheckNull_Description()
        {
            return (Description != null);
        }

        private bool CheckNull_PaymentDate()
        {
            return (PaymentDate != null);
        }

        private bool CheckNull_Selected()
        {
            return (Selected != null);
        }

        /// <summary>
        /// Null passes here, so a missing Code is reported only by its null rule and not also as
        /// too long; a Code of 20 characters passes, 21 fails.
        /// </summary>
        private bool CheckSize_Code() 
        { 
            return (Code == null || Code.Length <= 20) ; 
        } 

        private bool CheckSize_Description() 
        { 
            return (Description == null || Description.Length <= 100) ; 
        } 

        /// <summary>
        /// Base rules stay first in the list; Code and Description each get two entries under the
        /// same property name, a null check followed by a length check.
        /// </summary>
        protected override List<slRule> CreateRules()
		{
			List<slRule> result = base.CreateRules();

			result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("BankExID", "BankExID cannot be null", CheckNull_BankExID));
			result.Add(new SimpleRule("PaevID", "Payroll event cannot be null", CheckNull_PaevID));
			result.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			result.Add(new SimpleRule("Description", "Description cannot be null", CheckNull_Description));
			result.Add(new SimpleRule("PaymentDate", "Payment date cannot be null", CheckNull_PaymentDate));
			result.Add(new SimpleRule("Selected", "Selected cannot be null", CheckNull_Selected));
			result.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			result.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			return result;
		}

		public override void InitDefaultValues()
		{
			// ID comes from the overridable NewGuid, and Selected starts at 0 rather than null, so
			// both meet their null rules without any input from the caller.
			ID = NewGuid();
			Selected = 0;
		}

		/// <summary>
		/// Virtual, so a subclass can replace how IDs are made; it returns the result of
		/// slSys.NewGuid converted to a string.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

	}
}
