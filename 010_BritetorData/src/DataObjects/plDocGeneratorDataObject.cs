/*
 * Wraps one DataRow as a typed record with a code, a description and three text columns, DocText,
 * DocTextHtml and DocTextRtf, each mapped to its "pl"-prefixed column. CreateRules adds not-null
 * checks for ID and Code and length limits for Code and Description to the base rules.
 * InitDefaultValues sets ID to a new string GUID.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{	
	public class plDocGeneratorDataObject : slDataObject
	{

		/// <summary>
		/// Row and context are passed unchanged to slDataObject, which the accessors below read and
		/// write through.
		/// </summary>
		public plDocGeneratorDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext ) { }


        #region Property declarations


		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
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

		/// <summary>
		/// None of the three DocText properties has a length rule, so text of any length is
		/// accepted here.
		/// </summary>
		public string DocText
		{
			get { return GetRawValue<string>("plDocText"); }
			set { SetRawValueString("plDocText", "DocText", value); }
		}

		public string DocTextHtml
		{
			get { return GetRawValue<string>("plDocTextHtml"); }
			set { SetRawValueString("plDocTextHtml", "DocTextHtml", value); }
		}

		public string DocTextRtf
		{
			get { return GetRawValue<string>("plDocTextRtf"); }
			set { SetRawValueString("plDocTextRtf", "DocTextRtf", value); }
		}




        #endregion

		#region Rules

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_Code()
		{
			return Code != null;
		}

		/// <summary>
		/// Code carries two rules: the null check rejects a missing code and this one caps it at 15
		/// characters, so a 15-character code passes and a 16-character one fails.
		/// </summary>
		private bool CheckSize_Code()
		{
			return Code == null || Code.Length <= 15;
		}

		private bool CheckSize_Description()
		{
			return Description == null || Description.Length <= 100;
		}
		
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
			rules.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
			rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
			return rules;
		}


		#endregion

		#region Methods: Create, Load, CreateCopy, Save, Delete


		/// <summary>
		/// Only ID is defaulted; Code stays null and fails its not-null rule until it is assigned.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
		}

		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

		#endregion

	}
}
