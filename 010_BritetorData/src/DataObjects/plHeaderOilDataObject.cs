/*
 * Wraps one DataRow of a header record, mapping each property to a "pl"-prefixed column and
 * rounding its four decimal amounts on every set. The EmplData property lazily builds a
 * plDataOilCollection of plDataOilDataObject children linked to this header and sharing its
 * context. CreateRules requires ID, CompID, PeriID and RevNum and limits AME to 10 characters.
 * InitDefaultValues supplies a new id, revision 1, and zeros for the export flag and the amounts,
 * so CompID and PeriID must still be set before their checks pass.
 */
namespace Britetor.Data.DataObjects { 
    using System;
    using System.Data;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    
    /// <summary> 
    /// Defines a plHeaderOilDataObject.    
    /// </summary> 	
    public class plHeaderOilDataObject : slDataObject {
        /// <summary>
        /// Null until EmplData is first read; from then on it holds the single collection the
        /// getter returns.
        /// </summary>
        private plDataOilCollection _EmplData;


        /// <summary>
        /// Only forwards the row and context to the base; no column is set here.
        /// </summary>
        public plHeaderOilDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {}

        /// <summary>
        /// Gets / sets the ID column value.	
        /// </summary>
        public System.String ID {
            get {  return GetRawValue<System.String>("plID"); } 
            set { SetRawValueString("plID", "ID" , value);  }
        }

        /// <summary>
        /// Gets / sets the Company ID column value.	
        /// </summary>
        public System.String CompID {
            get {  return GetRawValue<System.String>("plCompID"); } 
            set { SetRawValueString("plCompID", "CompID" , value);  }
        }

        /// <summary>
        /// Gets / sets the AME column value.	
        /// </summary>
        public System.String AME {
            get {  return GetRawValue<System.String>("plAME"); } 
            set { SetRawValueString("plAME", "AME" , value);  }
        }

        /// <summary>
        /// Gets / sets the PeriID column value.	
        /// </summary>
        public System.String PeriID {
            get {  return GetRawValue<System.String>("plPeriID"); } 
            set { SetRawValueString("plPeriID", "PeriID" , value);  }
        }

        /// <summary>
        /// Gets / sets the exported to file column value.	
        /// </summary>
        public System.Int16? ExportedToFile {
            get {  return GetRawValue<System.Int16?>("plExportedToFile"); } 
            set { SetRawValueNullable("plExportedToFile", "ExportedToFile" , value);  }
        }

        /// <summary>
        /// Gets / sets the RevNum column value.	
        /// </summary>
        public System.Int32? RevNum {
            get {  return GetRawValue<System.Int32?>("plRevNum"); } 
            // RevNum is required by CheckNull_RevNum, and InitDefaultValues starts it at 1.
            set { SetRawValueNullable("plRevNum", "RevNum" , value);  }
        }

        /// <summary>
        /// Gets / sets the CurrID column value.	
        /// </summary>
        public System.String CurrID {
            get {  return GetRawValue<System.String>("plCurrID"); } 
            set { SetRawValueString("plCurrID", "CurrID" , value);  }
        }

        /// <summary>
        /// Gets / sets the TotalSalary column value.	
        /// </summary>
        public decimal? TotalSalary {
            get { return GetRawValue<decimal?>("plTotalSalary"); } 
            // As in the other three decimal properties, the assigned value is swapped for
            // GetRoundedValue's result, chosen by the property name, before it is stored.
            set { value = (decimal?)GetRoundedValue(value, "TotalSalary");
                SetRawValueNullable("plTotalSalary", "TotalSalary", value); 
            }
        }

        /// <summary>
        /// Gets / sets the InsuredSalary column value.	
        /// </summary>
        public decimal? InsuredSalary {
            get { return GetRawValue<decimal?>("plInsuredSalary"); } 
            set { value = (decimal?)GetRoundedValue(value, "InsuredSalary");
                SetRawValueNullable("plInsuredSalary", "InsuredSalary", value); 
            }
        }

