/*
 * Wraps one data row as a typed object whose properties each read and write a column named with a
 * "pl" prefix through base-class helpers, passing the property name as the second argument on
 * writes. Validation comes from CreateRules, which appends one non-null rule per property to the
 * inherited list. InitDefaultValues fills ID with a fresh GUID string produced by NewGuid.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using System.Data;

namespace Britetor.Data.DataObjects
{
    public class plAbsCatInBenefitDataObject : slDataObject
    {
        /// <summary>
        /// Passes the backing row and the shared context straight to the base class without
        /// touching any column.
        /// </summary>
        public plAbsCatInBenefitDataObject(DataRow row, slDataObjectContext dataObjectContext)
          : base(row, dataObjectContext) { }
        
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
        
        public Int16? LineNumber
        {
          get
          {
            return GetRawValue<Int16?>("plLineNumber");
          }
          set
          {
            SetRawValueNullable<Int16>("plLineNumber", "LineNumber", value);
          }
        }
        
        public string AbscID
        {
          get
          {
            return GetRawValue<string>("plAbscID");
          }
          set
          {
            SetRawValueString("plAbscID", "AbscID", value);
          }
        }
        
        /// <summary>
        /// Named values start at 1, so a stored 0 matches none of them.
        /// </summary>
        public enum TypeEnum
        {
          Payable = 1,
          PayableSuspended = 2,
          PayableSubsidy = 3,
          NonPayable = 4
        }
        
        public TypeEnum? Type
        {
          get
          {
            return GetRawValueEnum<TypeEnum?>(typeof(TypeEnum), "plType");
          }
          set
          {
            SetRawValueNullable<TypeEnum>("plType", "Type", value);
          }
        }
        
        public string PatyID
        {
          get
          {
            return GetRawValue<string>("plPatyID");
          }
          set
          {
            SetRawValueString("plPatyID", "PatyID", value);
          }
        }
        
        private bool CheckNull_ID()
        {
          return ID != null;
        }
        
        private bool CheckNull_LineNumber()
        {
          return LineNumber != null;
        }
        
        private bool CheckNull_AbscID()
        {
          return AbscID != null;
        }
        
        private bool CheckNull_Type()
        {
          return Type != null;
        }
        
        private bool CheckNull_PatyID()
        {
          return PatyID != null;
        }
        
        /// <summary>
        /// The base rules stay first in the returned list, followed by one rule per property. Each
        /// rule passes only when its CheckNull_ method sees a non-null value, so all five
        /// properties are required.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
          List<slRule> list = base.CreateRules();
          list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
          list.Add(new SimpleRule("LineNumber", "LineNumber cannot be null", new SimpleRuleDelegate(CheckNull_LineNumber)));
          list.Add(new SimpleRule("AbscID", "Master absence category cannot be null", new SimpleRuleDelegate(CheckNull_AbscID)));
          list.Add(new SimpleRule("Type", "Analysis type cannot be null", new SimpleRuleDelegate(CheckNull_Type)));
          list.Add(new SimpleRule("PatyID", "Payroll type cannot be null", new SimpleRuleDelegate(CheckNull_PatyID)));
          return list;
        }
        
        public override void InitDefaultValues()
        {
          ID = NewGuid(); ;
        }
        
        /// <summary>
        /// Being virtual, a derived type can replace the ID source. By default it returns the
        /// string form of the GUID from slSys.NewGuid.
        /// </summary>
        public virtual string NewGuid()
        {
          return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
