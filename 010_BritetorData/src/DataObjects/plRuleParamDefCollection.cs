/*
 * Holds plRuleParamDefDataObject rows for the plRuleParamDef table on top of
 * slDataObjectCollection. It is the middle link of a chain. plRuleGroupDefCollection points here
 * through plRugdID, and the RuleParamDefEnt relation here points on to plRuleParamDefEnt through
 * plRupdID. FillMetaData supplies eight column mappings, that relation and a Signature flag. The
 * typed members only cast or type-parameterise base results.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRuleParamDefCollection: slDataObjectCollection
    {
            #region Private Members
        
        private slBindingCollectionView<plRuleParamDefDataObject> _View;

            #endregion

            #region Constructors
            
            public plRuleParamDefCollection() : base(typeof(plRuleParamDefDataObject)) { }

            #endregion

            #region Public Properties
            
            public virtual plRuleParamDefDataContext DataContext
            {
                get
                {
                    // The explicit cast yields null for a null context and throws
                    // InvalidCastException for a context of another type.
                    return (plRuleParamDefDataContext) base.DataObjectContext;
                }
            }
            
            public override string TableName
            {
                get { return "plRuleParamDef"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRuleParamDefDataObject))]
            public slBindingCollectionView<plRuleParamDefDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        // The first read creates the view; later reads get the same instance.
                        _View = new slBindingCollectionView<plRuleParamDefDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRuleParamDefDataObject this[int index]
            {
                get { return (plRuleParamDefDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRuleParamDefDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRuleParamDefDataObject New()
            {
                return (plRuleParamDefDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// Eight mappings, each prefixing pl to the property name; for example, InOut maps
        		// to plInOut and ParamType to plParamType.
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("Code", "plCode");
        		MetaData.FieldMappings.Add("Description", "plDescription");
        		// RugdID/plRugdID is the key that plRuleGroupDefCollection's ParamDef relation
        		// matches against, so it must keep this column name.
        		MetaData.FieldMappings.Add("RugdID", "plRugdID");
        		MetaData.FieldMappings.Add("FieldType", "plFieldType");
        		MetaData.FieldMappings.Add("Mandatory", "plMandatory");
        		MetaData.FieldMappings.Add("InOut", "plInOut");
        		MetaData.FieldMappings.Add("ParamType", "plParamType");

        		// Links plID here to plRuleParamDefEnt.plRupdID. plRuleParamDefEntCollection maps
        		// RupdID to the same column, so the join lines up.
        		MetaData.LookupRelations.Add(new LookupRelation("RuleParamDefEnt", "plRuleParamDefEnt", "plID", "plRupdID",
                        typeof(plRuleParamDefEntCollection).AssemblyQualifiedName));
        		// The Signature value lists Code and Description separated by a semicolon. Both
        		// names must stay keys of FieldMappings.
        		MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
            }		

        	public plRuleParamDefDataObject Find(System.Predicate<plRuleParamDefDataObject> match)
        	{
        		return base.Find<plRuleParamDefDataObject>(match);
        	}

        	public List<plRuleParamDefDataObject> FindAll(System.Predicate<plRuleParamDefDataObject> match)
        	{
        		return base.FindAll<plRuleParamDefDataObject>(match);
        	}
            #endregion        
    }
}
