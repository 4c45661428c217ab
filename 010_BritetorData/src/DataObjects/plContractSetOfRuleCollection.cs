/*
 * Gives a typed collection over rows of the plContractSetOfRule table, whose elements are
 * plContractSetOfRuleDataObject instances. Each member forwards to the slDataObjectCollection base
 * and casts its untyped result, so callers get the element type directly. FillMetaData tells the
 * base how four properties map to columns. DefaultView wraps the collection in a binding view that
 * is built once and then reused.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plContractSetOfRuleCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    /// <summary>
    /// Cached view, which stays null until DefaultView is first read.
    /// </summary>
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plContractSetOfRuleDataObject> _View;

    /// <summary>
    /// New and the indexer cast back to the element type given to the base here, so these must stay
    /// in agreement.
    /// </summary>
    public plContractSetOfRuleCollection() : 
      base(typeof(Britetor.Data.DataObjects.plContractSetOfRuleDataObject))
    {
    }
    
    public override System.String TableName
    {
      get
      {
        return "plContractSetOfRule";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plContractSetOfRuleDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plContractSetOfRuleDataObject> DefaultView
    {
      get
      {
        // The view is built lazily on the first read, and later reads return that same view bound
        // to this collection.
        if (_View == null)
        {
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plContractSetOfRuleDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plContractSetOfRuleDataObject this[System.Int32 index]
    {
      get
      {
        // If the base list holds an element of another type, this cast throws
        // InvalidCastException; a null entry comes back as null.
        return (Britetor.Data.DataObjects.plContractSetOfRuleDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plContractSetOfRuleDataObject value)
    {
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plContractSetOfRuleDataObject New()
    {
      return (Britetor.Data.DataObjects.plContractSetOfRuleDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      // Each property maps to its own name with a pl prefix, for example CalcOrder to plCalcOrder.
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("CoctID", "plCoctID");
      MetaData.FieldMappings.Add("SofrID", "plSofrID");
      MetaData.FieldMappings.Add("CalcOrder", "plCalcOrder");
    }
      
    public new Britetor.Data.DataObjects.plContractSetOfRuleDataObject Find(Predicate<Britetor.Data.DataObjects.plContractSetOfRuleDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plContractSetOfRuleDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plContractSetOfRuleDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
