/*
 * Gives a typed collection over plDEdoepap rows, with no data context accessor of its own. Each
 * member delegates to the slDataObjectCollection base and casts to plDEdoepapDataObject. The
 * metadata maps each property to its pl-prefixed column and attaches a decimal specification to
 * three amount properties. All three share one string that contains CurrID, a property mapped
 * earlier in the same method. DefaultView yields a single binding view built lazily.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plDEdoepapCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    /// <summary>
    /// Holds the view built by DefaultView, and is null until first access.
    /// </summary>
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDEdoepapDataObject> _View;

    public plDEdoepapCollection() : 
      base(typeof(Britetor.Data.DataObjects.plDEdoepapDataObject))
    {
    }
    
    public override System.String TableName
    {
      get
      {
        return "plDEdoepap";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plDEdoepapDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDEdoepapDataObject> DefaultView
    {
      get
      {
        if (_View == null)
        {
        	// Only the first read constructs the view.
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDEdoepapDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plDEdoepapDataObject this[System.Int32 index]
    {
      get
      {
        return (Britetor.Data.DataObjects.plDEdoepapDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plDEdoepapDataObject value)
    {
      // The typed parameter limits what can be added, and the return value is base.AddItem's
      // result unchanged.
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plDEdoepapDataObject New()
    {
      return (Britetor.Data.DataObjects.plDEdoepapDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("HedoID", "plHedoID");
      MetaData.FieldMappings.Add("EmplID", "plEmplID");
      MetaData.FieldMappings.Add("AMKA", "plAMKA");
      MetaData.FieldMappings.Add("PatyID", "plPatyID");
      MetaData.FieldMappings.Add("WorkDays", "plWorkDays");
      // CurrID is mapped before the amount properties, whose decimal specification contains its
      // name, so renaming CurrID should be checked against those strings.
      MetaData.FieldMappings.Add("CurrID", "plCurrID");
      // Each amount's decimal entry comes before its column mapping, and TotalSalary,
      // EmployerCharge and EmployeeCharge all use the identical specification.
      MetaData.DecimalMappings.Add("TotalSalary", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("TotalSalary", "plTotalSalary");
      MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
      MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
      MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
      MetaData.FieldMappings.Add("Comments", "plComments");
      MetaData.FieldMappings.Add("WakiID", "plWakiID");
      MetaData.FieldMappings.Add("Specialty", "plSpecialty");
      MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
    }
      
    public new Britetor.Data.DataObjects.plDEdoepapDataObject Find(Predicate<Britetor.Data.DataObjects.plDEdoepapDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plDEdoepapDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plDEdoepapDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
