/*
 * Holds plRuleParamDefCoreDataObject rows for the plRuleParamDefCore table, built on
 * slDataObjectCollection. It is the target of plRuleDefinitionCollection's RuleDefCore relation,
 * joined through plRudeID. FillMetaData registers seven column mappings and, unlike its sibling
 * definition collections, no relations or flags. The typed members cast base results to the row
 * type, and DefaultView builds its binding view once.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRuleParamDefCoreCollection: slDataObjectCollection
    {
            #region Private Members
        
        private slBindingCollectionView<plRuleParamDefCoreDataObject> _View;

            #endregion

            #region Constructors
            
            public plRuleParamDefCoreCollection() : base(typeof(plRuleParamDefCoreDataObject)) { }

            #endregion

            #region Public Properties
            
            public virtual plRuleParamDefCoreDataContext DataContext
            {
                get
                {
                    // A null context passes through as null; a context of the wrong type makes
                    // this cast throw InvalidCastException.
                    return (plRuleParamDefCoreDataContext) base.DataObjectContext;
                }
            }
            
            public override string TableName
            {
                get { return "plRuleParamDefCore"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRuleParamDefCoreDataObject))]
            public slBindingCollectionView<plRuleParamDefCoreDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        _View = new slBindingCollectionView<plRuleParamDefCoreDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRuleParamDefCoreDataObject this[int index]
            {
                // The base indexer does the lookup; this cast throws InvalidCastException if the
                // item has a different type.
                get { return (plRuleParamDefCoreDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRuleParamDefCoreDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRuleParamDefCoreDataObject New()
            {
                // Works only while base.NewItem creates the type given to the base constructor, or
                // a subtype of it. Otherwise the cast throws.
                return (plRuleParamDefCoreDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// Seven mappings, each with pl in front of the property name; for example, ScdeID
        		// maps to plScdeID.
        		MetaData.FieldMappings.Add("ID", "plID");
        		// plRudeID is the column that the RuleDefCore relation in
        		// plRuleDefinitionCollection joins on.
        		MetaData.FieldMappings.Add("RudeID", "plRudeID");
        		MetaData.FieldMappings.Add("Code", "plCode");
        		MetaData.FieldMappings.Add("ParamType", "plParamType");
        		MetaData.FieldMappings.Add("ApenID", "plApenID");
        		MetaData.FieldMappings.Add("FideID", "plFideID");
        		MetaData.FieldMappings.Add("ScdeID", "plScdeID");
            }		

        	public plRuleParamDefCoreDataObject Find(System.Predicate<plRuleParamDefCoreDataObject> match)
        	{
        		return base.Find<plRuleParamDefCoreDataObject>(match);
        	}

        	public List<plRuleParamDefCoreDataObject> FindAll(System.Predicate<plRuleParamDefCoreDataObject> match)
        	{
        		return base.FindAll<plRuleParamDefCoreDataObject>(match);
        	}
            #endregion        
    }
}
