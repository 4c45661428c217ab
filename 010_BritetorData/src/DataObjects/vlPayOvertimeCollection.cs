/*
 * Holds vlPayOvertimeDataObject rows for the vlPayOvertime table, and its typed accessors cast or
 * forward to slDataObjectCollection. DefaultView is built on first read and cached. FillMetaData
 * differs from the other collections because Duration and Distance each get a decimal mapping as
 * well as a column mapping. In each case the decimal entry is added just before the field entry
 * for the same property.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlPayOvertimeCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlPayOvertimeDataObject> _View;

    public vlPayOvertimeCollection() : base(typeof(vlPayOvertimeDataObject))
    {
    }

    public virtual vlPayOvertimeDataContext DataContext
    {
      // A null context casts to null, while a context of another type throws InvalidCastException.
      get { return (vlPayOvertimeDataContext)this.DataObjectContext; }
    }

    public override string TableName
    {
      get { return "vlPayOvertime"; }
    }

    [slTypedCollection(typeof(vlPayOvertimeDataObject))]
    public slBindingCollectionView<vlPayOvertimeDataObject> DefaultView
    {
      get 
      { 
        if (_View == null)
        {
          // The view is built once and cached in _View, so later reads return that same instance.
          _View = new slBindingCollectionView<vlPayOvertimeDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlPayOvertimeDataObject this[int index]
    {
      // The cast holds as long as items enter only through the typed Add and New.
      get { return (vlPayOvertimeDataObject)base[index]; }
    }

    public int Add(vlPayOvertimeDataObject value) { return base.AddItem(value); }

    public vlPayOvertimeDataObject New() { return (vlPayOvertimeDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      MetaData.FieldMappings.Add("ID", "plID");
      // Duration gets a decimal format entry keyed by the same property name as its field mapping
      // below, and Distance uses the identical format string.
      MetaData.DecimalMappings.Add("Duration", "pl:#:ho");
      MetaData.FieldMappings.Add("Duration", "plDuration");
      MetaData.FieldMappings.Add("StartTime", "plStartTime");
      MetaData.FieldMappings.Add("EndTime", "plEndTime");
      MetaData.FieldMappings.Add("SepeRes", "plSepeRes");
      MetaData.FieldMappings.Add("Ase", "plAse");
      MetaData.FieldMappings.Add("Comments", "plComments");
      MetaData.FieldMappings.Add("Cancellation", "plCancellation");
      MetaData.FieldMappings.Add("UpdateSepe", "plUpdateSepe");
      MetaData.FieldMappings.Add("Overtime", "plOvertime");
      MetaData.DecimalMappings.Add("Distance", "pl:#:ho");
      MetaData.FieldMappings.Add("Distance", "plDistance");
      MetaData.FieldMappings.Add("ReqDate", "plReqDate");
      // StartTimesec and EndTimesec are mapped as columns of their own, separate from StartTime
      // and EndTime above.
      MetaData.FieldMappings.Add("StartTimesec", "plStartTimesec");
      MetaData.FieldMappings.Add("EndTimesec", "plEndTimesec");
    }

    public vlPayOvertimeDataObject Find(Predicate<vlPayOvertimeDataObject> match)
    {
    return base.Find<vlPayOvertimeDataObject>(match);
    }

    public List<vlPayOvertimeDataObject> FindAll(Predicate<vlPayOvertimeDataObject> match)
    {
    return base.FindAll<vlPayOvertimeDataObject>(match);
    }
  }
}
