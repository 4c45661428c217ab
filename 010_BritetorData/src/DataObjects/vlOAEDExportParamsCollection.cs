/*
 * Holds vlOAEDExportParamsDataObject rows and maps each property to a pl-prefixed column of
 * vlOAEDExportParams. As in the other collections, the typed members cast or forward to
 * slDataObjectCollection, and DefaultView is made on first read. FillMetaData also declares a
 * lookup relation into vlOAEDExpPayEvent, so each parameter row is linked by key to its payroll
 * event rows. The field list largely matches vlPayrollCalcParamsCollection, but it has Company and
 * Site where that class has Companies and Sites, and it adds SubmitCode and Type.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlOAEDExportParamsCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlOAEDExportParamsDataObject> _View;

    /// <summary>
    /// The type passed here is the element type the base uses, and the casts in New and the indexer
    /// depend on it.
    /// </summary>
    public vlOAEDExportParamsCollection() : base(typeof(vlOAEDExportParamsDataObject))
    {
    }

    public virtual vlOAEDExportParamsDataContext DataContext
    {
      // A null context casts to null, while a context of another type throws InvalidCastException.
      get { return (vlOAEDExportParamsDataContext)this.DataObjectContext; }
    }

    public override string TableName
    {
      get { return "vlOAEDExportParams"; }
    }

    [slTypedCollection(typeof(vlOAEDExportParamsDataObject))]
    public slBindingCollectionView<vlOAEDExportParamsDataObject> DefaultView
    {
      get 
      { 
        // The view is built once and kept in _View, so data-bound callers share one instance.
        if (_View == null)
        {
          _View = new slBindingCollectionView<vlOAEDExportParamsDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlOAEDExportParamsDataObject this[int index]
    {
      // This casts the untyped base element, and the cast holds as long as items arrive only
      // through the typed Add and New.
      get { return (vlOAEDExportParamsDataObject)base[index]; }
    }

    /// <summary>
    /// Returns whatever AddItem reports, and the typed parameter keeps other object types out
    /// through this overload.
    /// </summary>
    public int Add(vlOAEDExportParamsDataObject value) { return base.AddItem(value); }

    public vlOAEDExportParamsDataObject New() { return (vlOAEDExportParamsDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      // Each call pairs a property name with its column name, for example PaymentDate with
      // plPaymentDate, and the two names differ only by the pl prefix.
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("PeriID", "plPeriID");
      MetaData.FieldMappings.Add("PatyID", "plPatyID");
      MetaData.FieldMappings.Add("PaprID", "plPaprID");
      MetaData.FieldMappings.Add("PaleID", "plPaleID");
      MetaData.FieldMappings.Add("Attempt", "plAttempt");
      // The From and To pairs (codes, employee codes, contract codes, hire, end and pay dates) are
      // registered as separate fields, and nothing here relates the two ends of a pair.
      MetaData.FieldMappings.Add("CodeFrom", "plCodeFrom");
      MetaData.FieldMappings.Add("CodeTo", "plCodeTo");
      MetaData.FieldMappings.Add("Codes", "plCodes");
      MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
      MetaData.FieldMappings.Add("UserID", "plUserID");
      MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
      MetaData.FieldMappings.Add("Company", "plCompany");
      MetaData.FieldMappings.Add("Site", "plSite");
      MetaData.FieldMappings.Add("EmplCodes", "plEmplCodes");
      MetaData.FieldMappings.Add("EmplCodeFrom", "plEmplCodeFrom");
      MetaData.FieldMappings.Add("EmplCodeTo", "plEmplCodeTo");
      MetaData.FieldMappings.Add("ContCodes", "plContCodes");
      MetaData.FieldMappings.Add("ContCodeFrom", "plContCodeFrom");
      MetaData.FieldMappings.Add("ContCodeTo", "plContCodeTo");
      MetaData.FieldMappings.Add("HireDateFrom", "plHireDateFrom");
      MetaData.FieldMappings.Add("HireDateTo", "plHireDateTo");
      MetaData.FieldMappings.Add("EndDateFrom", "plEndDateFrom");
      MetaData.FieldMappings.Add("EndDateTo", "plEndDateTo");
      MetaData.FieldMappings.Add("PaevID", "plPaevID");
      MetaData.FieldMappings.Add("EmplModels", "plEmplModels");
      MetaData.FieldMappings.Add("PatmIDs", "plPatmIDs");
      MetaData.FieldMappings.Add("PayDateFrom", "plPayDateFrom");
      MetaData.FieldMappings.Add("PayDateTo", "plPayDateTo");
      MetaData.FieldMappings.Add("EnableLog", "plEnableLog");
      MetaData.FieldMappings.Add("CleanWages", "plCleanWages");
      MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
      MetaData.FieldMappings.Add("Path", "plPath");
      MetaData.FieldMappings.Add("SubmitCode", "plSubmitCode");
      MetaData.FieldMappings.Add("Type", "plType");
      
      // Links this row's plID to plOAEDExpID in vlOAEDExpPayEvent, which
      // vlOAEDExpPayEventCollection maps as OAEDExpID. The relation carries the assembly-qualified
      // name of that collection type. Renaming either column on one side only leaves the relation
      // pointing at a name the other side no longer uses.
      MetaData.LookupRelations.Add(new LookupRelation("PayrollEvents", "vlOAEDExpPayEvent", "plID", "plOAEDExpID", typeof(vlOAEDExpPayEventCollection).AssemblyQualifiedName));
    }

    public vlOAEDExportParamsDataObject Find(Predicate<vlOAEDExportParamsDataObject> match)
    {
    return base.Find<vlOAEDExportParamsDataObject>(match);
    }

    public List<vlOAEDExportParamsDataObject> FindAll(Predicate<vlOAEDExportParamsDataObject> match)
    {
    return base.FindAll<vlOAEDExportParamsDataObject>(match);
    }
  }
}
