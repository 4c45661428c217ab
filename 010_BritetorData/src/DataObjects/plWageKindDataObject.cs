namespace Britetor.Data.DataObjects 
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using DalreTix.Base;
	using DalreTix.Base.DataObjects;


	/// <summary>
	/// Fields (PLFI) defining the lines of the wage cards.
	/// </summary>
	public class plWageKindDataObject : slDataObject
	{
        #region Enums

        /// <summary>
        /// Values start at 1, so a stored 0 has no named member.
        /// </summary>
        public enum InstitutionEnum
        {
            SocInst = 1,
            OtherInst = 2,
        }

        public enum WagesTableEnum
        {
            Taxed = 1,
            SpecialTaxed = 2,
        }

        #endregion

		#region Members

		/// <summary>
		/// Created lazily by WageDefinitionLines and kept for the lifetime of this object.
		/// </summary>
		private plWageKindWadeDetCollection _WageDefinitionLines;

		#endregion

		public plWageKindDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}

		/// <summary>
		/// Field identifier.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string ID
		{
			get { return base.GetRawValue<string>("plID"); }
			set { base.SetRawValueString("plID", "ID", value); }
		}

		/// <summary>
		/// Wage classification code.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string Code
		{
			get { return base.GetRawValue<string>("plCode"); }
			set { base.SetRawValueString("plCode", "Code", value); }
		}

		/// <summary>
		/// Wage classification description.
		/// </summary>
		public string Description
		{
			get { return base.GetRawValue<string>("plDescription"); }
			set { base.SetRawValueString("plDescription", "Description", value); }
		}

		/// <summary>
		/// Institution identifier of the SCCP.
		/// </summary>
		/// <remarks>Used in the payment module to generate the XML with the employees' personal
		///data that appears on the employee card.</remarks>
		public string SciiID
		{
			get { return base.GetRawValue<string>("plSciiID"); }
			set { base.SetRawValueString("plSciiID", "SciiID", value); }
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
		/// Order per institutions.
		/// </summary>
		/// <remarks>Default value: 0
		///Min = 0
		///Max = 32767</remarks>
		public short? OrderPerInst
		{
			get { return base.GetRawValue<short?>("plOrderPerInst"); }
			set { base.SetRawValueNullable<short>("plOrderPerInst", "OrderPerInst", value); }
		}

		/// <summary>
		/// Periodic dimension identifier.
		/// </summary>
		/// <value>Cannot be null.</value> 
		public string PemeID
		{
			get { return base.GetRawValue<string>("plPemeID"); }
			set { base.SetRawValueString("plPemeID", "PemeID", value); }
		}

		/// <summary>
		/// Institution and WagesTable are optional; no rule checks them for null or for values
		/// outside their enums.
		/// </summary>
		public InstitutionEnum? Institution
		{
			get { return base.GetRawValueEnum<InstitutionEnum?>(typeof(InstitutionEnum), "plInstitution"); }
			set { base.SetRawValueNullable<InstitutionEnum>("plInstitution", "Institution", value); }
		}

		public WagesTableEnum? WagesTable
		{
			get { return base.GetRawValueEnum<WagesTableEnum?>(typeof(WagesTableEnum), "plWagesTable"); }
			set { base.SetRawValueNullable<WagesTableEnum>("plWagesTable", "WagesTable", value); }
		}

		/// <summary>
		/// Legal or statutory plan within the professional category of personnel.
		/// </summary>
		public string LawProv
		{
			get { return base.GetRawValue<string>("plLawProv"); }
			set { base.SetRawValueString("plLawProv", "LawProv", value); }
		}

		/// <summary>
		/// Wage card lines.
		/// </summary>
		[slTypedCollection(typeof(plWageKindWadeDetDataObject))]
		public plWageKindWadeDetCollection WageDefinitionLines
		{
			// The collection is built on first access and bound to this record as parent, through
			// the named relation from plWageKind.plID to plWageKindWadeDet.plWakiID. It uses the
			// same data object context, so its lines stay in the same data set as their wage kind.
			get
			{
				if (_WageDefinitionLines == null)
				{
					_WageDefinitionLines = new plWageKindWadeDetCollection();
					_WageDefinitionLines.ParentObject = this;
					_WageDefinitionLines.RelationName = "plWageKindplIDToplWageKindWadeDetplWakiIDRel";
					_WageDefinitionLines.DataObjectContext = this.DataObjectContext;
				}
				return _WageDefinitionLines;
			}
		}

		private Boolean CheckNull_ID()
		{
			return this.ID != null;
		}

		private Boolean CheckNull_Code()
		{
			return this.Code != null;
		}

		private Boolean CheckNull_RevNum()
		{
			return this.RevNum != null;
		}

		private Boolean CheckNull_Reserved()
		{
			return this.Reserved != null;
		}

		private Boolean CheckNull_PemeID()
		{
			return this.PemeID != null;
		}

		private Boolean CheckSize_Code()
		{
			return this.Code == null || this.Code.Length <= 50;
		}

		private Boolean CheckSize_Description()
		{
			return this.Description == null || this.Description.Length <= 100;
		}

		private Boolean CheckSize_LawProv()
		{
			return this.LawProv == null || this.LawProv.Length <= 30;
		}

		/// <summary>
		/// OrderPerInst has a documented range of 0 to 32767 but no rule here. 32767 is also
		/// short.MaxValue, so the type itself caps the upper end.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			var list = base.CreateRules();
			list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
			list.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(this.CheckNull_Code)));
			list.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(this.CheckNull_RevNum)));
			list.Add(new SimpleRule("Reserved", "Reserved cannot be null", new SimpleRuleDelegate(this.CheckNull_Reserved)));
			list.Add(new SimpleRule("PemeID", "Periodic dimension cannot be null", new SimpleRuleDelegate(this.CheckNull_PemeID)));
			list.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Code)));
			list.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Description)));
			list.Add(new SimpleRule("LawProv", "LawProv exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_LawProv)));
			return list;
		}

		/// <summary>
		/// PemeID and Code are required but get no default, so the caller must set both before a
		/// new wage kind validates.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RevNum = 1;
			Reserved = 0;
		}

		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}


}
