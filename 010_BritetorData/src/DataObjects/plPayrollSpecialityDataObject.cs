namespace Britetor.Data.DataObjects
{
	#region Using directives

	using System.Collections.Generic;

	using DalreTix.Base;
	using DalreTix.Base.DataObjects;

	#endregion

	/// <summary>
	/// Generated class representing data object for the plPayrollSpeciality table.
	/// </summary>

	public class plPayrollSpecialityDataObject : slDataObject
	{

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the plPayrollSpecialityDataObject class. 
		/// </summary>

		public plPayrollSpecialityDataObject(System.Data.DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the ID value, using the underlying plID column in the plPayrollSpeciality table.
		/// </summary>
		///

		public string ID
		{
			get { return this.GetRawValue<string>("plID"); }
			set { this.SetRawValueString("plID", "ID", value); }
		}

		/// <summary>
		/// Gets or sets the RevNum value, using the underlying plRevNum column in the plPayrollSpeciality table.
		/// </summary>
		///

		public int? RevNum
		{
			get { return this.GetRawValue<int?>("plRevNum"); }
			set { this.SetRawValueNullable<int>("plRevNum", "RevNum", value); }
		}

		/// <summary>
		/// Gets or sets the Code value, using the underlying plCode column in the plPayrollSpeciality table.
		/// </summary>
		///

		public string Code
		{
			get { return this.GetRawValue<string>("plCode"); }
			set { this.SetRawValueString("plCode", "Code", value); }
		}

		/// <summary>
		/// Gets or sets the Description value, using the underlying plDescription column in the plPayrollSpeciality table.
		/// </summary>
		///

		public string Description
		{
			get { return this.GetRawValue<string>("plDescription"); }
			set { this.SetRawValueString("plDescription", "Description", value); }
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


		/// <summary>
		/// Null passes here, so this rule only enforces the 15-character limit; the rule for a
		/// missing Code is CheckNull_Code.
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
			// Code gets two separate rules, one for presence and one for length, so a long Code
			// and a missing Code report different messages.
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", this.CheckNull_ID));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", this.CheckNull_RevNum));
			rules.Add(new SimpleRule("Code", "Code cannot be null", this.CheckNull_Code));
			rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", this.CheckSize_Code));
			// Description is optional and only limited to 100 characters.
			rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", this.CheckSize_Description));
			return rules;
		} // CreateRules

		#endregion

		#region Default values

		/// <summary>
		/// Only ID and RevNum are seeded, so Code must be set before the rules pass.
		/// </summary>
		public override void InitDefaultValues()
		{
			this.ID = this.NewGuid();
			this.RevNum = 1;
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
	} // plPayrollSpecialityDataObject

} // Britetor.Data.DataObjects
