/*
 * Wraps one data row holding a person linked under a role, exposing the "pl" columns as typed
 * properties and validating them with SimpleRule entries built in CreateRules. PersonRole converts
 * between the stored number and PersonRoleEnum. InitDefaultValues sets only the identifier, so the
 * caller must fill the other required fields before the null rules pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
    public class plRepPersonsCmpsDataObject : slDataObject 
	{
		public plRepPersonsCmpsDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) { }
        
		/// <summary>
		/// Stored by numeric value, so these numbers must stay as they are for existing rows to map
		/// to the same role; e.g. a stored 4 reads as Legalrepr.
		/// </summary>
		public enum PersonRoleEnum {
			Staffsuper = 1,
			Financialsuper = 2,
			Accountant = 3,
			Legalrepr = 4,
			Doctor = 5,
			Security = 6,
		}
     			
		public string ID {
			get {
				
				return GetRawValue<string>("plID");
				
			}
			
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
			     			
		public string CppaID {
			get {
				
				return GetRawValue<string>("plCppaID");
				
			}
			
			set {
				SetRawValueString("plCppaID", "CppaID", value);
			}
		}
			     			
		/// <summary>
		/// No null rule covers FipaID, so it may stay null.
		/// </summary>
		public string FipaID {
			get {
				
				return GetRawValue<string>("plFipaID");
				
			}
			
			set {
				SetRawValueString("plFipaID", "FipaID", value);
			}
		}
			     			
		public string PersonID {
			get {
				
				return GetRawValue<string>("plPersonID");
				
			}
			
			set {
				SetRawValueString("plPersonID", "PersonID", value);
			}
		}
			/// <summary>
			/// Enumereted version of the property PersonRole
			/// </summary>
			public PersonRoleEnum? PersonRole {
				get {
					// GetRawValueEnum receives the enum type explicitly so the raw column value
					// can be turned into PersonRoleEnum; an unset column reads as null.
					return GetRawValueEnum<PersonRoleEnum?>(typeof(PersonRoleEnum), "plPersonRole");
				}
				set {
					// Writes the underlying enum value through the nullable setter, so assigning
					// null clears the role.
					SetRawValueNullable<PersonRoleEnum>("plPersonRole", "PersonRole", value);
				}
			}

		
		// Rules
		
		private bool CheckNull_ID() {
			return ID != null;
		}
		
		private bool CheckNull_CppaID() {
			return CppaID != null;
		}
		
		private bool CheckNull_PersonID() {
			return PersonID != null;
		}
		
		private bool CheckNull_PersonRole() {
			return PersonRole != null;
		}
		
		protected override List<slRule> CreateRules() {
			
			// Adds presence rules only; this object has no length checks on its strings.
			List<slRule> r = base.CreateRules();
			
			r.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			r.Add(new SimpleRule("CppaID", "Payroll company's parameter ID cannot be null", CheckNull_CppaID));
			r.Add(new SimpleRule("PersonID", "Payroll person ID cannot be null", CheckNull_PersonID));
			r.Add(new SimpleRule("PersonRole", "Payroll person role cannot be null", CheckNull_PersonRole));
			
			return r;
		}
		
		public override void InitDefaultValues() {
			// PersonRole is not defaulted, so CheckNull_PersonRole fails until a role is assigned.
			ID = NewGuid();
		}
		
		/// <summary>
		/// Generates a Guid as string
		/// </summary>
		public virtual string NewGuid() {
			return slSys.NewGuid().ToString();
		}

	}
}
