/*
 * Wraps one data row as a typed object, mapping each property to a "pl"-prefixed column through
 * base-class read and write helpers. CreateRules appends non-null rules for four of the five
 * properties to the inherited list. InitDefaultValues assigns ID a new GUID string from NewGuid.
 */
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using System.Data;

namespace Britetor.Data.DataObjects
{
    public class plAbsCatPayableDataObject : slDataObject
    {
        public plAbsCatPayableDataObject(DataRow row, slDataObjectContext dataObjectContext)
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
        /// Members run from 1 to 4, so a stored 0 or any value outside that range matches no named
        /// member.
        /// </summary>
        public enum CompenKindEnum
        {
          CompLeave = 1,
          LeaveToBePaid = 2,
          LeaveToBePaidE = 3,
          LeaveSeason = 4
        }
        
        public CompenKindEnum? CompenKind
        {
          get
          {
            return GetRawValueEnum<CompenKindEnum?>(typeof(CompenKindEnum), "plCompenKind");
          }
          set
          {
            SetRawValueNullable<CompenKindEnum>("plCompenKind", "CompenKind", value);
          }
        }
        
        public string FideIDDaysHours
        {
          get
          {
            return GetRawValue<string>("plFideIDDaysHours");
          }
          set
          {
            SetRawValueString("plFideIDDaysHours", "FideIDDaysHours", value);
          }
        }
        
        /// <summary>
        /// FideIDWage is the only property with no rule in CreateRules, so it may stay null while
        /// the others must be set.
        /// </summary>
        public string FideIDWage
        {
          get
          {
            return GetRawValue<string>("plFideIDWage");
          }
          set
          {
            SetRawValueString("plFideIDWage", "FideIDWage", value);
          }
        }
        
        private bool CheckNull_ID()
        {
          return ID != null;
        }
        
        private bool CheckNull_AbscID()
        {
          return AbscID != null;
        }
        
        private bool CheckNull_CompenKind()
        {
          return CompenKind != null;
        }
        
        private bool CheckNull_FideIDDaysHours()
        {
          return FideIDDaysHours != null;
        }
        
        /// <summary>
        /// The inherited rules come first. Each added rule pairs a property name and a message with
        /// a check that returns true only for a non-null value; for example, a CompenKind left null
        /// fails with its message.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
          List<slRule> list = base.CreateRules();
          list.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
          list.Add(new SimpleRule("AbscID", "Absence category cannot be null", new SimpleRuleDelegate(CheckNull_AbscID)));
          list.Add(new SimpleRule("CompenKind", "Compensation kind cannot be null", new SimpleRuleDelegate(CheckNull_CompenKind)));
          list.Add(new SimpleRule("FideIDDaysHours", "Days/Hours cannot be null", new SimpleRuleDelegate(CheckNull_FideIDDaysHours)));
          return list;
        }
        
        /// <summary>
        /// Only ID gets a default here. AbscID, CompenKind and FideIDDaysHours are not assigned, so
        /// unless the row already holds values for them, their rules fail on a freshly initialised
        /// object.
        /// </summary>
        public override void InitDefaultValues()
        {
          ID = NewGuid(); ;
        }
        
        public virtual string NewGuid()
        {
          return DalreTix.Base.slSys.NewGuid().ToString();
        }
    }
}
