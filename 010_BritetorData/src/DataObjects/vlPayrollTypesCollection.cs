/*
 * Holds vlPayrollTypesDataObject rows for the vlPayrollTypes table and maps only three properties,
 * ID, PatyID and Used, to their pl-prefixed columns. The typed accessors cast or forward to
 * slDataObjectCollection, and DefaultView is created once on first read.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlPayrollTypesCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlPayrollTypesDataObject> _View;

    public vlPayrollTypesCollection() : base(typeof(vlPayrollTypesDataObject))
    {
    }

    public virtual vlPayrollTypesDataContext DataContext
    {
      // A null context casts to null, while a context of another type throws InvalidCastException.
      get { return (vlPayrollTypesDataContext)this.DataObjectContext; }
    }

    public override string TableName
    {
      get { return "vlPayrollTypes"; }
    }

    [slTypedCollection(typeof(vlPayrollTypesDataObject))]
    public slBindingCollectionView<vlPayrollTypesDataObject> DefaultView
    {
      get 
      { 
        if (_View == null)
        {
          // The view is created on first read and cached, so all callers share one instance.
          _View = new slBindingCollectionView<vlPayrollTypesDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlPayrollTypesDataObject this[int index]
    {
      // The cast holds as long as items enter only through the typed Add and New.
      get { return (vlPayrollTypesDataObject)base[index]; }
    }

    public int Add(vlPayrollTypesDataObject value) { return base.AddItem(value); }

    public vlPayrollTypesDataObject New() { return (vlPayrollTypesDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      // Only these three pairs are registered, so any other property has no column here.
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("PatyID", "plPatyID");
      MetaData.FieldMappings.Add("Used", "plUsed");
    }

    public vlPayrollTypesDataObject Find(Predicate<vlPayrollTypesDataObject> match)
    {
    return base.Find<vlPayrollTypesDataObject>(match);
    }

    public List<vlPayrollTypesDataObject> FindAll(Predicate<vlPayrollTypesDataObject> match)
    {
    return base.FindAll<vlPayrollTypesDataObject>(match);
    }
  }
}
