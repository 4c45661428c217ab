/*
 * Holds vlPayCalcEventsDataObject rows for the vlPayCalcEvents table, and its typed members cast
 * or forward to slDataObjectCollection. Its PaCalcID column, plPaCalcID, is the target of the
 * PayCalcEvents lookup that vlPayrollCalcParamsCollection declares from its own plID. Through that
 * lookup each event row points back to one calculation parameter row. Its fields are those of
 * vlOAEDExpPayEventCollection, with PaCalcID in place of OAEDExpID and without the Signature flag.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlPayCalcEventsCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlPayCalcEventsDataObject> _View;

    public vlPayCalcEventsCollection() : base(typeof(vlPayCalcEventsDataObject))
    {
    }

    public virtual vlPayCalcEventsDataContext DataContext
    {
      // A null context casts to null, while a context of another type throws InvalidCastException.
      get { return (vlPayCalcEventsDataContext)this.DataObjectContext; }
    }

    public override string TableName
    {
      get { return "vlPayCalcEvents"; }
    }

    [slTypedCollection(typeof(vlPayCalcEventsDataObject))]
    public slBindingCollectionView<vlPayCalcEventsDataObject> DefaultView
    {
      get 
      { 
        // The view is created on first read and reused after that, so every caller gets the same
        // instance.
        if (_View == null)
        {
          _View = new slBindingCollectionView<vlPayCalcEventsDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlPayCalcEventsDataObject this[int index]
    {
      get { return (vlPayCalcEventsDataObject)base[index]; }
    }

    public int Add(vlPayCalcEventsDataObject value) { return base.AddItem(value); }

    public vlPayCalcEventsDataObject New() { return (vlPayCalcEventsDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      MetaData.FieldMappings.Add("ID", "plID");
      // This column receives the parent's plID through the PayCalcEvents relation, so its name
      // must stay in step with the one used there.
      MetaData.FieldMappings.Add("PaCalcID", "plPaCalcID");
      MetaData.FieldMappings.Add("PaevID", "plPaevID");
      MetaData.FieldMappings.Add("Code", "plCode");
      MetaData.FieldMappings.Add("Description", "plDescription");
      MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
      MetaData.FieldMappings.Add("Selected", "plSelected");
    }

    public vlPayCalcEventsDataObject Find(Predicate<vlPayCalcEventsDataObject> match)
    {
    return base.Find<vlPayCalcEventsDataObject>(match);
    }

    public List<vlPayCalcEventsDataObject> FindAll(Predicate<vlPayCalcEventsDataObject> match)
    {
    return base.FindAll<vlPayCalcEventsDataObject>(match);
    }
  }
}
