/*
 * Maps one row of the plFieldDefParams table onto typed properties. Each property passes its
 * pl-prefixed column name and its own name to the base getters and setters, and enum properties
 * are read through GetRawValueEnum with their enum type. Child line records are reached through
 * ParamLines, which is built on first access and tied to this object and its context. CreateRules
 * adds null and length checks to the base list. With the base NewGuid, InitDefaultValues fills
 * every null-checked column except Description and Code, so those two must be set before the null
 * rules pass.
 */
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	// ****************************************************************
	// Data object class for table plFieldDefParams
	// ****************************************************************
    public class plFieldDefParamsDataObject : slDataObject
    {
        /// <summary>
        /// Backing field for ParamLines; it stays null until that getter first runs, and after that
        /// the same instance is reused.
        /// </summary>
        private plFieldDefParamsLineCollection _ParamLines;
		
		public plFieldDefParamsDataObject
			(DataRow row, slDataObjectContext dataObjectContext)
			: base (row, dataObjectContext)
		{
		}
		
		public string ID
		{
			get
			{
				return GetRawValue<string>("plID");
			}
			set
			{
				SetRawValueString("plID", "ID", value);
			}
		}
		
		public string Description
		{
			get
			{
				return GetRawValue<string>("plDescription");
			}
			set
			{
				SetRawValueString("plDescription", "Description", value);
			}
		}
		
		public string Code
		{
			get
			{
				return GetRawValue<string>("plCode");
			}
			set
			{
				SetRawValueString("plCode", "Code", value);
			}
		}
		
		/// <summary>
		/// Values start at 1, so no member has the value 0; InitDefaultValues picks Report for new
		/// records.
		/// </summary>
		public enum ParamTypeEnum
		{
			Report	=	1,
			Other	=	2,
		}
		
		/// <summary>
		/// Nullable so that an unset column can be held as null; CheckNull_ParamType rejects that
		/// state, and InitDefaultValues sets Report.
		/// </summary>
		public ParamTypeEnum? ParamType
		{
			get
			{
				return GetRawValueEnum<ParamTypeEnum?>(typeof(ParamTypeEnum), "plParamType");
			}
			set
			{
				SetRawValueNullable<ParamTypeEnum>("plParamType", "ParamType", value);
			}
		}
		
		/// <summary>
		/// Members carry explicit values 1 to 19 with no gaps; no rule requires RepEnum and no
		/// default sets it, so it may stay null.
		/// </summary>
		public enum RepEnumEnum
		{
			PaySheet	=	1,
			AbsenceBook	=	2,
			ChargesPerIKA	=	3,
			ChargesPerTsmede	=	4,
			ChargesPerTeaityfe	=	5,
			ChargesPerTeax	=	6,
			ChargesPerTeayek	=	7,
			ChargesPerTapityfe	=	8,
			ChargesPerTeaynpt	=	9,
			ChargesPerLaw	=	10,
			ChargesPerHealth	=	11,
			ChargesPerTapit	=	12,
			ChargesPerTeayet	=	13,
			ChargesPerNat	=	14,
			ChargesPerOiil	=	15,
			ChildBenefit	=	16,
			CertificateOfExperience	=	17,
			PersonalContractWork	=	18,
			ContractTermination	=	19,
		}
		
		public RepEnumEnum? RepEnum
		{
			get
			{
				return GetRawValueEnum<RepEnumEnum?>(typeof(RepEnumEnum), "plRepEnum");
			}
			set
			{
				SetRawValueNullable<RepEnumEnum>("plRepEnum", "RepEnum", value);
			}
		}
		
		/// <summary>
		/// Explicit values run from 1 to 36 without gaps; OtherEnum, like RepEnum, has no null rule
		/// and no default.
		/// </summary>
		public enum OtherEnumEnum
		{
			Payslip	=	1,
			GLUpdate	=	2,
			WinBankExp	=	3,
			AlphaExp	=	4,
			ExpIKA	=	5,
			ExpTsmede	=	6,
			E4XmlExport	=	7,
			E4Print	=	8,
			TeayfeExport	=	9,
			TeaxExport	=	10,
			EthnoExp	=	11,
			EurobankExp	=	12,
			TSAYExp	=	13,
			E3XmlExp	=	14,
			E5XmlExp	=	15,
			E7XmlExp	=	16,
			Jl10Exp	=	17,
			E8Exp	=	18,
			E9Exp	=	19,
			E11Exp	=	20,
			FinDim	=	21,
			AphaWeb	=	22,
			NationalExp	=	23,
			HSBCExp	=	24,
			TayfeExport	=	25,
			EteapepExport	=	26,
			EteapepRegistry	=	27,
			E6Exp	=	28,
			TeaeapaeExport	=	29,
			TeaeapaeReg	=	30,
			AttExp	=	31,
			CitiExp	=	32,
			HotelUpd	=	33,
			EdoeapExp	=	34,
			NatExp	=	35,
			E8LExp	=	36,
		}
		
		public OtherEnumEnum? OtherEnum
		{
			get
			{
				return GetRawValueEnum<OtherEnumEnum?>(typeof(OtherEnumEnum), "plOtherEnum");
			}
			set
			{
				SetRawValueNullable<OtherEnumEnum>("plOtherEnum", "OtherEnum", value);
			}
		}
		
		/// <summary>
		/// InitDefaultValues sets this to 1; the null rule requires some value, but no rule checks
		/// its range.
		/// </summary>
		public int? RevNum
		{
			get
			{
				return GetRawValue<int?>("plRevNum");
			}
			set
			{
				SetRawValueNullable<int>("plRevNum", "RevNum", value);
			}
		}
		
		public short? Reserved
		{
			get
			{
				return GetRawValue<short?>("plReserved");
			}
			set
			{
				SetRawValueNullable<short>("plReserved", "Reserved", value);
			}
		}
		
		public string Comment
		{
			get
			{
				return GetRawValue<string>("plComment");
			}
			set
			{
				SetRawValueString("plComment", "Comment", value);
			}
		}
		
		public short? ModelNum
		{
			get
			{
				return GetRawValue<short?>("plModelNum");
			}
			set
			{
				SetRawValueNullable<short>("plModelNum", "ModelNum", value);
			}
		}
		
        
        /// <summary>
        /// Lazily built collection of plFieldDefParamsLineDataObject children. The first get
        /// creates it and sets its parent, relation name and context, and later gets return that
        /// same instance.
        /// </summary>
        [slTypedCollection(typeof(plFieldDefParamsLineDataObject))]
		public plFieldDefParamsLineCollection ParamLines
		{
			get
			{
				if (this._ParamLines == null)
				{
					this._ParamLines = new plFieldDefParamsLineCollection();
					this._ParamLines.ParentObject = this;
					this._ParamLines.RelationName = "plFieldDefParamsplIDToplFieldDefParamsLineplFipaIDRel";
					// The context is assigned only here, when the collection is first built; later
					// gets do not assign it again.
					this._ParamLines.DataObjectContext = this.DataObjectContext;
				}
				return this._ParamLines;
			}
		}
		
		#region Rule Implementations
		
        private bool CheckNull_ID()
        {
            return (this.ID != null);
        }
		
        private bool CheckNull_Description()
        {
            return (this.Description != null);
        }
		
        private bool CheckNull_Code()
        {
            return (this.Code != null);
        }
		
        private bool CheckNull_ParamType()
        {
            return this.ParamType.HasValue;
        }
		
        private bool CheckNull_RevNum()
        {
            return this.RevNum.HasValue;
        }
		
        private bool CheckNull_Reserved()
        {
            return this.Reserved.HasValue;
        }
		
        private bool CheckNull_ModelNum()
        {
            return this.ModelNum.HasValue;
        }
		
        /// <summary>
        /// Null passes here, so a missing Description is reported only by the null rule; 100
        /// characters pass and 101 fail.
        /// </summary>
        private bool CheckSize_Description()
        {
            return (this.Description == null || this.Description.Length <= 100);
        }
		
        private bool CheckSize_Code()
        {
            return (this.Code == null || this.Code.Length <= 50);
        }
		
        /// <summary>
        /// Comment has no null rule, so null is valid and only the 255-character limit applies.
        /// </summary>
        private bool CheckSize_Comment()
        {
            return (this.Comment == null || this.Comment.Length <= 255);
        }

        /// <summary>
        /// Appends to the list from the base class rather than replacing it. Each SimpleRule pairs
        /// a property name, a message and a predicate that returns true when the rule holds.
        /// Description and Code each get two rules, so a null value and an over-long value give
        /// different messages.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
		
			rules.Add(new SimpleRule("ID",
				"ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
		
			rules.Add(new SimpleRule("Description",
				"Description cannot be null", new SimpleRuleDelegate(CheckNull_Description)));
		
			rules.Add(new SimpleRule("Code",
				"Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
		
			rules.Add(new SimpleRule("ParamType",
				"Param type cannot be null", new SimpleRuleDelegate(CheckNull_ParamType)));
		
			rules.Add(new SimpleRule("RevNum",
				"Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
		
			rules.Add(new SimpleRule("Reserved",
				"Reserved cannot be null", new SimpleRuleDelegate(CheckNull_Reserved)));
		
			rules.Add(new SimpleRule("ModelNum",
				"Model number cannot be null", new SimpleRuleDelegate(CheckNull_ModelNum)));
		
			rules.Add(new SimpleRule("Description",
				"Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
		
			rules.Add(new SimpleRule("Code",
				"Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
		
			rules.Add(new SimpleRule("Comment",
				"Comment exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Comment)));		
		
			return rules;
		}
		
		/// <summary>
		/// Seeds every null-checked column except Description and Code, which callers must still
		/// assign before validation passes.
		/// </summary>
		public override void InitDefaultValues()
		{
			this.ID = this.NewGuid();
			this.RevNum = 1;
			this.Reserved = 0;
			this.ParamType = ParamTypeEnum.Report;
			this.ModelNum = 1;
		}
		
		/// <summary>
		/// Virtual, so an override changes the IDs that InitDefaultValues assigns to new records.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
		
	#endregion
	}
}
