namespace Britetor.Data.DataObjects {
    
    
    

    ///<summary>
    ///plvContractRules collection
    ///</summary>
    #pragma warning disable 0419, 1574, 1587, 1591
    public partial class plvContractRulesCollection: DalreTix.Base.DataObjects.slDataObjectCollection {
        
        /// <summary>
        /// Null until DefaultView first runs, then the single view it keeps returning.
        /// </summary>
        private DalreTix.Base.DataObjects.slBindingCollectionView<plvContractRulesDataObject> _View;
        
        /// <summary>
        /// Item type handed to the base; the indexer and New cast to it.
        /// </summary>
        public plvContractRulesCollection() : 
                base(typeof(plvContractRulesDataObject)) {
        }
        
        public virtual new Britetor.Data.Structure.plvContractRulesDataContext DataContext {
            get {
                // The explicit cast gives null for a missing context and throws
                // InvalidCastException for a context of another type.
                return ((Britetor.Data.Structure.plvContractRulesDataContext)(base.DataObjectContext));
            }
        }
        
        public override string TableName {
            get {
                // Table name reported to the base; every column below belongs to it.
                return "plvContractRules";
            }
        }
        
        [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(plvContractRulesDataObject))]
        public DalreTix.Base.DataObjects.slBindingCollectionView<plvContractRulesDataObject> DefaultView {
            get {
                // Builds the view once; later reads share the same instance.
                if ((_View == null)) {
                    _View = new DalreTix.Base.DataObjects.slBindingCollectionView<plvContractRulesDataObject>(this);
                }
                return _View;
            }
        }

        ///<summary>
        /// overload for plvContractRulesDataObject
        ///</summary>
        public virtual plvContractRulesDataObject this[int index] {
            get {
                // Casts the base item; an item of any other type throws InvalidCastException.
                return ((plvContractRulesDataObject)(base[index]));
            }
        }
        
        ///<summary>
        /// Add for plvContractRulesDataObject
        ///</summary>
        public int Add(plvContractRulesDataObject value) {
            // Returns the base AddItem value as is.
            return base.AddItem(value);
        }
        
        ///<summary>
        /// Create New plvContractRulesDataObject
        ///</summary>
        public new plvContractRulesDataObject New() {
            // Typed New; base.NewItem creates the object and this line casts it.
            return ((plvContractRulesDataObject)(base.NewItem()));
        }
        
        protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) {
            // Property names map to pl-prefixed columns, e.g. ContractID to plContractID and
            // SetOfRuleCode to plSetOfRuleCode.
            MetaData.FieldMappings.Add("ContractID", "plContractID");
            MetaData.FieldMappings.Add("ContractCode", "plContractCode");
            MetaData.FieldMappings.Add("ContractDescr", "plContractDescr");
            MetaData.FieldMappings.Add("SetOfRuleID", "plSetOfRuleID");
            MetaData.FieldMappings.Add("SetOfRuleCode", "plSetOfRuleCode");
            MetaData.FieldMappings.Add("SetOfRuleDescr", "plSetOfRuleDescr");
            MetaData.FieldMappings.Add("RuleID", "plRuleID");
            MetaData.FieldMappings.Add("RuleCode", "plRuleCode");
            MetaData.FieldMappings.Add("RuleDescr", "plRuleDescr");
            // The ID mapping sits after the contract, rule set and rule fields; it is still an
            // ordinary mapping, with ID to plID.
            MetaData.FieldMappings.Add("ID", "plID");
            // ContractSetCalcOrder and RulesInSetCalcOrder each map to their own column; this
            // class reads and orders nothing by them.
            MetaData.FieldMappings.Add("ContractSetCalcOrder", "plContractSetCalcOrder");
            MetaData.FieldMappings.Add("RulesInSetCalcOrder", "plRulesInSetCalcOrder");
            MetaData.FieldMappings.Add("PacnIDCalc", "plPacnIDCalc");
            // The six Cond properties map one to one to string columns of the same name with a pl
            // prefix, e.g. CondStr to plCondStr.
            MetaData.FieldMappings.Add("CondAttemptStr", "plCondAttemptStr");
            MetaData.FieldMappings.Add("CondLvlStr", "plCondLvlStr");
            MetaData.FieldMappings.Add("CondPaprStr", "plCondPaprStr");
            MetaData.FieldMappings.Add("CondPatyStr", "plCondPatyStr");
            MetaData.FieldMappings.Add("CondPhaseStr", "plCondPhaseStr");
            MetaData.FieldMappings.Add("CondStr", "plCondStr");
        }
        
        ///<summary>
        /// Find for plvContractRulesDataObject
        ///</summary>
        public new plvContractRulesDataObject Find(System.Predicate<plvContractRulesDataObject> match) {
            // Typed Find forwarding to the generic base version.
            return base.Find<plvContractRulesDataObject>(match);
        }
        
        ///<summary>
        /// FindAll for plvContractRulesDataObject
        ///</summary>
        public new System.Collections.Generic.List<plvContractRulesDataObject> FindAll(System.Predicate<plvContractRulesDataObject> match) {
            // Typed FindAll forwarding to the generic base version.
            return base.FindAll<plvContractRulesDataObject>(match);
        }
    }

    #pragma warning restore 0419, 1574, 1587, 1591
}
