/*
 * Holds plRuleParamDefEntDataObject rows for the plRuleParamDefEnt table, built on
 * slDataObjectCollection. It is the last link reached from plRuleParamDefCollection, whose
 * RuleParamDefEnt relation joins on plRupdID. FillMetaData maps just three properties and adds no
 * relations. The indexer, New, Find and FindAll cast or type-parameterise the base class's
 * results.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRuleParamDefEntCollection: slDataObjectCollection
    {
            #region Private Members
        
        private slBindingCollectionView<plRuleParamDefEntDataObject> _View;

            #endregion

            #region Constructors
            
            public plRuleParamDefEntCollection() : base(typeof(plRuleParamDefEntDataObject)) { }

            #endregion

            #region Public Properties
            
            public virtual plRuleParamDefEntDataContext DataContext
            {
                get
                {
                    // The explicit cast keeps a null context as null and throws
                    // InvalidCastException for any other context type.
                    return (plRuleParamDefEntDataContext) base.DataObjectContext;
                }
            }
            
            public override string TableName
            {
                get { return "plRuleParamDefEnt"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRuleParamDefEntDataObject))]
            public slBindingCollectionView<plRuleParamDefEntDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        // Runs once: after the first read, _View is non-null and the cached view
                        // is returned.
                        _View = new slBindingCollectionView<plRuleParamDefEntDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRuleParamDefEntDataObject this[int index]
            {
                get { return (plRuleParamDefEntDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRuleParamDefEntDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRuleParamDefEntDataObject New()
            {
                return (plRuleParamDefEntDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// Three mappings: ID, RupdID and ApenID, each stored under the pl-prefixed name.
        		MetaData.FieldMappings.Add("ID", "plID");
        		// plRupdID is the column that plRuleParamDefCollection's RuleParamDefEnt relation
        		// matches with its plID.
        		MetaData.FieldMappings.Add("RupdID", "plRupdID");
        		MetaData.FieldMappings.Add("ApenID", "plApenID");
            }		

        	public plRuleParamDefEntDataObject Find(System.Predicate<plRuleParamDefEntDataObject> match)
        	{
        		return base.Find<plRuleParamDefEntDataObject>(match);
        	}

        	public List<plRuleParamDefEntDataObject> FindAll(System.Predicate<plRuleParamDefEntDataObject> match)
        	{
        		// Passes the predicate to the generic base FindAll and returns its list without
        		// change.
        		return base.FindAll<plRuleParamDefEntDataObject>(match);
        	}
            #endregion        
    }
}
