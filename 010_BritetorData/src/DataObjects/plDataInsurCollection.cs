/*
 * Gives a typed collection over plDataInsur rows. Each member hands off to the
 * slDataObjectCollection base and casts what comes back to plDataInsurDataObject. FillMetaData
 * maps each property to its pl-prefixed column and gives four amount properties a decimal
 * specification. The four share one string that contains CurrID, which is itself mapped earlier in
 * the method. DefaultView returns one binding view, created lazily.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plDataInsurCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    /// <summary>
    /// Cache for DefaultView, which stays null until that property is first read.
    /// </summary>
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDataInsurDataObject> _View;

    public plDataInsurCollection() : 
      base(typeof(Britetor.Data.DataObjects.plDataInsurDataObject))
    {
    }
    
    public override System.String TableName
    {
      get
      {
        return "plDataInsur";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plDataInsurDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDataInsurDataObject> DefaultView
    {
      get
      {
        if (_View == null)
        {
        	// The view is built once, and later reads get the cached one.
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDataInsurDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plDataInsurDataObject this[System.Int32 index]
    {
      get
      {
        // Casts the base element to plDataInsurDataObject, and a mismatched type throws
        // InvalidCastException.
        return (Britetor.Data.DataObjects.plDataInsurDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plDataInsurDataObject value)
    {
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plDataInsurDataObject New()
    {
      return (Britetor.Data.DataObjects.plDataInsurDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("HeinID", "plHeinID");
      MetaData.FieldMappings.Add("EmplID", "plEmplID");
      MetaData.FieldMappings.Add("AMKA", "plAMKA");
      MetaData.FieldMappings.Add("TIN", "plTIN");
      MetaData.FieldMappings.Add("PatyID", "plPatyID");
      MetaData.FieldMappings.Add("SalaryYearMonth", "plSalaryYearMonth");
      MetaData.FieldMappings.Add("WorkDays", "plWorkDays");
      MetaData.FieldMappings.Add("CurrID", "plCurrID");
      // Each amount gets its decimal entry first and then its column mapping; EmplContribution,
      // further down, follows the same pair pattern with the same specification.
      MetaData.DecimalMappings.Add("TotalSalary", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("TotalSalary", "plTotalSalary");
      MetaData.DecimalMappings.Add("InsuredSalary", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("InsuredSalary", "plInsuredSalary");
      MetaData.DecimalMappings.Add("Contribution", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("Contribution", "plContribution");
      MetaData.FieldMappings.Add("Comments", "plComments");
      // ContributionType and, later, EmplContrType are plain column mappings with no decimal
      // entry.
      MetaData.FieldMappings.Add("ContributionType", "plContributionType");
      MetaData.FieldMappings.Add("WakiID", "plWakiID");
      MetaData.FieldMappings.Add("MonthStart", "plMonthStart");
      MetaData.FieldMappings.Add("MonthEnd", "plMonthEnd");
      MetaData.DecimalMappings.Add("EmplContribution", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("EmplContribution", "plEmplContribution");
      MetaData.FieldMappings.Add("EmplContrType", "plEmplContrType");
      MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
    }
      
    public new Britetor.Data.DataObjects.plDataInsurDataObject Find(Predicate<Britetor.Data.DataObjects.plDataInsurDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plDataInsurDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plDataInsurDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
