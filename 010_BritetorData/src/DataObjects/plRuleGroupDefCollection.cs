/*
 * Holds plRuleGroupDefDataObject rows for the plRuleGroupDef table on slDataObjectCollection. It
 * sits between two relations. plRuleDefinitionCollection reaches it through plRudeID, and its own
 * ParamDef relation reaches plRuleParamDef through plRugdID. The base class takes the row type
 * from the constructor and the mappings, relation and Signature flag from FillMetaData. It
 * declares no typed DataContext.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRuleGroupDefCollection: slDataObjectCollection
    {
            #region Private Members
        
        /// <summary>
        /// Cached view behind DefaultView; it is null until the first read.
        /// </summary>
        private slBindingCollectionView<plRuleGroupDefDataObject> _View;

            #endregion

            #region Constructors
            
            public plRuleGroupDefCollection() : base(typeof(plRuleGroupDefDataObject)) { }

            #endregion

            #region Public Properties
            
            public override string TableName
            {
                get { return "plRuleGroupDef"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRuleGroupDefDataObject))]
            public slBindingCollectionView<plRuleGroupDefDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        _View = new slBindingCollectionView<plRuleGroupDefDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRuleGroupDefDataObject this[int index]
            {
                // Throws InvalidCastException if the base item is not a plRuleGroupDefDataObject.
                get { return (plRuleGroupDefDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRuleGroupDefDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRuleGroupDefDataObject New()
            {
                return (plRuleGroupDefDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("Code", "plCode");
        		MetaData.FieldMappings.Add("Description", "plDescription");
        		// RudeID/plRudeID is the column that plRuleDefinitionCollection's GroupDef
        		// relation joins on, so renaming it would break that link.
        		MetaData.FieldMappings.Add("RudeID", "plRudeID");
        		MetaData.FieldMappings.Add("GrpRecurrence", "plGrpRecurrence");
        		MetaData.FieldMappings.Add("GrpMandatory", "plGrpMandatory");

        		// Joins plID here to plRuleParamDef.plRugdID, whose collection maps RugdID to that
        		// column. plRuleParamDefCollection is given by its assembly-qualified name.
        		MetaData.LookupRelations.Add(new LookupRelation("ParamDef", "plRuleParamDef", "plID", "plRugdID",
                        typeof(plRuleParamDefCollection).AssemblyQualifiedName));
        		// Code and Description, separated by a semicolon, form the Signature flag value,
        		// the same pair as in the rule and rule-definition collections.
        		MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
            }		

        	public plRuleGroupDefDataObject Find(System.Predicate<plRuleGroupDefDataObject> match)
        	{
        		return base.Find<plRuleGroupDefDataObject>(match);
        	}

        	public List<plRuleGroupDefDataObject> FindAll(System.Predicate<plRuleGroupDefDataObject> match)
        	{
        		return base.FindAll<plRuleGroupDefDataObject>(match);
        	}
            #endregion        
    }
}
