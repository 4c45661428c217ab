/*
 * Holds vlOAEDExpPayEventDataObject rows and describes how they map to the vlOAEDExpPayEvent
 * table. The constructor gives the element type to slDataObjectCollection, and FillMetaData pairs
 * each property with a column of the same name prefixed by pl. The indexer, Add, New, Find and
 * FindAll only cast or forward to the untyped base members, and DefaultView is built on first read
 * and reused after that. vlOAEDExportParamsCollection reaches these rows through the OAEDExpID
 * column.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlOAEDExpPayEventCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlOAEDExpPayEventDataObject> _View;

    /// <summary>
    /// Passing the element type to the base is what makes the cast in New below succeed.
    /// </summary>
    public vlOAEDExpPayEventCollection() : base(typeof(vlOAEDExpPayEventDataObject))
    {
    }

    public virtual vlOAEDExpPayEventDataContext DataContext
    {
      // A null context casts to null, while a context of any other type throws
      // InvalidCastException.
      get { return (vlOAEDExpPayEventDataContext)this.DataObjectContext; }
    }

    public override string TableName
    {
      get { return "vlOAEDExpPayEvent"; }
    }

    [slTypedCollection(typeof(vlOAEDExpPayEventDataObject))]
    public slBindingCollectionView<vlOAEDExpPayEventDataObject> DefaultView
    {
      get 
      { 
        // The view is created once and cached in _View, so every later read returns the same
        // instance.
        if (_View == null)
        {
          _View = new slBindingCollectionView<vlOAEDExpPayEventDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlOAEDExpPayEventDataObject this[int index]
    {
      get { return (vlOAEDExpPayEventDataObject)base[index]; }
    }

    public int Add(vlOAEDExpPayEventDataObject value) { return base.AddItem(value); }

    public vlOAEDExpPayEventDataObject New() { return (vlOAEDExpPayEventDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("OAEDExpID", "plOAEDExpID");
      MetaData.FieldMappings.Add("PaevID", "plPaevID");
      MetaData.FieldMappings.Add("Code", "plCode");
      MetaData.FieldMappings.Add("Description", "plDescription");
      MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
      MetaData.FieldMappings.Add("Selected", "plSelected");
      // Besides the column pairs, registers a flag named Signature that is scoped to the Code
      // property.
      MetaData.ObjectScopedFlags.Add("Signature", "Code");
    }

    public vlOAEDExpPayEventDataObject Find(Predicate<vlOAEDExpPayEventDataObject> match)
    {
    return base.Find<vlOAEDExpPayEventDataObject>(match);
    }

    public List<vlOAEDExpPayEventDataObject> FindAll(Predicate<vlOAEDExpPayEventDataObject> match)
    {
    return base.FindAll<vlOAEDExpPayEventDataObject>(match);
    }
  }
}
