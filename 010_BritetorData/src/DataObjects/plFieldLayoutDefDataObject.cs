/*
 * Wraps one data row as an editable object with typed properties over prefixed columns, plus a
 * child collection reached through a named relation. CreateRules adds not-null checks and
 * per-field length limits of 150, 50 and 255 characters to the inherited rules. InitDefaultValues
 * fills every not-null field except FideID and EditorDescr, so those two must be set before the
 * object passes validation. The child collection is built on first access and bound to this object
 * and its context.
 */
using System.Collections.Generic;
using System.Data;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plFieldLayoutDefDataObject : slDataObject
    {
        public plFieldLayoutDefDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
        {
        }
		public string ID
		{
			get { return GetRawValue<string>("plID"); }
			set { SetRawValueString("plID", "ID", value); }
		}
		public int? RevNum
		{
			get { return GetRawValue<int?>("plRevNum"); }
			set { SetRawValueNullable<int>("plRevNum", "RevNum", value); }
		}
		public string FideID
		{
			get { return GetRawValue<string>("plFideID"); }
			set { SetRawValueString("plFideID", "FideID", value); }
		}
		public string SelDefinition
		{
			get { return GetRawValue<string>("plSelDefinition"); }
			set { SetRawValueString("plSelDefinition", "SelDefinition", value); }
		}
		public short? EditorType
		{
			get { return GetRawValue<short?>("plEditorType"); }
			set { SetRawValueNullable<short>("plEditorType", "EditorType", value); }
		}
		public string EditorDescr
		{
			get { return GetRawValue<string>("plEditorDescr"); }
			set { SetRawValueString("plEditorDescr", "EditorDescr", value); }
		}
		public string EditorInfo
		{
			get { return GetRawValue<string>("plEditorInfo"); }
			set { SetRawValueString("plEditorInfo", "EditorInfo", value); }
		}
		public short? Reserved
		{
			get { return GetRawValue<short?>("plReserved"); }
			set { SetRawValueNullable<short>("plReserved", "Reserved", value); }
		}
		public short? MultiCheck
		{
			get { return GetRawValue<short?>("plMultiCheck"); }
			set { SetRawValueNullable<short>("plMultiCheck", "MultiCheck", value); }
		}
		public short? UsedInBrowser
		{
			get { return GetRawValue<short?>("plUsedInBrowser"); }
			set { SetRawValueNullable<short>("plUsedInBrowser", "UsedInBrowser", value); }
		}
        /// <summary>
        /// Backing field for the lazily built collection. It stays null until LayoutDefinition is
        /// first read.
        /// </summary>
        private plAppEntLDefCollection _LayoutDefinition;

        [slTypedCollection(typeof(plAppEntLDefDataObject))]
        public plAppEntLDefCollection LayoutDefinition
        {
            get
            {
                // The collection is built once per object, and the parent, relation name and
                // context are copied in here. Assigning a different DataObjectContext to this
                // object afterwards does not reach a collection that has already been built.
                if (_LayoutDefinition == null)
                {
                    _LayoutDefinition = new plAppEntLDefCollection();
                    _LayoutDefinition.ParentObject = this;
                    _LayoutDefinition.RelationName = "plFieldLayoutDefplIDToplAppEntLDefplFildIDRel";
                    _LayoutDefinition.DataObjectContext = this.DataObjectContext;
                }
                return _LayoutDefinition;
            }
        }
        /// <summary>
        /// UsedInBrowser, SelDefinition and EditorInfo have no null check and may stay null. Of
        /// these, only UsedInBrowser gets a default.
        /// </summary>
        private bool CheckNull_ID() { return ID != null; }
        private bool CheckNull_RevNum() { return RevNum != null; }
        private bool CheckNull_FideID() { return FideID != null; }
        private bool CheckNull_EditorType() { return EditorType != null; }
        private bool CheckNull_EditorDescr() { return EditorDescr != null; }
        private bool CheckNull_Reserved() { return Reserved != null; }
        private bool CheckNull_MultiCheck() { return MultiCheck != null; }
        /// <summary>
        /// Limits differ per column, and all of them pass on null. For example, a 50-character
        /// EditorDescr passes its length rule and a 51-character one fails it.
        /// </summary>
        private bool CheckSize_SelDefinition() { return SelDefinition == null || SelDefinition.Length <= 150; }
        private bool CheckSize_EditorDescr() { return EditorDescr == null || EditorDescr.Length <= 50; }
        private bool CheckSize_EditorInfo() { return EditorInfo == null || EditorInfo.Length <= 255; }

        protected override List<slRule> CreateRules()
        {
            // Base rules come first, and these are appended in the order written.
            var rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
            rules.Add(new SimpleRule("FideID", "Field definition cannot be null", CheckNull_FideID));
            rules.Add(new SimpleRule("EditorType", "Editor type cannot be null", CheckNull_EditorType));
            // EditorDescr is both required and length-limited. It fails this rule when null and
            // fails the later rule when longer than 50 characters.
            rules.Add(new SimpleRule("EditorDescr", "Editor description cannot be null", CheckNull_EditorDescr));
            rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
            rules.Add(new SimpleRule("MultiCheck", "Multi check edit cannot be null", CheckNull_MultiCheck));
            rules.Add(new SimpleRule("SelDefinition", "SelDefinition exceeds the maximum length assigned", CheckSize_SelDefinition));
            rules.Add(new SimpleRule("EditorDescr", "EditorDescr exceeds the maximum length assigned", CheckSize_EditorDescr));
            rules.Add(new SimpleRule("EditorInfo", "EditorInfo exceeds the maximum length assigned", CheckSize_EditorInfo));
            return rules;
        }
        
        public override void InitDefaultValues()
        {
            // The ID comes through the virtual NewGuid, so a subclass can control it. RevNum
            // starts at 1 and the short fields at 0, which satisfies the not-null rules for each
            // of them.
            ID = NewGuid();
            RevNum = 1;
            Reserved = 0;
            MultiCheck = 0;
            UsedInBrowser = 0;
        }
        
        // Force the use of virtual methods
        public virtual string NewGuid() { return slSys.NewGuid().ToString(); }
    }
}
