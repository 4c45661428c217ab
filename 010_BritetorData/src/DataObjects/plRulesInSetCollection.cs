/*
 * Holds plRulesInSetDataObject rows for the plRulesInSet table, built on slDataObjectCollection.
 * The constructor supplies the row type to the base class, and FillMetaData supplies four
 * pl-prefixed column mappings with no relations or flags. Add, New, the indexer, Find and FindAll
 * only forward to the base class with the row type applied, and DefaultView caches a single
 * binding view.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRulesInSetCollection: slDataObjectCollection
    {
            #region Private Members
        
        /// <summary>
        /// DefaultView's cache field; it is null until the first read.
        /// </summary>
        private slBindingCollectionView<plRulesInSetDataObject> _View;

            #endregion

            #region Constructors
            
            public plRulesInSetCollection() : base(typeof(plRulesInSetDataObject)) { }

            #endregion

            #region Public Properties
            
            public override string TableName
            {
                get { return "plRulesInSet"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRulesInSetDataObject))]
            public slBindingCollectionView<plRulesInSetDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        _View = new slBindingCollectionView<plRulesInSetDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRulesInSetDataObject this[int index]
            {
                // The cast throws InvalidCastException if the base item is not a
                // plRulesInSetDataObject.
                get { return (plRulesInSetDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRulesInSetDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRulesInSetDataObject New()
            {
                return (plRulesInSetDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// Each property maps to its pl-prefixed column, e.g. SofrID to plSofrID.
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("SofrID", "plSofrID");
        		MetaData.FieldMappings.Add("RuleID", "plRuleID");
        		// CalcOrder is stored as a plain column; nothing in this collection sorts by it.
        		MetaData.FieldMappings.Add("CalcOrder", "plCalcOrder");
            }		

        	public plRulesInSetDataObject Find(System.Predicate<plRulesInSetDataObject> match)
        	{
        		return base.Find<plRulesInSetDataObject>(match);
        	}

        	public List<plRulesInSetDataObject> FindAll(System.Predicate<plRulesInSetDataObject> match)
        	{
        		// Returns the base FindAll list typed as plRulesInSetDataObject.
        		return base.FindAll<plRulesInSetDataObject>(match);
        	}
            #endregion        
    }
}
