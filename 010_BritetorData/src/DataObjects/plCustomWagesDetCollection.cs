/*
 * Gives a typed collection over plCustomWagesDet rows, the detail side of the WagesDet lookup that
 * plCustomWagesCollection declares. Members forward to the slDataObjectCollection base and cast
 * results to plCustomWagesDetDataObject. DefaultView is a binding view built once on demand, and
 * FillMetaData maps four properties to columns with a pl prefix.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plCustomWagesDetCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCustomWagesDetDataObject> _View;

    public plCustomWagesDetCollection() : 
      base(typeof(Britetor.Data.DataObjects.plCustomWagesDetDataObject))
    {
    }
    
    public override System.String TableName
    {
      get
      {
        return "plCustomWagesDet";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plCustomWagesDetDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCustomWagesDetDataObject> DefaultView
    {
      get
      {
        if (_View == null)
        {
        	// The view is created only while _View is still null, so all callers share the first
        	// one.
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCustomWagesDetDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plCustomWagesDetDataObject this[System.Int32 index]
    {
      get
      {
        // Casts the base element, and a mismatched type throws InvalidCastException.
        return (Britetor.Data.DataObjects.plCustomWagesDetDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plCustomWagesDetDataObject value)
    {
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plCustomWagesDetDataObject New()
    {
      return (Britetor.Data.DataObjects.plCustomWagesDetDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      MetaData.FieldMappings.Add("ID", "plID");
      // The WagesDet relation in plCustomWagesCollection refers to plCuwaID by this literal name,
      // so it has to keep that name.
      MetaData.FieldMappings.Add("CuwaID", "plCuwaID");
      MetaData.FieldMappings.Add("FideID", "plFideID");
      MetaData.FieldMappings.Add("RuleID", "plRuleID");
    }
      
    public new Britetor.Data.DataObjects.plCustomWagesDetDataObject Find(Predicate<Britetor.Data.DataObjects.plCustomWagesDetDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plCustomWagesDetDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plCustomWagesDetDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
