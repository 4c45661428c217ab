/*
 * Gives a typed collection over plDailyAnalysisCateg rows, together with a typed view of its data
 * context. Reads and additions go through the slDataObjectCollection base, and each result is cast
 * to plDailyAnalysisCategDataObject or plDailyAnalysisCategDataContext. FillMetaData maps six
 * properties to columns named with a pl prefix, and DefaultView supplies one binding view created
 * on demand.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plDailyAnalysisCategCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDailyAnalysisCategDataObject> _View;

    public plDailyAnalysisCategCollection() : 
      base(typeof(Britetor.Data.DataObjects.plDailyAnalysisCategDataObject))
    {
    }
    
    public virtual new Britetor.Data.Structure.plDailyAnalysisCategDataContext DataContext
    {
      get
      {
        // Casts the base DataObjectContext: null passes through, and a context of another type
        // throws InvalidCastException.
        return (Britetor.Data.Structure.plDailyAnalysisCategDataContext)base.DataObjectContext;
      }
    }

    public override System.String TableName
    {
      get
      {
        return "plDailyAnalysisCateg";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plDailyAnalysisCategDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDailyAnalysisCategDataObject> DefaultView
    {
      get
      {
        // The view is constructed on the first read only and then cached in _View.
        if (_View == null)
        {
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDailyAnalysisCategDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plDailyAnalysisCategDataObject this[System.Int32 index]
    {
      get
      {
        // Hides the base indexer and adds only the cast to the element type.
        return (Britetor.Data.DataObjects.plDailyAnalysisCategDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plDailyAnalysisCategDataObject value)
    {
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plDailyAnalysisCategDataObject New()
    {
      // Throws InvalidCastException if base.NewItem returns anything other than a
      // plDailyAnalysisCategDataObject or null.
      return (Britetor.Data.DataObjects.plDailyAnalysisCategDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      // Each of the six columns is the property name with pl in front, for example CatType to
      // plCatType.
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("Code", "plCode");
      MetaData.FieldMappings.Add("Description", "plDescription");
      MetaData.FieldMappings.Add("RevNum", "plRevNum");
      MetaData.FieldMappings.Add("CatType", "plCatType");
      MetaData.FieldMappings.Add("Reserved", "plReserved");
    }
      
    public new Britetor.Data.DataObjects.plDailyAnalysisCategDataObject Find(Predicate<Britetor.Data.DataObjects.plDailyAnalysisCategDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plDailyAnalysisCategDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plDailyAnalysisCategDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
