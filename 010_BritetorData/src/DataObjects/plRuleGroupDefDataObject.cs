/*
 * Wraps one data row describing a group within a rule definition, exposing "pl"-prefixed columns
 * as typed properties and a lazily built ParamDef collection of child rows bound through a named
 * relation. CreateRules adds presence rules for ID, Code, RudeID and GrpMandatory and caps Code at
 * 50 and Description at 100 characters. InitDefaultValues gives a new group a GUID identifier and
 * zero for both flags, so only Code and RudeID must be supplied before validation passes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
    public class plRuleGroupDefDataObject : slDataObject 
	{
		public plRuleGroupDefDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }
        
		/// <summary>
		/// Backing field for ParamDef; null until first read, then reused.
		/// </summary>
		private plRuleParamDefCollection _ParamDef;
     			
		public string ID {
			get {
				
				return GetRawValue<string>("plID");
				
			}
			
			set {
				SetRawValueString("plID", "ID", value);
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
			     			
		/// <summary>
		/// Defaulted to 0 but has no null rule, so null is accepted if assigned later.
		/// </summary>
		public Int16? GrpRecurrence {
			get {
				
				return GetRawValue<Int16?>("plGrpRecurrence");
				
			}
			
			set {
				SetRawValueNullable<Int16>("plGrpRecurrence", "GrpRecurrence", value);
			}
		}
			     			
		/// <summary>
		/// Required by a null rule; InitDefaultValues sets 0 so a new group passes it.
		/// </summary>
		public Int16? GrpMandatory {
			get {
				
				return GetRawValue<Int16?>("plGrpMandatory");
				
			}
			
			set {
				SetRawValueNullable<Int16>("plGrpMandatory", "GrpMandatory", value);
			}
		}
		
        			
		[slTypedCollection(typeof(plRuleParamDefDataObject))]
		public plRuleParamDefCollection ParamDef {
			get {
				// Created and configured on first access only; the context copied here is not
				// refreshed if this object's context changes afterwards.
				if (_ParamDef == null) {
					_ParamDef = new plRuleParamDefCollection();
					_ParamDef.ParentObject = this;
					// Selects this group's child parameter rows by relation name, which must match
					// an existing relation of exactly this spelling.
					_ParamDef.RelationName = "plRuleGroupDefplIDToplRuleParamDefplRugdIDRel";
					_ParamDef.DataObjectContext = DataObjectContext;
				}
				return _ParamDef;
			}
		}
        
		// Rules
		
		private bool CheckNull_ID() {
			return ID != null;
		}
		
		private bool CheckNull_Code() {
			return Code != null;
		}
		
		private bool CheckNull_RudeID() {
			return RudeID != null;
		}
		
		
		private bool CheckNull_GrpMandatory() {
			return GrpMandatory != null;
		}
		
		private bool CheckSize_Code() {
			
			// Null passes so the presence rule alone reports a missing Code; 51 characters fails,
			// 50 passes.
			return Code == null || Code.Length <= 50;

		}
		
		private bool CheckSize_Description() {
			
			return Description == null || Description.Length <= 100;

		}
		
		protected override List<slRule> CreateRules() {
			
			// Extends the base rules; Code appears twice so a missing and an overlong Code produce
			// different messages.
			List<slRule> r = base.CreateRules();
			
			r.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			r.Add(new SimpleRule("Code", "Code cannot be null", CheckNull_Code));
			r.Add(new SimpleRule("RudeID", "Rule definition cannot be null", CheckNull_RudeID));
			r.Add(new SimpleRule("GrpMandatory", "Is mandatory cannot be null", CheckNull_GrpMandatory));
			r.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
			r.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			
			return r;
		}
		
		public override void InitDefaultValues() {
			// Code and RudeID have null rules but no default, so a new group fails validation
			// until both are assigned.
			ID = NewGuid();
			GrpRecurrence = 0;
			GrpMandatory = 0;
		}
		
		/// <summary>
		/// Generates a Guid as string
		/// </summary>
		public virtual string NewGuid() {
			return slSys.NewGuid().ToString();
		}

	}
}
