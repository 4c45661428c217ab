/*
 * Gives a typed collection over plCoverageCodeNum rows that also exposes its data context under a
 * typed name. Members pass straight through to the slDataObjectCollection base and cast what it
 * returns to plCoverageCodeNumDataObject or plCoverageCodeNumDataContext. FillMetaData declares
 * the layout: column names, a decimal specification for each of the three factor properties, and
 * an object-scoped flag. The binding view in DefaultView is created on first use and shared by
 * later callers.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plCoverageCodeNumCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCoverageCodeNumDataObject> _View;

    public plCoverageCodeNumCollection() : 
      base(typeof(Britetor.Data.DataObjects.plCoverageCodeNumDataObject))
    {
    }
    
    /// <summary>
    /// Reinterprets the base DataObjectContext. If it holds a context of another type, the cast
    /// throws InvalidCastException, and a null context is returned as null.
    /// </summary>
    public virtual new Britetor.Data.Structure.plCoverageCodeNumDataContext DataContext
    {
      get
      {
        return (Britetor.Data.Structure.plCoverageCodeNumDataContext)base.DataObjectContext;
      }
    }

    public override System.String TableName
    {
      get
      {
        return "plCoverageCodeNum";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plCoverageCodeNumDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCoverageCodeNumDataObject> DefaultView
    {
      get
      {
        // The first read creates the view over this collection; after that, _View is returned
        // unchanged.
        if (_View == null)
        {
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCoverageCodeNumDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plCoverageCodeNumDataObject this[System.Int32 index]
    {
      get
      {
        // Hides the base indexer so callers get the element type without casting, and an element
        // of the wrong type throws at this cast.
        return (Britetor.Data.DataObjects.plCoverageCodeNumDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plCoverageCodeNumDataObject value)
    {
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plCoverageCodeNumDataObject New()
    {
      return (Britetor.Data.DataObjects.plCoverageCodeNumDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("RevNum", "plRevNum");
      MetaData.FieldMappings.Add("Code", "plCode");
      MetaData.FieldMappings.Add("Description", "plDescription");
      // Each factor's decimal entry is added just before its column mapping, and all three use the
      // same "@:7" specification; a new factor property would follow the same pair pattern.
      MetaData.DecimalMappings.Add("EmployeeFactor", "@:7");
      MetaData.FieldMappings.Add("EmployeeFactor", "plEmployeeFactor");
      MetaData.DecimalMappings.Add("EmployerFactor", "@:7");
      MetaData.FieldMappings.Add("EmployerFactor", "plEmployerFactor");
      MetaData.DecimalMappings.Add("TotalFactor", "@:7");
      MetaData.FieldMappings.Add("TotalFactor", "plTotalFactor");
      MetaData.FieldMappings.Add("aMonth", "plaMonth");
      MetaData.FieldMappings.Add("aYear", "plaYear");
      MetaData.FieldMappings.Add("IsUserDefined", "plIsUserDefined");
      // Registers an object-scoped flag keyed "Signature" whose value names the Code property.
      MetaData.ObjectScopedFlags.Add("Signature", "Code");
    }
      
    public new Britetor.Data.DataObjects.plCoverageCodeNumDataObject Find(Predicate<Britetor.Data.DataObjects.plCoverageCodeNumDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plCoverageCodeNumDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plCoverageCodeNumDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
