/*
 * Wraps one DataRow as a typed entry that refers to other entries through its ParentID and RootID
 * strings. It also carries a NodeType from the nested enum, an Order, a Column, a KeyID, a
 * ScreenID, Int16 values and a byte array. Properties read and write through the base slDataObject
 * under "pl"-prefixed keys. CreateRules adds four null rules, for ID, Description, NodeType and
 * HasChange, after the base class's rules. InitDefaultValues sets nothing, so all four must be
 * assigned before those rules pass.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;



namespace Britetor.Data.DataObjects {
    public class vlLayoutScreenerTreeDataObject : slDataObject {
        /// <summary>
        /// Members carry explicit values and are not declared in numeric order (Entity is 1, Page
        /// is 2). Reordering the lines changes no value, but editing a number changes which member
        /// that number means.
        /// </summary>
        public enum NodeTypeEnum {
            Page = 2,
            group = 3,
            Field = 4,
            Entity = 1,
            Column = 5,
            Root = 6,
            RootGr = 7,
            RootPages = 8,
            RootFields = 9,
        }
        /// <summary>
        /// Hands the row and context to slDataObject; all state lives there, since this class
        /// declares no fields.
        /// </summary>
        public vlLayoutScreenerTreeDataObject(DataRow row, slDataObjectContext dataObjectContext) : 
                base(row, dataObjectContext) {
        }
        
        #region Properties
        
        #region "ID"
        
        public System.String ID  {
            get {
                return this.GetRawValue<System.String>("plID");
            }
            set {
                this.SetRawValueString("plID", "ID", value);
            }
        }
        #endregion

        #region "Description"
        
        public System.String Description  {
            get {
                return this.GetRawValue<System.String>("plDescription");
            }
            set {
                this.SetRawValueString("plDescription", "Description", value);
            }
        }
        #endregion

        #region "ParentID"
        
        /// <summary>
        /// ParentID and RootID are plain strings with no rules, so null is accepted for both.
        /// </summary>
        public System.String ParentID  {
            get {
                return this.GetRawValue<System.String>("plParentID");
            }
            set {
                this.SetRawValueString("plParentID", "ParentID", value);
            }
        }
        #endregion

        #region "RootID"
        
        public System.String RootID  {
            get {
                return this.GetRawValue<System.String>("plRootID");
            }
            set {
                this.SetRawValueString("plRootID", "RootID", value);
            }
        }
        #endregion

        #region "NodeType"
        
        /// <summary>
        /// Read through GetRawValueEnum, which is given the enum type and returns a nullable
        /// member. The setter uses SetRawValueNullable like the other nullable properties, and a
        /// null value fails the NodeType rule.
        /// </summary>
        public vlLayoutScreenerTreeDataObject.NodeTypeEnum? NodeType  {
            get {
                return this.GetRawValueEnum<vlLayoutScreenerTreeDataObject.NodeTypeEnum?>(typeof(vlLayoutScreenerTreeDataObject.NodeTypeEnum), "plNodeType");
            }
            set {
                this.SetRawValueNullable<vlLayoutScreenerTreeDataObject.NodeTypeEnum>("plNodeType", "NodeType", value);
            }
        }
        #endregion

        #region "Order"
        
        /// <summary>
        /// Order and Column have no rules, so null is accepted for both.
        /// </summary>
        public System.Nullable<System.Int32> Order  {
            get {
                return this.GetRawValue<System.Nullable<System.Int32>>("plOrder");
            }
            set {
                this.SetRawValueNullable<System.Int32>("plOrder", "Order", value);
            }
        }
        #endregion

        #region "HasChange"
        
        /// <summary>
        /// Required by CheckNull_HasChange, but InitDefaultValues gives it no default.
        /// </summary>
        public System.Nullable<System.Int16> HasChange  {
            get {
                return this.GetRawValue<System.Nullable<System.Int16>>("plHasChange");
            }
            set {
                this.SetRawValueNullable<System.Int16>("plHasChange", "HasChange", value);
            }
        }
        #endregion

        #region "KeyID"
        
        public System.String KeyID  {
            get {
                return this.GetRawValue<System.String>("plKeyID");
            }
            set {
                this.SetRawValueString("plKeyID", "KeyID", value);
            }
        }
        #endregion

        #region "Column"
        
        public System.Nullable<System.Int16> Column  {
            get {
                return this.GetRawValue<System.Nullable<System.Int16>>("plColumn");
            }
            set {
                this.SetRawValueNullable<System.Int16>("plColumn", "Column", value);
            }
        }
        #endregion

        #region "HistoricField"
        
        /// <summary>
        /// Byte array stored through the generic SetRawValue; it has no rule.
        /// </summary>
        public System.Byte[] HistoricField  {
            get {
                return this.GetRawValue<System.Byte[]>("plHistoricField");
            }
            set {
                this.SetRawValue<System.Byte[]>("plHistoricField", "HistoricField", value);
            }
        }
        #endregion

        #region "UsedInBrowser"
        
        public System.Nullable<System.Int16> UsedInBrowser  {
            get {
                return this.GetRawValue<System.Nullable<System.Int16>>("plUsedInBrowser");
            }
            set {
                this.SetRawValueNullable<System.Int16>("plUsedInBrowser", "UsedInBrowser", value);
            }
        }
        #endregion

        #region "ScreenID"
        
        public System.String ScreenID  {
            get {
                return this.GetRawValue<System.String>("plScreenID");
            }
            set {
                this.SetRawValueString("plScreenID", "ScreenID", value);
            }
        }
        #endregion

        #endregion Properties
        #region Simple Rule delegates
        
        /// <summary>
        /// Each check returns true when its value is present; the message in CreateRules describes
        /// the failure.
        /// </summary>
        private bool CheckNull_ID() {
            return this.ID != null;
        }
        
        private bool CheckNull_Description() {
            return this.Description != null;
        }
        
        private bool CheckNull_NodeType() {
            // NodeType is a nullable enum, so presence is tested with HasValue.
            return this.NodeType.HasValue;
        }
        
        private bool CheckNull_HasChange() {
            System.Nullable<Int16> value = this.HasChange;
            // Converting Int16? to int? keeps null as null, so this is HasChange.HasValue: 0
            // passes and null fails.
            return((value.HasValue) ? ((int?)(((int)(value.GetValueOrDefault())))) : ((int?)(null))).HasValue;
        }
        #endregion Simple Rule delegates
        #region Rules
        
        /// <summary>
        /// Keeps the base class's rules and appends the four null rules after them; no length rules
        /// are defined for this type.
        /// </summary>
        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();
            rules.Add(new SimpleRule("ID", "ID cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_ID)));
            rules.Add(new SimpleRule("Description", "Description cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_Description)));
            rules.Add(new SimpleRule("NodeType", "NodeType cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_NodeType)));
            rules.Add(new SimpleRule("HasChange", "HasChange cannot be null", 
                        new SimpleRuleDelegate(this.CheckNull_HasChange)));
            return rules;
        }
        #endregion Rules
        /// <summary>
        /// Sets no defaults, so ID, Description, NodeType and HasChange stay as they are until a
        /// caller assigns them.
        /// </summary>
        public override void InitDefaultValues() {
        }
        
        /// <summary>
        /// Returns the string form of slSys.NewGuid(); being virtual, a subclass can replace it.
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }
    }
}
