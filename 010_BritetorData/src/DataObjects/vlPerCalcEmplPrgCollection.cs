/*
 * Holds vlPerCalcEmplPrgDataObject rows for the vlPerCalcEmplPrg table and maps each property to
 * its pl-prefixed column. The typed accessors cast or forward to slDataObjectCollection, and
 * DefaultView is built once on first read. Unlike the other collections in these files, it
 * declares no typed DataContext property, so any context is reached only through the base type.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlPerCalcEmplPrgCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlPerCalcEmplPrgDataObject> _View;

    /// <summary>
    /// The element type given to the base is the one that the casts in New and the indexer rely on.
    /// </summary>
    public vlPerCalcEmplPrgCollection() : base(typeof(vlPerCalcEmplPrgDataObject))
    {
    }

    public override string TableName
    {
      get { return "vlPerCalcEmplPrg"; }
    }

    [slTypedCollection(typeof(vlPerCalcEmplPrgDataObject))]
    public slBindingCollectionView<vlPerCalcEmplPrgDataObject> DefaultView
    {
      get 
      { 
        if (_View == null)
        {
          // The view is created only while _View is null, and every later read returns the same
          // instance.
          _View = new slBindingCollectionView<vlPerCalcEmplPrgDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlPerCalcEmplPrgDataObject this[int index]
    {
      // The cast holds as long as items enter only through the typed Add and New.
      get { return (vlPerCalcEmplPrgDataObject)base[index]; }
    }

    public int Add(vlPerCalcEmplPrgDataObject value) { return base.AddItem(value); }

    public vlPerCalcEmplPrgDataObject New() { return (vlPerCalcEmplPrgDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      // Each call pairs a property name with the column name formed by adding pl, for example
      // DateFrom with plDateFrom.
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("DaysType", "plDaysType");
      MetaData.FieldMappings.Add("DateFrom", "plDateFrom");
      MetaData.FieldMappings.Add("DateTo", "plDateTo");
      MetaData.FieldMappings.Add("DayNo", "plDayNo");
      MetaData.FieldMappings.Add("PosostoOAED", "plPosostoOAED");
      MetaData.FieldMappings.Add("PediID", "plPediID");
      MetaData.FieldMappings.Add("WorkDaysNo", "plWorkDaysNo");
      // DaysPososto1, DaysPososto2 and TotalDays are mapped as separate columns, and nothing here
      // derives one from the others.
      MetaData.FieldMappings.Add("DaysPososto1", "plDaysPososto1");
      MetaData.FieldMappings.Add("DaysPososto2", "plDaysPososto2");
      MetaData.FieldMappings.Add("TotalDays", "plTotalDays");
    }

    public vlPerCalcEmplPrgDataObject Find(Predicate<vlPerCalcEmplPrgDataObject> match)
    {
    return base.Find<vlPerCalcEmplPrgDataObject>(match);
    }

    public List<vlPerCalcEmplPrgDataObject> FindAll(Predicate<vlPerCalcEmplPrgDataObject> match)
    {
    return base.FindAll<vlPerCalcEmplPrgDataObject>(match);
    }
  }
}
