/*
 * Holds plRepPersonsCmpsDataObject rows for the plRepPersonsCmps table on top of
 * slDataObjectCollection. The row type goes to the base constructor and the five column mappings
 * come from FillMetaData. Add, New, the indexer, Find and FindAll pass straight through to the
 * base class with the row type filled in. Unlike several sibling collections, it declares no typed
 * DataContext property.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRepPersonsCmpsCollection: slDataObjectCollection
    {
            #region Private Members
        
        /// <summary>
        /// Backing store for DefaultView. It is null until the view is first requested.
        /// </summary>
        private slBindingCollectionView<plRepPersonsCmpsDataObject> _View;

            #endregion

            #region Constructors
            
            public plRepPersonsCmpsCollection() : base(typeof(plRepPersonsCmpsDataObject)) { }

            #endregion

            #region Public Properties
            
            public override string TableName
            {
                get { return "plRepPersonsCmps"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRepPersonsCmpsDataObject))]
            public slBindingCollectionView<plRepPersonsCmpsDataObject> DefaultView 
            {
                get 
                { 
                    // Only the first read builds the view; every later read reuses it.
                    if (_View == null)
                    {
                        _View = new slBindingCollectionView<plRepPersonsCmpsDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRepPersonsCmpsDataObject this[int index]
            {
                // The explicit cast throws InvalidCastException if the item at that index is some
                // other type.
                get { return (plRepPersonsCmpsDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRepPersonsCmpsDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRepPersonsCmpsDataObject New()
            {
                return (plRepPersonsCmpsDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// Maps ID, three other ...ID properties (CppaID, FipaID, PersonID) and PersonRole,
        		// each to the same name with the pl prefix, such as PersonRole to plPersonRole.
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("CppaID", "plCppaID");
        		MetaData.FieldMappings.Add("FipaID", "plFipaID");
        		MetaData.FieldMappings.Add("PersonID", "plPersonID");
        		MetaData.FieldMappings.Add("PersonRole", "plPersonRole");
            }		

        	public plRepPersonsCmpsDataObject Find(System.Predicate<plRepPersonsCmpsDataObject> match)
        	{
        		// Forwards the predicate to the generic base Find, with the element type fixed to
        		// plRepPersonsCmpsDataObject.
        		return base.Find<plRepPersonsCmpsDataObject>(match);
        	}

        	public List<plRepPersonsCmpsDataObject> FindAll(System.Predicate<plRepPersonsCmpsDataObject> match)
        	{
        		return base.FindAll<plRepPersonsCmpsDataObject>(match);
        	}
            #endregion        
    }
}