        /// <summary>
        /// Gets / sets the EmployerCharge column value.	
        /// </summary>
        public decimal? EmployerCharge {
            get { return GetRawValue<decimal?>("plEmployerCharge"); } 
            set { value = (decimal?)GetRoundedValue(value, "EmployerCharge");
                SetRawValueNullable("plEmployerCharge", "EmployerCharge", value); 
            }
        }

        /// <summary>
        /// Gets / sets the EmployeeCharge column value.	
        /// </summary>
        public decimal? EmployeeCharge {
            get { return GetRawValue<decimal?>("plEmployeeCharge"); } 
            set { value = (decimal?)GetRoundedValue(value, "EmployeeCharge");
                SetRawValueNullable("plEmployeeCharge", "EmployeeCharge", value); 
            }
        }

        /// <summary>
        /// Gets / sets the PatyID column value.	
        /// </summary>
        public System.String PatyID {
            get {  return GetRawValue<System.String>("plPatyID"); } 
            set { SetRawValueString("plPatyID", "PatyID" , value);  }
        }


        [slTypedCollectionAttribute(typeof(plDataOilDataObject))]
        public plDataOilCollection EmplData {
            get {
                // The first read builds the collection, links it to this header under its relation
                // name and copies the current context. Later reads return that same instance.
                if(this._EmplData == null) {
                    this._EmplData = new plDataOilCollection();
                    this._EmplData.ParentObject = this;
                    this._EmplData.RelationName = "plHeaderOilplIDToplDataOilplHeoiIDRel";
                    this._EmplData.DataObjectContext = this.DataObjectContext;
                }
                return this._EmplData;
            }
        }

        private bool CheckNull_ID() {
            return this.ID != null;
        }
        /// <summary>
        /// CompID and PeriID are required, but InitDefaultValues leaves both unset, so a new record
        /// fails these two checks until they are assigned.
        /// </summary>
        private bool CheckNull_CompID() {
            return this.CompID != null;
        }
        private bool CheckNull_PeriID() {
            return this.PeriID != null;
        }
        private bool CheckNull_RevNum() {
            return this.RevNum.HasValue;
        }
        /// <summary>
        /// Null passes. Otherwise an AME of up to 10 characters passes and one of 11 fails; AME has
        /// no null rule, so it may stay null.
        /// </summary>
        private bool CheckSize_AME() {
            if(this.AME == null) {
                return true;
            }
            return this.AME.Length <= 10;
        }

        /// <summary>
        /// Base rules come first, and each added SimpleRule pairs a property name and message with
        /// a check that returns false on failure. CurrID and PatyID get no rule here, so they may
        /// be null.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null",
                new SimpleRuleDelegate(CheckNull_ID)
            ));
            rules.Add(new SimpleRule("CompID", "Company cannot be null",
                new SimpleRuleDelegate(CheckNull_CompID)
            ));
            rules.Add(new SimpleRule("PeriID", "Period cannot be null",
                new SimpleRuleDelegate(CheckNull_PeriID)
            ));
            rules.Add(new SimpleRule("RevNum", "Revision number cannot be null",
                new SimpleRuleDelegate(CheckNull_RevNum)
            ));
            rules.Add(new SimpleRule("AME", "AME exceeds the maximum length assigned",
                new SimpleRuleDelegate(CheckSize_AME)
            ));
            return rules;
        }
        
        /// <summary>
        /// Every value is written through the property setters, so the zero amounts are rounded
        /// like any other assignment. CurrID, CompID, PeriID, AME and PatyID are not set here.
        /// </summary>
        public override void InitDefaultValues() {
            ID = this.NewGuid();
            RevNum = 1;
            ExportedToFile = 0;
            TotalSalary = 0;
            InsuredSalary = 0;
            EmployerCharge = 0;
            EmployeeCharge = 0;
        }

        /// <summary>
        /// Virtual so a subclass can change how ids are made. It returns the string form of
        /// slSys.NewGuid(), which InitDefaultValues stores in ID.
        /// </summary>
        public virtual string NewGuid() {
            return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
