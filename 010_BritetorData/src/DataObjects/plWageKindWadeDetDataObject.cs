namespace Britetor.Data.DataObjects 
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;


	/// <summary>
	/// Lines of the wage cards.
	/// </summary>
	public class plWageKindWadeDetDataObject : slDataObject
	{
		/// <summary>
		/// A line ties one wage kind (WakiID) to one wage definition (WadeID) at a given line
		/// number.
		/// </summary>
		public plWageKindWadeDetDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}

		/// <summary>
		/// Identifier.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string ID
		{
			get { return base.GetRawValue<string>("plID"); }
			set { base.SetRawValueString("plID", "ID", value); }
		}

		/// <summary>
		/// Wage kind identifier.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string WakiID
		{
			get { return base.GetRawValue<string>("plWakiID"); }
			set { base.SetRawValueString("plWakiID", "WakiID", value); }
		}

		/// <summary>
		/// Field identifier.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string WadeID
		{
			get { return base.GetRawValue<string>("plWadeID"); }
			set { base.SetRawValueString("plWadeID", "WadeID", value); }
		}

		/// <summary>
		/// Line number.
		/// </summary>
		/// <value>Cannot be null.</value> 
		/// <remarks>Min = 1</remarks>
		public int? Linenum
		{
			get { return base.GetRawValue<int?>("plLinenum"); }
			set { base.SetRawValueNullable<int>("plLinenum", "Linenum", value); }
		}

		/// <summary>
		/// Right for employees' external estimate.
		/// </summary>
		/// <value>Cannot be null.</value> 
		/// <remarks>Default value: 0
		///Min = 0
		///Max = 1</remarks>
		public short? RightForEEE
		{
			get { return base.GetRawValue<short?>("plRightForEEE"); }
			set { base.SetRawValueNullable<short>("plRightForEEE", "RightForEEE", value); }
		}

		/// <summary>
		/// Right for pensions reduction for mothers.
		/// </summary>
		/// <value>Cannot be null.</value> 
		/// <remarks>Default value: 0
		///Min = 0
		///Max = 1</remarks>
		public short? RightForPensReduct
		{
			get { return base.GetRawValue<short?>("plRightForPensReduct"); }
			set { base.SetRawValueNullable<short>("plRightForPensReduct", "RightForPensReduct", value); }
		}

		private Boolean CheckNull_ID()
		{
			return this.ID != null;
		}

		private Boolean CheckNull_WakiID()
		{
			return this.WakiID != null;
		}

		private Boolean CheckNull_WadeID()
		{
			return this.WadeID != null;
		}

		private Boolean CheckNull_Linenum()
		{
			return this.Linenum != null;
		}

		private Boolean CheckNull_RightForEEE()
		{
			return this.RightForEEE != null;
		}

		private Boolean CheckNull_RightForPensReduct()
		{
			return this.RightForPensReduct != null;
		}

		/// <summary>
		/// Linenum is required with a documented minimum of 1, but only null is rejected here, so
		/// zero or negative numbers pass. There are no length rules because all text fields are
		/// identifiers.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			var list = base.CreateRules();
			list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
			list.Add(new SimpleRule("WakiID", "Wage kind cannot be null", new SimpleRuleDelegate(this.CheckNull_WakiID)));
			list.Add(new SimpleRule("WadeID", "Wage definition cannot be null", new SimpleRuleDelegate(this.CheckNull_WadeID)));
			list.Add(new SimpleRule("Linenum", "Line number cannot be null", new SimpleRuleDelegate(this.CheckNull_Linenum)));
			list.Add(new SimpleRule("RightForEEE", "Right for EEE cannot be null", new SimpleRuleDelegate(this.CheckNull_RightForEEE)));
			list.Add(new SimpleRule("RightForPensReduct", "Right for pension reduction for mothers cannot be null", new SimpleRuleDelegate(this.CheckNull_RightForPensReduct)));
			return list;
		}

		/// <summary>
		/// Linenum, WakiID and WadeID get no defaults and must be set by the caller; only the two
		/// flags start at 0.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RightForEEE = 0;
			RightForPensReduct = 0;
		}

		/// <summary>
		/// Virtual so a subclass can supply a fixed identifier for new lines.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}


}
