namespace Britetor.Data.DataObjects 
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;


	/// <summary>
	/// Fields (FITF) defining the wage types used in wage cards.
	/// </summary>
	public class plWageDefDataObject : slDataObject
	{
        #region Enums

        /// <summary>
        /// Stored as 0 or 1 in plIsSystem, which matches the Min 0 and Max 1 range documented on
        /// IsSystem.
        /// </summary>
        public enum IsSystemEnum
        {
            No = 0,
            Yes = 1
        }

        #endregion

		public plWageDefDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}

		/// <summary>
		/// Field definition identifier.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string ID
		{
			get { return base.GetRawValue<string>("plID"); }
			set { base.SetRawValueString("plID", "ID", value); }
		}

		/// <summary>
		/// Field definition code.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string Code
		{
			get { return base.GetRawValue<string>("plCode"); }
			set { base.SetRawValueString("plCode", "Code", value); }
		}

		/// <summary>
		/// Field definition description.
		/// </summary>
		public string Description
		{
			get { return base.GetRawValue<string>("plDescription"); }
			set { base.SetRawValueString("plDescription", "Description", value); }
		}

		/// <summary>
		/// Entry number in the HIS formulary to which the definition corresponds.
		/// </summary>
		/// <remarks>Used only for system wages and default constitution wage concepts.</remarks>
		public string FideIDHours
		{
			get { return base.GetRawValue<string>("plFideIDHours"); }
			set { base.SetRawValueString("plFideIDHours", "FideIDHours", value); }
		}

		/// <summary>
		/// Entry number in the HIS formulary to which the definition corresponds.
		/// </summary>
		/// <remarks>Used only for system wages and default constitution wage concepts.</remarks>
		public string FideIDDays
		{
			get { return base.GetRawValue<string>("plFideIDDays"); }
			set { base.SetRawValueString("plFideIDDays", "FideIDDays", value); }
		}

		/// <summary>
		/// Entry number in the HIS formulario to which the definition corresponds to.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string FideIDMoney
		{
			get { return base.GetRawValue<string>("plFideIDMoney"); }
			set { base.SetRawValueString("plFideIDMoney", "FideIDMoney", value); }
		}

		/// <summary>
		/// Revision number.
		/// </summary>
		/// <value>Cannot be null.</value> 
		/// <remarks>Default value: 1
		///Min = 1</remarks>
		public int? RevNum
		{
			get { return base.GetRawValue<int?>("plRevNum"); }
			set { base.SetRawValueNullable<int>("plRevNum", "RevNum", value); }
		}

		/// <summary>
		/// Reserved field.
		/// </summary>
		/// <value>Cannot be null.</value> 
		/// <remarks>Default value: 0
		///Min = 0
		///Max = 1</remarks>
		public short? Reserved
		{
			get { return base.GetRawValue<short?>("plReserved"); }
			set { base.SetRawValueNullable<short>("plReserved", "Reserved", value); }
		}

		/// <summary>
		/// Enable this check box if the wage shows a shared gross pay.
		/// </summary>
		/// <remarks>Default value: 0
		///Min = 0
		///Max = 1</remarks>
		public short? SharedWages
		{
			get { return base.GetRawValue<short?>("plSharedWages"); }
			set { base.SetRawValueNullable<short>("plSharedWages", "SharedWages", value); }
		}

		/// <summary>
		/// Entry number of the validity start date.
		/// </summary>
		/// <remarks>Used only for system wages and default constitution wage concepts.</remarks>
		public string FideIDFromDate
		{
			get { return base.GetRawValue<string>("plFideIDFromDate"); }
			set { base.SetRawValueString("plFideIDFromDate", "FideIDFromDate", value); }
		}

		/// <summary>
		/// Entry number of the Validity end date.
		/// </summary>
		/// <remarks>Used only for system wages and default constitution wage concepts.</remarks>
		public string FideIDToDate
		{
			get { return base.GetRawValue<string>("plFideIDToDate"); }
			set { base.SetRawValueString("plFideIDToDate", "FideIDToDate", value); }
		}

		/// <summary>
		/// Enable this check box if the entry is a system record.
		/// </summary>
		/// <value>Cannot be null.</value> 
		/// <remarks>Default value: 0
		///Min = 0
		///Max = 1</remarks>
		public IsSystemEnum? IsSystem
		{
			// The enum getter takes the enum type explicitly because the target is the nullable
			// IsSystemEnum?.
			get { return base.GetRawValueEnum<IsSystemEnum?>(typeof(IsSystemEnum), "plIsSystem"); }
			set { base.SetRawValueNullable<IsSystemEnum>("plIsSystem", "IsSystem", value); }
		}

		/// <summary>
		/// Enable this check box if wages with no payment of social security charges.
		/// </summary>
		/// <remarks>Default value: 0
		///Min = 0
		///Max = 1</remarks>
		public short? WithoutCharges
		{
			get { return base.GetRawValue<short?>("plWithoutCharges"); }
			set { base.SetRawValueNullable<short>("plWithoutCharges", "WithoutCharges", value); }
		}

		/// <summary>
		/// Entry number of field in the HIS formulary which defines its history.
		/// </summary>
		/// <remarks>Used only for system wages and default constitutionwage concepts.</remarks>
		public string FideIDHis
		{
			get { return base.GetRawValue<string>("plFideIDHis"); }
			set { base.SetRawValueString("plFideIDHis", "FideIDHis", value); }
		}

		private Boolean CheckNull_ID()
		{
			return this.ID != null;
		}

		private Boolean CheckNull_Code()
		{
			return this.Code != null;
		}

		/// <summary>
		/// FideIDMoney is the only one of the FideID entries that is required; the hours, days,
		/// date and history entries may stay null.
		/// </summary>
		private Boolean CheckNull_FideIDMoney()
		{
			return this.FideIDMoney != null;
		}

		private Boolean CheckNull_RevNum()
		{
			return this.RevNum != null;
		}

		private Boolean CheckNull_Reserved()
		{
			return this.Reserved != null;
		}

		private Boolean CheckNull_IsSystem()
		{
			return this.IsSystem != null;
		}

		private Boolean CheckNull_WithoutCharges()
		{
			return this.WithoutCharges != null;
		}

		/// <summary>
		/// The code length limit here is 15, lower than the 50 allowed for wage kind codes.
		/// </summary>
		private Boolean CheckSize_Code()
		{
			return this.Code == null || this.Code.Length <= 15;
		}

		private Boolean CheckSize_Description()
		{
			return this.Description == null || this.Description.Length <= 100;
		}

		/// <summary>
		/// Reserved, RevNum, IsSystem and WithoutCharges are checked only for null. Their
		/// documented ranges, such as 0 to 1 or a minimum of 1, are not enforced by these rules.
		/// SharedWages has a default but no null rule.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			var list = base.CreateRules();
			list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
			list.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(this.CheckNull_Code)));
			list.Add(new SimpleRule("FideIDMoney", "Field definition representing money cannot be null", new SimpleRuleDelegate(this.CheckNull_FideIDMoney)));
			list.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(this.CheckNull_RevNum)));
			list.Add(new SimpleRule("Reserved", "Reserved cannot be null", new SimpleRuleDelegate(this.CheckNull_Reserved)));
			list.Add(new SimpleRule("IsSystem", "System record cannot be null", new SimpleRuleDelegate(this.CheckNull_IsSystem)));
			list.Add(new SimpleRule("WithoutCharges", "Wages without charges cannot be null", new SimpleRuleDelegate(this.CheckNull_WithoutCharges)));
			list.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Code)));
			list.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Description)));
			return list;
		}

		/// <summary>
		/// These defaults fill every required field except Code and FideIDMoney, so a new record
		/// still fails validation until the caller sets those two.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RevNum = 1;
			Reserved = 0;
			SharedWages = 0;
			IsSystem = IsSystemEnum.No;
			WithoutCharges = 0;
		}

		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}


}
