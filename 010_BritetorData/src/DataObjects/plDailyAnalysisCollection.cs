/*
 * Gives a typed collection over plDailyAnalysis rows, the widest mapping in this group, with a
 * lookup relation to hourly rows. Members forward to the slDataObjectCollection base and cast
 * results to plDailyAnalysisDataObject or plDailyAnalysisDataContext. FillMetaData declares
 * thirty-two column mappings and the HourlyAnal relation, which names plHourlyAnalysisCollection
 * by its assembly-qualified type name. DefaultView gives out a single binding view built on first
 * use.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plDailyAnalysisCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDailyAnalysisDataObject> _View;

    public plDailyAnalysisCollection() : 
      base(typeof(Britetor.Data.DataObjects.plDailyAnalysisDataObject))
    {
    }
    
    /// <summary>
    /// Gives typed access to the base DataObjectContext, and fails with InvalidCastException if
    /// that context is of another type.
    /// </summary>
    public virtual new Britetor.Data.Structure.plDailyAnalysisDataContext DataContext
    {
      get
      {
        return (Britetor.Data.Structure.plDailyAnalysisDataContext)base.DataObjectContext;
      }
    }

    public override System.String TableName
    {
      get
      {
        return "plDailyAnalysis";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plDailyAnalysisDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDailyAnalysisDataObject> DefaultView
    {
      get
      {
        if (_View == null)
        {
        	// The first access builds the view, and every later access returns that same instance.
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDailyAnalysisDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plDailyAnalysisDataObject this[System.Int32 index]
    {
      get
      {
        return (Britetor.Data.DataObjects.plDailyAnalysisDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plDailyAnalysisDataObject value)
    {
      // Returns base.AddItem's result as is.
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plDailyAnalysisDataObject New()
    {
      // Applies the same cast pattern as the indexer to the object that base.NewItem returns.
      return (Britetor.Data.DataObjects.plDailyAnalysisDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("Date", "plDate");
      MetaData.FieldMappings.Add("EstlID", "plEstlID");
      MetaData.FieldMappings.Add("EmplID", "plEmplID");
      // Times come in three From and To pairs, Act, Sched and Res, and each pair is mapped to its
      // own two columns.
      MetaData.FieldMappings.Add("ActTimeFrom", "plActTimeFrom");
      MetaData.FieldMappings.Add("ActTimeTo", "plActTimeTo");
      MetaData.FieldMappings.Add("SchedTimeFrom", "plSchedTimeFrom");
      MetaData.FieldMappings.Add("SchedTimeTo", "plSchedTimeTo");
      MetaData.FieldMappings.Add("ResTimeFrom", "plResTimeFrom");
      MetaData.FieldMappings.Add("ResTimeTo", "plResTimeTo");
      MetaData.FieldMappings.Add("ClmaID", "plClmaID");
      MetaData.FieldMappings.Add("DcatID", "plDcatID");
      MetaData.FieldMappings.Add("Comments", "plComments");
      MetaData.FieldMappings.Add("RevNum", "plRevNum");
      MetaData.FieldMappings.Add("AbsaID", "plAbsaID");
      MetaData.FieldMappings.Add("AbscID", "plAbscID");
      MetaData.FieldMappings.Add("Protected", "plProtected");
      MetaData.FieldMappings.Add("PasdID", "plPasdID");
      // The plural properties have columns separate from the singular ones, so ActTimeFroms maps
      // to plActTimeFroms and not to plActTimeFrom.
      MetaData.FieldMappings.Add("ActTimeFroms", "plActTimeFroms");
      MetaData.FieldMappings.Add("ActTimeTos", "plActTimeTos");
      MetaData.FieldMappings.Add("SchedTimeFroms", "plSchedTimeFroms");
      MetaData.FieldMappings.Add("SchedTimeTos", "plSchedTimeTos");
      MetaData.FieldMappings.Add("ResTimeFroms", "plResTimeFroms");
      MetaData.FieldMappings.Add("ResTimeTos", "plResTimeTos");
      MetaData.FieldMappings.Add("PeriID", "plPeriID");
      MetaData.FieldMappings.Add("EsteID", "plEsteID");
      MetaData.FieldMappings.Add("ValidDate", "plValidDate");
      MetaData.FieldMappings.Add("CalcSignature", "plCalcSignature");
      MetaData.FieldMappings.Add("ContractID", "plContractID");
      MetaData.FieldMappings.Add("PersonID", "plPersonID");
      MetaData.FieldMappings.Add("IsTemp", "plIsTemp");
      MetaData.FieldMappings.Add("IsScheduled", "plIsScheduled");
      // HourlyAnal pairs this table's plID with plDanlID in plHourlyAnalysis. The last argument
      // comes from typeof, so renaming or moving plHourlyAnalysisCollection changes the string
      // passed here.
      MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("HourlyAnal", "plHourlyAnalysis", "plID", "plDanlID", typeof(Britetor.Data.DataObjects.plHourlyAnalysisCollection).AssemblyQualifiedName));
    }
      
    public new Britetor.Data.DataObjects.plDailyAnalysisDataObject Find(Predicate<Britetor.Data.DataObjects.plDailyAnalysisDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plDailyAnalysisDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plDailyAnalysisDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
