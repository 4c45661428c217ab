/*
 * Holds vlPerIrregularWageDataObject rows for the vlPerIrregularWage table, and its typed members
 * cast or forward to slDataObjectCollection. FillMetaData pairs each property with its pl-prefixed
 * column. DefaultView is created on first read and then reused. No lookup relation is declared
 * here.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlPerIrregularWageCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlPerIrregularWageDataObject> _View;

    public vlPerIrregularWageCollection() : base(typeof(vlPerIrregularWageDataObject))
    {
    }

    public virtual vlPerIrregularWageDataContext DataContext
    {
      // A null context casts to null, while a context of another type throws InvalidCastException.
      get { return (vlPerIrregularWageDataContext)this.DataObjectContext; }
    }

    public override string TableName
    {
      get { return "vlPerIrregularWage"; }
    }

    [slTypedCollection(typeof(vlPerIrregularWageDataObject))]
    public slBindingCollectionView<vlPerIrregularWageDataObject> DefaultView
    {
      get 
      { 
        if (_View == null)
        {
          // The view is built once and cached in _View, so every later read returns that same
          // instance.
          _View = new slBindingCollectionView<vlPerIrregularWageDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlPerIrregularWageDataObject this[int index]
    {
      // The cast holds as long as items enter only through the typed Add and New.
      get { return (vlPerIrregularWageDataObject)base[index]; }
    }

    public int Add(vlPerIrregularWageDataObject value) { return base.AddItem(value); }

    public vlPerIrregularWageDataObject New() { return (vlPerIrregularWageDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      MetaData.FieldMappings.Add("ID", "plID");
      // AllFideID, PrevFideID and CurrentFideID are three separate columns, and this class sets no
      // relation between them.
      MetaData.FieldMappings.Add("AllFideID", "plAllFideID");
      MetaData.FieldMappings.Add("PediID", "plPediID");
      MetaData.FieldMappings.Add("PrevFideID", "plPrevFideID");
      MetaData.FieldMappings.Add("Vasi", "plVasi");
      MetaData.FieldMappings.Add("CurrentFideID", "plCurrentFideID");
      MetaData.FieldMappings.Add("ScciID", "plScciID");
    }

    public vlPerIrregularWageDataObject Find(Predicate<vlPerIrregularWageDataObject> match)
    {
    return base.Find<vlPerIrregularWageDataObject>(match);
    }

    public List<vlPerIrregularWageDataObject> FindAll(Predicate<vlPerIrregularWageDataObject> match)
    {
    return base.FindAll<vlPerIrregularWageDataObject>(match);
    }
  }
}
