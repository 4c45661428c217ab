/*
 * Wraps one data row as a typed object with scalar properties over "pl"-prefixed columns and a
 * lazily built child collection, Params, tied to this object through a named relation. CreateRules
 * adds presence rules for ID, RevNum, Code, RudeID and Reserved and length caps on Code,
 * Description and Comment. InitDefaultValues gives a new object a GUID identifier, revision 1 and
 * Reserved 0, leaving Code and RudeID for the caller. NewGuid is virtual so a subclass can change
 * how identifiers are produced.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
    public class plRuleDataObject : slDataObject 
	{
		public plRuleDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }
        
		/// <summary>
		/// Backing field for Params; stays null until the getter is first read, then holds the same
		/// collection for the object's lifetime.
		/// </summary>
		private plRuleParamsCollection _Params;
     			
		public string ID {
			get {
				
				return GetRawValue<string>("plID");
				
			}
			
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
			     			
		public int? RevNum {
			get {
				
				return GetRawValue<int?>("plRevNum");
				
			}
			
			set {
				SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
			}
		}
			     			
		public string Code {
			get {
				
				return GetRawValue<string>("plCode");
				
			}
			
			set {
				SetRawValueString("plCode", "Code", value);
			}
		}
			     			
		public string Description {
			get {
				
				return GetRawValue<string>("plDescription");
				
			}
			
			set {
				SetRawValueString("plDescription", "Description", value);
			}
		}
			     			
		public string RudeID {
			get {
				
				return GetRawValue<string>("plRudeID");
				
			}
			
			set {
				SetRawValueString("plRudeID", "RudeID", value);
			}
		}
			     			
		public string PacnIDCalc {
			get {
				
				return GetRawValue<string>("plPacnIDCalc");
				
			}
			
			set {
				SetRawValueString("plPacnIDCalc", "PacnIDCalc", value);
			}
		}
			     			
		public string PacnIDOther {
			get {
				
				return GetRawValue<string>("plPacnIDOther");
				
			}
			
			set {
				SetRawValueString("plPacnIDOther", "PacnIDOther", value);
			}
		}
			     			
		/// <summary>
		/// Int16 column; InitDefaultValues sets it to 0 and a null rule requires a value.
		/// </summary>
		public Int16? Reserved {
			get {
				
				return GetRawValue<Int16?>("plReserved");
				
			}
			
			set {
				SetRawValueNullable<Int16>("plReserved", "Reserved", value);
			}
		}
			     			
		public string Comment {
			get {
				
				return GetRawValue<string>("plComment");
				
			}
			
			set {
				SetRawValueString("plComment", "Comment", value);
			}
		}
			     			
		/// <summary>
		/// The condition string properties, like PacnIDCalc, PacnIDOther, Description and Comment,
		/// have no null rule, so they may stay null.
		/// </summary>
		public string CondPatyStr {
			get {
				
				return GetRawValue<string>("plCondPatyStr");
				
			}
			
			set {
				SetRawValueString("plCondPatyStr", "CondPatyStr", value);
			}
		}
			     			
		public string CondLvlStr {
			get {
				
				return GetRawValue<string>("plCondLvlStr");
				
			}
			
			set {
				SetRawValueString("plCondLvlStr", "CondLvlStr", value);
			}
		}
			     			
		public string CondPaprStr {
			get {
				
				return GetRawValue<string>("plCondPaprStr");
				
			}
			
			set {
				SetRawValueString("plCondPaprStr", "CondPaprStr", value);
			}
		}
			     			
		public string CondAttemptStr {
			get {
				
				return GetRawValue<string>("plCondAttemptStr");
				
			}
			
			set {
				SetRawValueString("plCondAttemptStr", "CondAttemptStr", value);
			}
		}
			     			
		public string CondPhaseStr {
			get {
				
				return GetRawValue<string>("plCondPhaseStr");
				
			}
			
			set {
				SetRawValueString("plCondPhaseStr", "CondPhaseStr", value);
			}
		}
		
        			
		/// <summary>
		/// The attribute names the element type of the collection, plRuleParamsDataObject.
		/// </summary>
		[slTypedCollection(typeof(plRuleParamsDataObject))]
		public plRuleParamsCollection Params {
			get {
				// Built on first access only; later reads return the cached instance, so the
				// parent, relation name and context set below are fixed from that moment.
				if (_Params == null) {
					_Params = new plRuleParamsCollection();
					_Params.ParentObject = this;
					// The relation name selects which child rows belong to this object; it must
					// match a relation of that exact name.
					_Params.RelationName = "plRuleplIDToplRuleParamsplRuleIDRel";
					// Copied once at creation, so a later change to this object's
					// DataObjectContext is not passed to an already built collection.
					_Params.DataObjectContext = DataObjectContext;
				}
				return _Params;
			}
		}
        
		// Rules
		
		private bool CheckNull_ID() {
			return ID != null;
		}
		
		private bool CheckNull_RevNum() {
			return RevNum != null;
		}
		
		private bool CheckNull_Code() {
			return Code != null;
		}
		
		private bool CheckNull_RudeID() {
			return RudeID != null;
		}
		
		
		private bool CheckNull_Reserved() {
			return Reserved != null;
		}
		
		private bool CheckSize_Code() {
			
			// Null passes so only the presence rule reports a missing Code; 51 characters fails,
			// 50 passes.
			return Code == null || Code.Length <= 50;

		}
		
		private bool CheckSize_Description() {
			
			return Description == null || Description.Length <= 100;

		}
		
		private bool CheckSize_Comment() {
			
			// Comment has the widest cap here, 255 characters; null is accepted.
			return Comment == null || Comment.Length <= 255;

		}
		
		protected override List<slRule> CreateRules() {
			
			// Code appears twice below, once for presence and once for length, so the two failures
			// give separate messages.
			List<slRule> r = base.CreateRules();
			
			r.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			r.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			r.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			r.Add(new SimpleRule("RudeID", "Rule definition cannot be null", CheckNull_RudeID));
			r.Add(new SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
			r.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			r.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			r.Add(new SimpleRule("Comment", "Comment exceeds the maximum length assigned", CheckSize_Comment));
			
			return r;
		}
		
		/// <summary>
		/// Code and RudeID have null rules but no default, so a fresh object fails validation until
		/// both are assigned.
		/// </summary>
		public override void InitDefaultValues() {
			ID = NewGuid();
			RevNum = 1;
			Reserved = 0;
		}
		
		/// <summary>
		/// Generates a Guid as string
		/// </summary>
		public virtual string NewGuid() {
			return slSys.NewGuid().ToString();
		}

	}
}
