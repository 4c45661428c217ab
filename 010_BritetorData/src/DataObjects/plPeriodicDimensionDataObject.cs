/*
 * Wraps a periodic dimension row: a code, a description, a revision number, an Attempt text and a
 * Reserved flag. It exposes three child collections, Levels, Processes and Types, each created on
 * first read and bound through its own relation name. CreateRules requires ID, Code, RevNum and
 * Reserved and caps the lengths of Code, Description and Attempt. InitDefaultValues gives a new
 * row its key and sets RevNum to 1 and Reserved to 0, leaving Code for the caller.
 */
namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using DalreTix.Base;
    using DalreTix.Base.DataObjects;
    
    
    public class plPeriodicDimensionDataObject : slDataObject
    {
        
        /// <summary>
        /// Cached child collections, one per property. Each stays null until its property is first
        /// read.
        /// </summary>
        private plPeriodicDimPaleCollection _Levels;
        
        private plPeriodicDimPaprCollection _Processes;
        
        private plPeriodicDimPatyCollection _Types;
        
        public plPeriodicDimensionDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext)
        {
        }
        
        public string ID
        {
            get
            {
                return this.GetRawValue<string>("plID");
            }
            set
            {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        
        public string Code
        {
            get
            {
                return this.GetRawValue<string>("plCode");
            }
            set
            {
                this.SetRawValueString("plCode", "Code", value);
            }
        }
        
        public string Description
        {
            get
            {
                return this.GetRawValue<string>("plDescription");
            }
            set
            {
                this.SetRawValueString("plDescription", "Description", value);
            }
        }
        
        /// <summary>
        /// A nullable int. It is required by CreateRules and starts at 1 through InitDefaultValues.
        /// </summary>
        public Nullable<int> RevNum
        {
            get
            {
                return this.GetRawValue<Nullable<int>>("plRevNum");
            }
            set
            {
                this.SetRawValueNullable<int>("plRevNum", "RevNum", value);
            }
        }
        
        public string Attempt
        {
            get
            {
                return this.GetRawValue<string>("plAttempt");
            }
            set
            {
                this.SetRawValueString("plAttempt", "Attempt", value);
            }
        }
        
        /// <summary>
        /// A nullable short flag. It is required by CreateRules and starts at 0 through
        /// InitDefaultValues.
        /// </summary>
        public short? Reserved
        {
            get
            {
                return this.GetRawValue<short?>("plReserved");
            }
            set
            {
                this.SetRawValueNullable<short>("plReserved", "Reserved", value);
            }
        }
        
        /// <summary>
        /// Children of type plPeriodicDimPaleDataObject. The parent, relation name and context are
        /// set once, when the collection is first created.
        /// </summary>
        [slTypedCollection(typeof(plPeriodicDimPaleDataObject))]
        public plPeriodicDimPaleCollection Levels
        {
            get
            {
                if ((this._Levels == null))
                {
                    this._Levels = new plPeriodicDimPaleCollection();
                    this._Levels.ParentObject = this;
                    this._Levels.RelationName = "plPeriodicDimensionplIDToplPeriodicDimPaleplPemeIDRel";
                    this._Levels.DataObjectContext = this.DataObjectContext;
                }
                return this._Levels;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as Levels, with its own element type and relation name.
        /// </summary>
        [slTypedCollection(typeof(plPeriodicDimPaprDataObject))]
        public plPeriodicDimPaprCollection Processes
        {
            get
            {
                if ((this._Processes == null))
                {
                    this._Processes = new plPeriodicDimPaprCollection();
                    this._Processes.ParentObject = this;
                    this._Processes.RelationName = "plPeriodicDimensionplIDToplPeriodicDimPaprplPemeIDRel";
                    this._Processes.DataObjectContext = this.DataObjectContext;
                }
                return this._Processes;
            }
        }
        
        /// <summary>
        /// Same lazy pattern again. The relation name is the only thing that decides which rows
        /// belong to this collection.
        /// </summary>
        [slTypedCollection(typeof(plPeriodicDimPatyDataObject))]
        public plPeriodicDimPatyCollection Types
        {
            get
            {
                if ((this._Types == null))
                {
                    this._Types = new plPeriodicDimPatyCollection();
                    this._Types.ParentObject = this;
                    this._Types.RelationName = "plPeriodicDimensionplIDToplPeriodicDimPatyplPemeIDRel";
                    this._Types.DataObjectContext = this.DataObjectContext;
                }
                return this._Types;
            }
        }
        
        private bool CheckNull_ID()
        {
            if ((this.ID == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_Code()
        {
            if ((this.Code == null))
            {
                return false;
            }
            return true;
        }
        
        private bool CheckNull_RevNum()
        {
            return this.RevNum.HasValue;
        }
        
        private bool CheckNull_Reserved()
        {
            return this.Reserved.HasValue;
        }
        
        /// <summary>
        /// Code may be at most 50 characters; 51 fails. Null passes this check, and CheckNull_Code
        /// catches the null case.
        /// </summary>
        private bool CheckSize_Code()
        {
            if (((this.Code != null) 
                        && (this.Code.Length > 50)))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// 0x64 is 100. A 100-character Description passes and 101 fails. Description has no null
        /// rule, so null passes.
        /// </summary>
        private bool CheckSize_Description()
        {
            if (((this.Description != null) 
                        && (this.Description.Length > 0x64)))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Same 100-character limit for Attempt, which is also optional.
        /// </summary>
        private bool CheckSize_Attempt()
        {
            if (((this.Attempt != null) 
                        && (this.Attempt.Length > 0x64)))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Code gets two rules reported against the same property name, one for null and one for
        /// length, so a failing Code can be reported by either of them.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> ret = base.CreateRules();
            ret.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(this.CheckNull_ID)));
            ret.Add(new SimpleRule("Code", "Code cannot be null", new SimpleRuleDelegate(this.CheckNull_Code)));
            ret.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(this.CheckNull_RevNum)));
            ret.Add(new SimpleRule("Reserved", "Reserved cannot be null", new SimpleRuleDelegate(this.CheckNull_Reserved)));
            ret.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Code)));
            ret.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Description)));
            ret.Add(new SimpleRule("Attempt", "Attempt exceeds the maximum length assigned", new SimpleRuleDelegate(this.CheckSize_Attempt)));
            return ret;
        }
        
        /// <summary>
        /// Meets three of the four null rules: ID, RevNum and Reserved. Code must be assigned by
        /// the caller, within 50 characters.
        /// </summary>
        public override void InitDefaultValues()
        {
            this.ID = this.NewGuid();
            this.RevNum = 1;
            this.Reserved = 0;
        }
        
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }
    }
}
