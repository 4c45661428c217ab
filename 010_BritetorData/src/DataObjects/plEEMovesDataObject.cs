/*
 * Wraps one DataRow as a typed move record with a date, a time, a card number, a move type, a
 * machine and an employee, each mapped to its "pl"-prefixed column. MoveType reads through
 * GetRawValueEnum, so stored values 1, 2 and 3 come back as MoveTypeEnum members. CreateRules adds
 * six not-null checks and two length limits to the base rules. InitDefaultValues sets a new string
 * GUID for ID, RevNum to 1 and UsedDanl to 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{	
	public class plEEMovesDataObject : slDataObject
	{

		/// <summary>
		/// Row and context go unchanged to slDataObject, which every accessor below works through.
		/// </summary>
		public plEEMovesDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext ) { }


        #region Property declarations


		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}

		public int? RevNum
		{
			get { return GetRawValue<int?>("plRevNum"); }
			set { SetRawValueNullable("plRevNum", "RevNum", value); }
		}

		public DateTime? MoveDate
		{
			get { return GetRawValue<DateTime?>("plMoveDate"); }
			set { SetRawValueNullable("plMoveDate", "MoveDate", value); }
		}

		/// <summary>
		/// MoveTime is a DateTime column separate from MoveDate, each with its own not-null rule,
		/// and nothing here combines the two.
		/// </summary>
		public DateTime? MoveTime
		{
			get { return GetRawValue<DateTime?>("plMoveTime"); }
			set { SetRawValueNullable("plMoveTime", "MoveTime", value); }
		}

		public string CardNo
		{
			get { return GetRawValue<string>("plCardNo"); }
			set { SetRawValueString("plCardNo", "CardNo", value); }
		}

		public MoveTypeEnum? MoveType
		{
			get { return GetRawValueEnum<MoveTypeEnum?>(typeof(MoveTypeEnum), "plMoveType"); }
			set { SetRawValueNullable("plMoveType", "MoveType", value); }
		}

		public string MachineID
		{
			get { return GetRawValue<string>("plMachineID"); }
			set { SetRawValueString("plMachineID", "MachineID", value); }
		}

		public string EmplID
		{
			get { return GetRawValue<string>("plEmplID"); }
			set { SetRawValueString("plEmplID", "EmplID", value); }
		}

		public string Notes
		{
			get { return GetRawValue<string>("plNotes"); }
			set { SetRawValueString("plNotes", "Notes", value); }
		}

		public short? UsedDanl
		{
			get { return GetRawValue<short?>("plUsedDanl"); }
			set { SetRawValueNullable("plUsedDanl", "UsedDanl", value); }
		}



		/// <summary>
		/// Values 1 to 3 are what plMoveType stores, so renumbering them would change how existing
		/// rows read back.
		/// </summary>
		public enum MoveTypeEnum
		{
						
			Entry = 1,
						
			Exit = 2,
						
			Uknown = 3,
						
		}


        #endregion

		#region Rules

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_RevNum()
		{
			return RevNum != null;
		}

		private bool CheckNull_MoveDate()
		{
			return MoveDate != null;
		}

		private bool CheckNull_MoveTime()
		{
			return MoveTime != null;
		}

		private bool CheckNull_CardNo()
		{
			return CardNo != null;
		}

		private bool CheckNull_MoveType()
		{
			return MoveType != null;
		}

		/// <summary>
		/// CardNo has both a not-null rule and this limit, so a 150-character number passes and a
		/// 151-character one fails.
		/// </summary>
		private bool CheckSize_CardNo()
		{
			return CardNo == null || CardNo.Length <= 150;
		}

		private bool CheckSize_Notes()
		{
			return Notes == null || Notes.Length <= 1000;
		}
		
		/// <summary>
		/// Two rules are registered under the same property name CardNo, one for null and one for
		/// length, so a single property can carry more than one rule.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
			rules.Add(new SimpleRule("MoveDate", "Date of move cannot be null", new SimpleRuleDelegate(CheckNull_MoveDate)));
			rules.Add(new SimpleRule("MoveTime", "Time of move cannot be null", new SimpleRuleDelegate(CheckNull_MoveTime)));
			rules.Add(new SimpleRule("CardNo", "Card number cannot be null", new SimpleRuleDelegate(CheckNull_CardNo)));
			rules.Add(new SimpleRule("MoveType", "Move type cannot be null", new SimpleRuleDelegate(CheckNull_MoveType)));
			rules.Add(new SimpleRule("CardNo", "CardNo exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CardNo)));
			rules.Add(new SimpleRule("Notes", "Notes exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Notes)));
			return rules;
		}


		#endregion

		#region Methods: Create, Load, CreateCopy, Save, Delete


		/// <summary>
		/// Of the six not-null fields, only ID and RevNum get defaults, so MoveDate, MoveTime,
		/// CardNo and MoveType stay null and their checks return false until the caller sets them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			RevNum = 1;
			UsedDanl = 0;
		}

		/// <summary>
		/// Virtual so a subclass can supply its own key; the default is the string form of
		/// slSys.NewGuid().
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}

		#endregion

	}
}
