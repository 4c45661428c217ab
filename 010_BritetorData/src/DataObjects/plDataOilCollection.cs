/*
 * Gives a typed collection over plDataOil rows. Members delegate to the slDataObjectCollection
 * base and cast to plDataOilDataObject, and DefaultView supplies a binding view created lazily.
 * FillMetaData maps each property to a pl-prefixed column and attaches a decimal specification to
 * six properties. Five amounts share one string that contains CurrID, while OvertimeHours uses a
 * different one. Each decimal entry is registered just before the column mapping of the same
 * property.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plDataOilCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    /// <summary>
    /// Null until DefaultView first runs.
    /// </summary>
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDataOilDataObject> _View;

    public plDataOilCollection() : 
      base(typeof(Britetor.Data.DataObjects.plDataOilDataObject))
    {
    }
    
    public override System.String TableName
    {
      get
      {
        return "plDataOil";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plDataOilDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDataOilDataObject> DefaultView
    {
      get
      {
        if (_View == null)
        {
        	// The view is constructed only when the cache is empty.
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDataOilDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plDataOilDataObject this[System.Int32 index]
    {
      get
      {
        // Casts the untyped base element, and a null element stays null.
        return (Britetor.Data.DataObjects.plDataOilDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plDataOilDataObject value)
    {
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plDataOilDataObject New()
    {
      // Throws InvalidCastException if base.NewItem yields another type.
      return (Britetor.Data.DataObjects.plDataOilDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("HeoiID", "plHeoiID");
      MetaData.FieldMappings.Add("EmplID", "plEmplID");
      MetaData.FieldMappings.Add("AMKA", "plAMKA");
      MetaData.FieldMappings.Add("TIN", "plTIN");
      MetaData.FieldMappings.Add("PatyID", "plPatyID");
      MetaData.FieldMappings.Add("SalaryYearMonth", "plSalaryYearMonth");
      MetaData.FieldMappings.Add("YearMonthStart", "plYearMonthStart");
      MetaData.FieldMappings.Add("YearMonthEnd", "plYearMonthEnd");
      MetaData.FieldMappings.Add("WorkDays", "plWorkDays");
      MetaData.FieldMappings.Add("StampType", "plStampType");
      // OvertimeHours is the only property here with this specification, and it is added before
      // CurrID is mapped, unlike the amounts below.
      MetaData.DecimalMappings.Add("OvertimeHours", "pl:#:ho");
      MetaData.FieldMappings.Add("OvertimeHours", "plOvertimeHours");
      MetaData.FieldMappings.Add("CurrID", "plCurrID");
      MetaData.DecimalMappings.Add("TotalSalary", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("TotalSalary", "plTotalSalary");
      MetaData.DecimalMappings.Add("InsuredSalary", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("InsuredSalary", "plInsuredSalary");
      MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
      MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
      MetaData.FieldMappings.Add("Comments", "plComments");
      MetaData.FieldMappings.Add("IncomeType", "plIncomeType");
      MetaData.FieldMappings.Add("WakiID", "plWakiID");
      MetaData.FieldMappings.Add("IncomeTypeDescr", "plIncomeTypeDescr");
      // Salary sits after the descriptive fields but takes the same specification as the other
      // four amounts.
      MetaData.DecimalMappings.Add("Salary", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("Salary", "plSalary");
      MetaData.FieldMappings.Add("MonthStart", "plMonthStart");
      MetaData.FieldMappings.Add("MonthEnd", "plMonthEnd");
      MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
    }
      
    public new Britetor.Data.DataObjects.plDataOilDataObject Find(Predicate<Britetor.Data.DataObjects.plDataOilDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plDataOilDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plDataOilDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
