/*
 * Holds plRuleDefinitionDataObject rows for the plRuleDefinition table, built on
 * slDataObjectCollection. FillMetaData maps nine properties to pl-prefixed columns and adds two
 * lookup relations, GroupDef and RuleDefCore. Both join this table's plID to a plRudeID column, in
 * plRuleGroupDef and plRuleParamDefCore respectively. It also sets the same Code;Description
 * Signature flag as plRuleCollection. The remaining members cast the base class's results to
 * plRuleDefinitionDataObject or pass the type as a generic argument.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRuleDefinitionCollection: slDataObjectCollection
    {
            #region Private Members
        
        private slBindingCollectionView<plRuleDefinitionDataObject> _View;

            #endregion

            #region Constructors
            
            public plRuleDefinitionCollection() : base(typeof(plRuleDefinitionDataObject)) { }

            #endregion

            #region Public Properties
            
            public virtual plRuleDefinitionDataContext DataContext
            {
                get
                {
                    // A null context stays null; any context that is not a
                    // plRuleDefinitionDataContext makes this cast throw InvalidCastException.
                    return (plRuleDefinitionDataContext) base.DataObjectContext;
                }
            }
            
            public override string TableName
            {
                get { return "plRuleDefinition"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRuleDefinitionDataObject))]
            public slBindingCollectionView<plRuleDefinitionDataObject> DefaultView 
            {
                get 
                { 
                    // Lazy initialisation: only the first read builds the view.
                    if (_View == null)
                    {
                        _View = new slBindingCollectionView<plRuleDefinitionDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRuleDefinitionDataObject this[int index]
            {
                get { return (plRuleDefinitionDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRuleDefinitionDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRuleDefinitionDataObject New()
            {
                return (plRuleDefinitionDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// Nine mappings, each adding pl to the property name. For example,
        		// CalculationProcess maps to plCalculationProcess.
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("RevNum", "plRevNum");
        		MetaData.FieldMappings.Add("Code", "plCode");
        		MetaData.FieldMappings.Add("Description", "plDescription");
        		MetaData.FieldMappings.Add("SetRecurrence", "plSetRecurrence");
        		MetaData.FieldMappings.Add("Method", "plMethod");
        		MetaData.FieldMappings.Add("ParamDefinition", "plParamDefinition");
        		MetaData.FieldMappings.Add("CalculationProcess", "plCalculationProcess");
        		MetaData.FieldMappings.Add("Reserved", "plReserved");

        		// GroupDef pairs plID here with plRuleGroupDef.plRudeID. plRuleGroupDefCollection
        		// maps its RudeID property to that same column.
        		MetaData.LookupRelations.Add(new LookupRelation("GroupDef", "plRuleGroupDef", "plID", "plRudeID",
                        typeof(plRuleGroupDefCollection).AssemblyQualifiedName));
        		// RuleDefCore uses the same key pair, plID to plRudeID, against
        		// plRuleParamDefCore, whose collection also maps RudeID to plRudeID.
        		MetaData.LookupRelations.Add(new LookupRelation("RuleDefCore", "plRuleParamDefCore", "plID", "plRudeID",
                        typeof(plRuleParamDefCoreCollection).AssemblyQualifiedName));
        		// The Signature flag names two properties joined by a semicolon. Both must match
        		// FieldMappings keys above.
        		MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
            }		

        	public plRuleDefinitionDataObject Find(System.Predicate<plRuleDefinitionDataObject> match)
        	{
        		return base.Find<plRuleDefinitionDataObject>(match);
        	}

        	public List<plRuleDefinitionDataObject> FindAll(System.Predicate<plRuleDefinitionDataObject> match)
        	{
        		return base.FindAll<plRuleDefinitionDataObject>(match);
        	}
            #endregion        
    }
}
