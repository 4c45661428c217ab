/*
 * Holds plRegsectionDataObject rows for the plRegsection table, built on slDataObjectCollection.
 * The base class gets the row type from the constructor and the column map from FillMetaData. The
 * indexer, New, Find and FindAll narrow its results to plRegsectionDataObject by cast or by
 * generic argument. DefaultView supplies one binding view, built lazily and then reused.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRegsectionCollection: slDataObjectCollection
    {
            #region Private Members
        
        private slBindingCollectionView<plRegsectionDataObject> _View;

            #endregion

            #region Constructors
            
            public plRegsectionCollection() : base(typeof(plRegsectionDataObject)) { }

            #endregion

            #region Public Properties
            
            public virtual plRegsectionDataContext DataContext
            {
                get
                {
                    // A null context passes through this cast as null, and a context of another
                    // type makes the getter throw InvalidCastException.
                    return (plRegsectionDataContext) base.DataObjectContext;
                }
            }
            
            public override string TableName
            {
                get { return "plRegsection"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRegsectionDataObject))]
            public slBindingCollectionView<plRegsectionDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        // Built only on the first read. Later reads skip this branch and share the
                        // cached view.
                        _View = new slBindingCollectionView<plRegsectionDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRegsectionDataObject this[int index]
            {
                // Index checking is left to the base indexer. The cast throws InvalidCastException
                // if the stored item is not a plRegsectionDataObject.
                get { return (plRegsectionDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRegsectionDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRegsectionDataObject New()
            {
                // The cast succeeds only if base.NewItem returns an instance of the type handed to
                // the base constructor, or of a subtype of it.
                return (plRegsectionDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// Property names are on the left and pl-prefixed column names on the right. The
        		// first four entries match plRegionKCollection's map exactly, and RegkID adds
        		// plRegkID.
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("Code", "plCode");
        		MetaData.FieldMappings.Add("Description", "plDescription");
        		MetaData.FieldMappings.Add("RevNum", "plRevNum");
        		MetaData.FieldMappings.Add("RegkID", "plRegkID");
            }		

        	public plRegsectionDataObject Find(System.Predicate<plRegsectionDataObject> match)
        	{
        		return base.Find<plRegsectionDataObject>(match);
        	}

        	public List<plRegsectionDataObject> FindAll(System.Predicate<plRegsectionDataObject> match)
        	{
        		return base.FindAll<plRegsectionDataObject>(match);
        	}
            #endregion        
    }
}
