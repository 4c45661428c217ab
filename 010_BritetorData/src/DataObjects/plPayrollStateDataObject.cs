namespace Britetor.Data.DataObjects
{
	#region Using directives

	using System.Collections.Generic;

	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	#endregion

	/// <summary>
	/// Generated class representing data object for the plPayrollState table.
	/// </summary>

	public class plPayrollStateDataObject : slDataObject
	{

		#region Static members

		/// <summary>
		/// Values run from 1 to 5, so a raw 0 in plpState is not a member. No default is set in
		/// InitDefaultValues, so pState must be chosen before the null rule passes.
		/// </summary>
		public enum pStateEnum
		{
			/// <summary>
			/// 1.) plpState is set to value 1 (In payroll)
			/// </summary>
			InPayroll = 1,
			/// <summary>
			/// 2.) plpState is set to value 2 (Idle)
			/// </summary>
			Idle = 2,
			/// <summary>
			/// 3.) plpState is set to value 3 (Suspended)
			/// </summary>
			Suspended = 3,
			/// <summary>
			/// 4.) plpState is set to value 4 (Not in payroll)
			/// </summary>
			NotInPayroll = 4,
			/// <summary>
			/// 5.) plpState is set to value 5 (Other)
			/// </summary>
			Other = 5,
		} // pStateEnum

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the plPayrollStateDataObject class. 
		/// </summary>

		public plPayrollStateDataObject(System.Data.DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the ID value, using the underlying plID column in the plPayrollState table.
		/// </summary>
		///

		public string ID
		{
			get { return this.GetRawValue<string>("plID"); }
			set { this.SetRawValueString("plID", "ID", value); }
		}

		/// <summary>
		/// Gets or sets the revision number value, using the underlying plRevNum column in the plPayrollState table.
		/// </summary>
		///

		public int? RevNum
		{
			get { return this.GetRawValue<int?>("plRevNum"); }
			set { this.SetRawValueNullable<int>("plRevNum", "RevNum", value); }
		}

		/// <summary>
		/// Gets or sets the Code value, using the underlying plCode column in the plPayrollState table.
		/// </summary>
		///

		public string Code
		{
			get { return this.GetRawValue<string>("plCode"); }
			set { this.SetRawValueString("plCode", "Code", value); }
		}

		/// <summary>
		/// Gets or sets the Description value, using the underlying plDescription column in the plPayrollState table.
		/// </summary>
		///

		public string Description
		{
			get { return this.GetRawValue<string>("plDescription"); }
			set { this.SetRawValueString("plDescription", "Description", value); }
		}

		/// <summary>
		/// Gets or sets the State value, using the underlying plpState column in the plPayrollState table.
		/// </summary>
		///

		public pStateEnum? pState
		{
			get { return this.GetRawValueEnum<pStateEnum?>(typeof(pStateEnum), "plpState"); }
			set { this.SetRawValueNullable<pStateEnum>("plpState", "pState", value); }
		}

		/// <summary>
		/// Gets or sets the Reserved value, using the underlying plReserved column in the plPayrollState table.
		/// </summary>
		///

		public short? Reserved
		{
			get { return this.GetRawValue<short?>("plReserved"); }
			set { this.SetRawValueNullable<short>("plReserved", "Reserved", value); }
		}

		#endregion

		#region Rules

		private bool CheckNull_ID()
		{
			return this.ID != null;
		} // CheckNull_ID


		private bool CheckNull_RevNum()
		{
			return this.RevNum.HasValue;
		} // CheckNull_RevNum


		private bool CheckNull_Code()
		{
			return this.Code != null;
		} // CheckNull_Code


		private bool CheckNull_pState()
		{
			return this.pState.HasValue;
		} // CheckNull_pState


		private bool CheckNull_Reserved()
		{
			return this.Reserved.HasValue;
		} // CheckNull_Reserved


		/// <summary>
		/// A null Code passes here; its absence is checked separately by CheckNull_Code, and this
		/// rule enforces the 15-character limit.
		/// </summary>
		private bool CheckSize_Code()
		{
			return this.Code == null || this.Code.Length <= 15;
		} // CheckSize_Code


		private bool CheckSize_Description()
		{
			return this.Description == null || this.Description.Length <= 100;
		} // CheckSize_Description

		/// <summary>
		/// Creates validation rules for this data object.
		/// </summary>

		protected override List<slRule> CreateRules()
		{
			// Required fields are ID, RevNum, Code, pState and Reserved. Of these, Code and pState
			// get no default in InitDefaultValues, so they must be set before the rules pass.
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", this.CheckNull_ID));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", this.CheckNull_RevNum));
			rules.Add(new SimpleRule("Code", "Code cannot be null", this.CheckNull_Code));
			rules.Add(new SimpleRule("pState", "State cannot be null", this.CheckNull_pState));
			rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", this.CheckNull_Reserved));
			rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", this.CheckSize_Code));
			// Description is optional and only limited to 100 characters.
			rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", this.CheckSize_Description));
			return rules;
		} // CreateRules

		#endregion

		#region Default values

		/// <summary>
		/// Reserved is required by CheckNull_Reserved, so it starts at 0 here; pState and Code are
		/// left for the caller to set.
		/// </summary>
		public override void InitDefaultValues()
		{
			this.ID = this.NewGuid();
			this.RevNum = 1;
			this.Reserved = 0;
		} // InitDefaultValues


		/// <summary>
		/// Virtual so a subclass can supply identifiers of its own; InitDefaultValues always takes
		/// the ID through this method.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		} // NewGuid

		#endregion
	} // plPayrollStateDataObject

} // Britetor.Data.DataObjects
