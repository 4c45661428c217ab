/*
 * Wraps one data row as an editable object whose typed properties read and write prefixed columns,
 * with each setter passing both the column name and the property name to the base class.
 * CreateRules supplies validation by adding not-null checks and 100-character length limits to
 * whatever rules the base class returns. InitDefaultValues fills only ID and RSign, so a freshly
 * initialised object still fails the not-null rules for FipaID, Column, Line, DataType and
 * TextTitle until a caller sets them.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plFieldDefParamsLineDataObject : slDataObject
    {
        public plFieldDefParamsLineDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
        {
        }
		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}
		public string FipaID
		{
			get { return GetRawValue<string>("plFipaID"); }
			set { SetRawValueString("plFipaID", "FipaID", value); }
		}
		public short? Column
		{
			get { return GetRawValue<short?>("plColumn"); }
			set { SetRawValueNullable<short>("plColumn", "Column", value); }
		}
		public short? Line
		{
			get { return GetRawValue<short?>("plLine"); }
			set { SetRawValueNullable<short>("plLine", "Line", value); }
		}
		public string Group
		{
			get { return GetRawValue<string>("plGroup"); }
			set { SetRawValueString("plGroup", "Group", value); }
		}
		public string FideID
		{
			get { return GetRawValue<string>("plFideID"); }
			set { SetRawValueString("plFideID", "FideID", value); }
		}
		public string ApenID
		{
			get { return GetRawValue<string>("plApenID"); }
			set { SetRawValueString("plApenID", "ApenID", value); }
		}
		/// <summary>
		/// The members carry explicit numbers, so changing a number alters which member a value
		/// already stored in a row is read back as.
		/// </summary>
		public enum DataTypeEnum 
		{
			Fixed = 0, 
			Historic = 1, 
			Periodic = 2
		}

        public DataTypeEnum? DataType
		{
            get { return GetRawValueEnum<DataTypeEnum?>(typeof(DataTypeEnum), "plDataType"); }
            set { SetRawValueNullable<DataTypeEnum>("plDataType", "DataType", value); }
		}
		public short? RSign
		{
			get { return GetRawValue<short?>("plRSign"); }
			set { SetRawValueNullable<short>("plRSign", "RSign", value); }
		}
		public string TextTitle
		{
			get { return GetRawValue<string>("plTextTitle"); }
			set { SetRawValueString("plTextTitle", "TextTitle", value); }
		}
		public string PemeID
		{
			get { return GetRawValue<string>("plPemeID"); }
			set { SetRawValueString("plPemeID", "PemeID", value); }
		}
		public string ColumnDescr
		{
			get { return GetRawValue<string>("plColumnDescr"); }
			set { SetRawValueString("plColumnDescr", "ColumnDescr", value); }
		}
        /// <summary>
        /// Each not-null check returns true when the value is present, and a false result is what
        /// makes its rule fail. FideID, ApenID, PemeID, Group and ColumnDescr have no such check
        /// and may stay null.
        /// </summary>
        private bool CheckNull_ID() { return ID != null; }
        private bool CheckNull_FipaID() { return FipaID != null; }
        private bool CheckNull_Column() { return Column != null; }
        private bool CheckNull_Line() { return Line != null; }
        private bool CheckNull_DataType() { return DataType != null; }
        private bool CheckNull_RSign() { return RSign != null; }
        private bool CheckNull_TextTitle() { return TextTitle != null; }
        /// <summary>
        /// Length checks pass on null and fail only above 100 characters: a 100-character Group
        /// passes and a 101-character one fails.
        /// </summary>
        private bool CheckSize_Group() { return Group == null || Group.Length <= 100; }
        private bool CheckSize_TextTitle() { return TextTitle == null || TextTitle.Length <= 100; }
        private bool CheckSize_ColumnDescr() { return ColumnDescr == null || ColumnDescr.Length <= 100; }

        protected override List<slRule> CreateRules()
        {
            // Starting from the base list keeps the inherited rules and appends these after them.
            var rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("FipaID", "Field definition params cannot be null", CheckNull_FipaID));
            rules.Add(new SimpleRule("Column", "Column cannot be null", CheckNull_Column));
            rules.Add(new SimpleRule("Line", "Line cannot be null", CheckNull_Line));
            rules.Add(new SimpleRule("DataType", "Data type cannot be null", CheckNull_DataType));
            rules.Add(new SimpleRule("RSign", "Sign cannot be null", CheckNull_RSign));
            rules.Add(new SimpleRule("TextTitle", "Title cannot be null", CheckNull_TextTitle));
            rules.Add(new SimpleRule("Group", "Group exceeds the maximum length assigned", CheckSize_Group));
            // TextTitle has two rules under the same name, the null rule above and this length
            // rule, so a null title fails only the first one.
            rules.Add(new SimpleRule("TextTitle", "TextTitle exceeds the maximum length assigned", CheckSize_TextTitle));
            rules.Add(new SimpleRule("ColumnDescr", "ColumnDescr exceeds the maximum length assigned", CheckSize_ColumnDescr));
            return rules;
        }
        
        public override void InitDefaultValues()
        {
            // The ID comes through the virtual NewGuid, so a subclass can supply a predictable
            // value. RSign starts at 1, and every other field keeps whatever the row already
            // holds.
            ID = NewGuid();
            RSign = 1;
        }
        
        // Force the use of virtual methods
        public virtual string NewGuid() { return slSys.NewGuid().ToString(); }
    }
}
