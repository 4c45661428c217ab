/*
 * Holds plRetroCalcTypeDataObject rows for the plRetroCalcType table, layered on
 * slDataObjectCollection. The constructor gives the base class the row type, and FillMetaData
 * gives it four property-to-column pairs. The other members cast or type-parameterise the base
 * class's results, and DefaultView offers a single binding view made on first use. No typed
 * DataContext property is declared here.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRetroCalcTypeCollection: slDataObjectCollection
    {
            #region Private Members
        
        /// <summary>
        /// Holds the lazily created DefaultView; it is null before the first access.
        /// </summary>
        private slBindingCollectionView<plRetroCalcTypeDataObject> _View;

            #endregion

            #region Constructors
            
            public plRetroCalcTypeCollection() : base(typeof(plRetroCalcTypeDataObject)) { }

            #endregion

            #region Public Properties
            
            public override string TableName
            {
                // Overrides the base TableName. It must name the table that actually holds the
                // pl-prefixed columns listed in FillMetaData.
                get { return "plRetroCalcType"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRetroCalcTypeDataObject))]
            public slBindingCollectionView<plRetroCalcTypeDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        _View = new slBindingCollectionView<plRetroCalcTypeDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRetroCalcTypeDataObject this[int index]
            {
                // Get-only and virtual. The cast throws InvalidCastException for an item of any
                // other type.
                get { return (plRetroCalcTypeDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRetroCalcTypeDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRetroCalcTypeDataObject New()
            {
                return (plRetroCalcTypeDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// ProcessNum, Description and PaedID follow the same rule as ID: the column name
        		// is the property name with pl in front.
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("ProcessNum", "plProcessNum");
        		MetaData.FieldMappings.Add("Description", "plDescription");
        		MetaData.FieldMappings.Add("PaedID", "plPaedID");
            }		

        	public plRetroCalcTypeDataObject Find(System.Predicate<plRetroCalcTypeDataObject> match)
        	{
        		return base.Find<plRetroCalcTypeDataObject>(match);
        	}

        	public List<plRetroCalcTypeDataObject> FindAll(System.Predicate<plRetroCalcTypeDataObject> match)
        	{
        		// Hands the predicate to the base FindAll with the element type fixed, and returns
        		// its typed List as is.
        		return base.FindAll<plRetroCalcTypeDataObject>(match);
        	}
            #endregion        
    }
}
