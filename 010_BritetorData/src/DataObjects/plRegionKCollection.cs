/*
 * Holds plRegionKDataObject rows for the plRegionK table on top of slDataObjectCollection. The
 * constructor passes the row type to the base class, and FillMetaData supplies the
 * property-to-column map. The indexer, New, Find and FindAll only narrow the base class's results
 * to plRegionKDataObject, by cast or by generic argument, so every item reached through them must
 * be of that type. DefaultView hands out one binding view, created on first use.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRegionKCollection: slDataObjectCollection
    {
            #region Private Members
        
        /// <summary>
        /// Cache for DefaultView. It stays null until that getter first runs, then holds the same
        /// view for as long as the collection lives.
        /// </summary>
        private slBindingCollectionView<plRegionKDataObject> _View;

            #endregion

            #region Constructors
            
            public plRegionKCollection() : base(typeof(plRegionKDataObject)) { }

            #endregion

            #region Public Properties
            
            /// <summary>
            /// Casts the base DataObjectContext. A null context stays null through this explicit
            /// cast, and a context of any other type makes the getter throw InvalidCastException.
            /// </summary>
            public virtual plRegionKDataContext DataContext
            {
                get
                {
                    return (plRegionKDataContext) base.DataObjectContext;
                }
            }
            
            public override string TableName
            {
                get { return "plRegionK"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRegionKDataObject))]
            public slBindingCollectionView<plRegionKDataObject> DefaultView 
            {
                get 
                { 
                    // Lazy creation: the view wraps this collection and is built once, so every
                    // later read returns the same shared instance.
                    if (_View == null)
                    {
                        _View = new slBindingCollectionView<plRegionKDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRegionKDataObject this[int index]
            {
                get { return (plRegionKDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRegionKDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRegionKDataObject New()
            {
                return (plRegionKDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// Each entry pairs a property name with its column, and every column carries the
        		// pl prefix. For example, Code pairs with plCode, and the ID and RevNum properties
        		// pair with plID and plRevNum.
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("Code", "plCode");
        		MetaData.FieldMappings.Add("Description", "plDescription");
        		MetaData.FieldMappings.Add("RevNum", "plRevNum");
            }		

        	public plRegionKDataObject Find(System.Predicate<plRegionKDataObject> match)
        	{
        		return base.Find<plRegionKDataObject>(match);
        	}

        	public List<plRegionKDataObject> FindAll(System.Predicate<plRegionKDataObject> match)
        	{
        		return base.FindAll<plRegionKDataObject>(match);
        	}
            #endregion        
    }
}
