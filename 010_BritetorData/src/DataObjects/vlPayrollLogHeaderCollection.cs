/*
 * Holds vlPayrollLogHeaderDataObject rows for the vlPayrollLogHeader table. FillMetaData pairs
 * each property with its pl-prefixed column. The typed indexer, Add, New, Find and FindAll cast or
 * forward to slDataObjectCollection, and DefaultView is created on first read and then reused. No
 * lookup relations or decimal mappings are declared, so only plain column mappings describe this
 * table.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlPayrollLogHeaderCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlPayrollLogHeaderDataObject> _View;

    /// <summary>
    /// The element type given to the base is the one that the casts in New and the indexer depend
    /// on.
    /// </summary>
    public vlPayrollLogHeaderCollection() : base(typeof(vlPayrollLogHeaderDataObject))
    {
    }

    public virtual vlPayrollLogHeaderDataContext DataContext
    {
      // A null context casts to null, while a context of another type throws InvalidCastException.
      get { return (vlPayrollLogHeaderDataContext)this.DataObjectContext; }
    }

    public override string TableName
    {
      get { return "vlPayrollLogHeader"; }
    }

    [slTypedCollection(typeof(vlPayrollLogHeaderDataObject))]
    public slBindingCollectionView<vlPayrollLogHeaderDataObject> DefaultView
    {
      get 
      { 
        if (_View == null)
        {
          // The view is built once and kept in _View, so every later read shares it.
          _View = new slBindingCollectionView<vlPayrollLogHeaderDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlPayrollLogHeaderDataObject this[int index]
    {
      // The cast holds as long as items are added only through the typed Add and New.
      get { return (vlPayrollLogHeaderDataObject)base[index]; }
    }

    public int Add(vlPayrollLogHeaderDataObject value) { return base.AddItem(value); }

    public vlPayrollLogHeaderDataObject New() { return (vlPayrollLogHeaderDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      // Property and column names differ only by the pl prefix, for example EmplID and plEmplID.
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("Subsystem", "plSubsystem");
      MetaData.FieldMappings.Add("EmplID", "plEmplID");
      MetaData.FieldMappings.Add("PersID", "plPersID");
      MetaData.FieldMappings.Add("PeriID", "plPeriID");
      // Attempt maps to plAttempt, the same column name used by the calculation and export
      // parameter tables.
      MetaData.FieldMappings.Add("Attempt", "plAttempt");
      MetaData.FieldMappings.Add("ProcessNum", "plProcessNum");
      MetaData.FieldMappings.Add("CoctID", "plCoctID");
      MetaData.FieldMappings.Add("PatyID", "plPatyID");
      MetaData.FieldMappings.Add("PaprID", "plPaprID");
      MetaData.FieldMappings.Add("PaleID", "plPaleID");
      MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
      MetaData.FieldMappings.Add("Period", "plPeriod");
    }

    public vlPayrollLogHeaderDataObject Find(Predicate<vlPayrollLogHeaderDataObject> match)
    {
    return base.Find<vlPayrollLogHeaderDataObject>(match);
    }

    public List<vlPayrollLogHeaderDataObject> FindAll(Predicate<vlPayrollLogHeaderDataObject> match)
    {
    return base.FindAll<vlPayrollLogHeaderDataObject>(match);
    }
  }
}
