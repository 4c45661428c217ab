/*
 * Holds vlPayrollCalcParamsDataObject rows for vlPayrollCalcParams and maps each property to a
 * pl-prefixed column. The typed accessors cast or forward to slDataObjectCollection, and
 * DefaultView is made once and cached. FillMetaData also declares a PayCalcEvents lookup into
 * vlPayCalcEvents, which ties each parameter row to its event rows through their PaCalcID column.
 * Most entries match vlOAEDExportParamsCollection, but this class uses Companies and Sites in
 * place of Company and Site. It also adds further fields, starting with PayrollCalc.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
  public class vlPayrollCalcParamsCollection : slDataObjectCollection
  {
    slBindingCollectionView<vlPayrollCalcParamsDataObject> _View;

    /// <summary>
    /// The element type handed to the base is the one that the casts in New and the indexer rely
    /// on.
    /// </summary>
    public vlPayrollCalcParamsCollection() : base(typeof(vlPayrollCalcParamsDataObject))
    {
    }

    public virtual vlPayrollCalcParamsDataContext DataContext
    {
      // A null context casts to null, while a context of another type throws InvalidCastException.
      get { return (vlPayrollCalcParamsDataContext)this.DataObjectContext; }
    }

    public override string TableName
    {
      get { return "vlPayrollCalcParams"; }
    }

    [slTypedCollection(typeof(vlPayrollCalcParamsDataObject))]
    public slBindingCollectionView<vlPayrollCalcParamsDataObject> DefaultView
    {
      get 
      { 
        if (_View == null)
        {
          // The view is created only when it is null and then reused, so every caller binds to one
          // instance.
          _View = new slBindingCollectionView<vlPayrollCalcParamsDataObject>(this); 
        }
        return _View; 
      }
    }

    public virtual vlPayrollCalcParamsDataObject this[int index]
    {
      // The cast holds as long as items enter only through the typed Add and New.
      get { return (vlPayrollCalcParamsDataObject)base[index]; }
    }

    /// <summary>
    /// Returns whatever AddItem reports, and only this element type is accepted through this
    /// overload.
    /// </summary>
    public int Add(vlPayrollCalcParamsDataObject value) { return base.AddItem(value); }

    /// <summary>
    /// The cast relies on the base creating an object of the type given in the constructor.
    /// </summary>
    public vlPayrollCalcParamsDataObject New() { return (vlPayrollCalcParamsDataObject)base.NewItem(); }

    protected override void FillMetaData(DataObjectMetaData MetaData)
    {
      // Each call pairs a property with its column name, and the two differ only by the pl prefix,
      // for example PeriID with plPeriID.
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("PeriID", "plPeriID");
      MetaData.FieldMappings.Add("PatyID", "plPatyID");
      MetaData.FieldMappings.Add("PaprID", "plPaprID");
      MetaData.FieldMappings.Add("PaleID", "plPaleID");
      MetaData.FieldMappings.Add("Attempt", "plAttempt");
      MetaData.FieldMappings.Add("CodeFrom", "plCodeFrom");
      MetaData.FieldMappings.Add("CodeTo", "plCodeTo");
      MetaData.FieldMappings.Add("Codes", "plCodes");
      MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
      MetaData.FieldMappings.Add("UserID", "plUserID");
      MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
      MetaData.FieldMappings.Add("Companies", "plCompanies");
      MetaData.FieldMappings.Add("Sites", "plSites");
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
      MetaData.FieldMappings.Add("PayrollCalc", "plPayrollCalc");
      MetaData.FieldMappings.Add("EmplCategory", "plEmplCategory");
      MetaData.FieldMappings.Add("SpecialContract", "plSpecialContract");
      MetaData.FieldMappings.Add("ModPeriodic", "plModPeriodic");
      MetaData.FieldMappings.Add("FideCleanWages", "plFideCleanWages");
      // ToPeriID, ToPaymentDate, ToPatyID, ToPaprID and ToPaleID repeat the PeriID, PaymentDate,
      // PatyID, PaprID and PaleID keys above as a second set with a To prefix.
      MetaData.FieldMappings.Add("ToPeriID", "plToPeriID");
      MetaData.FieldMappings.Add("ToPaymentDate", "plToPaymentDate");
      MetaData.FieldMappings.Add("ToPatyID", "plToPatyID");
      MetaData.FieldMappings.Add("ToPaprID", "plToPaprID");
      MetaData.FieldMappings.Add("ToPaleID", "plToPaleID");
      MetaData.FieldMappings.Add("PostHist", "plPostHist");
      MetaData.FieldMappings.Add("PostHisDay", "plPostHisDay");
      
      // Links this row's plID to plPaCalcID in vlPayCalcEvents, which vlPayCalcEventsCollection
      // maps as PaCalcID, and names that collection by its assembly-qualified type name. Both
      // column names must stay in step across the two classes.
      MetaData.LookupRelations.Add(new LookupRelation("PayCalcEvents", "vlPayCalcEvents", "plID", "plPaCalcID", typeof(vlPayCalcEventsCollection).AssemblyQualifiedName));
    }

    public vlPayrollCalcParamsDataObject Find(Predicate<vlPayrollCalcParamsDataObject> match)
    {
    return base.Find<vlPayrollCalcParamsDataObject>(match);
    }

    public List<vlPayrollCalcParamsDataObject> FindAll(Predicate<vlPayrollCalcParamsDataObject> match)
    {
    return base.FindAll<vlPayrollCalcParamsDataObject>(match);
    }
  }
}
