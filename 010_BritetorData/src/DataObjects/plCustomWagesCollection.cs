/*
 * Gives a typed collection over plCustomWages rows, with a lookup relation to the detail rows held
 * by plCustomWagesDetCollection. Calls go to the slDataObjectCollection base, and results are cast
 * to plCustomWagesDataObject. DataContext does the same for plCustomWagesDataContext. FillMetaData
 * declares twelve column mappings, the WagesDet relation and a Signature flag on Description, and
 * DefaultView hands out one binding view created the first time it is read.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plCustomWagesCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCustomWagesDataObject> _View;

    public plCustomWagesCollection() : 
      base(typeof(Britetor.Data.DataObjects.plCustomWagesDataObject))
    {
    }
    
    public virtual new Britetor.Data.Structure.plCustomWagesDataContext DataContext
    {
      get
      {
        // If the base holds a context of another type, this cast throws InvalidCastException.
        return (Britetor.Data.Structure.plCustomWagesDataContext)base.DataObjectContext;
      }
    }

    public override System.String TableName
    {
      get
      {
        return "plCustomWages";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plCustomWagesDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCustomWagesDataObject> DefaultView
    {
      get
      {
        // The first getter call builds the view, and later calls share it.
        if (_View == null)
        {
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plCustomWagesDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plCustomWagesDataObject this[System.Int32 index]
    {
      get
      {
        return (Britetor.Data.DataObjects.plCustomWagesDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plCustomWagesDataObject value)
    {
      // Returns whatever base.AddItem returns; the typed parameter only keeps other element types
      // out at compile time.
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plCustomWagesDataObject New()
    {
      return (Britetor.Data.DataObjects.plCustomWagesDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("Description", "plDescription");
      MetaData.FieldMappings.Add("Category", "plCategory");
      MetaData.FieldMappings.Add("Kind", "plKind");
      MetaData.FieldMappings.Add("Surcharges", "plSurcharges");
      MetaData.FieldMappings.Add("Taxation", "plTaxation");
      MetaData.FieldMappings.Add("RevNum", "plRevNum");
      MetaData.FieldMappings.Add("Code", "plCode");
      MetaData.FieldMappings.Add("Notes", "plNotes");
      MetaData.FieldMappings.Add("WageType", "plWageType");
      MetaData.FieldMappings.Add("PacnIDOther", "plPacnIDOther");
      MetaData.FieldMappings.Add("IsFromServer", "plIsFromServer");
      // WagesDet pairs this table's plID with plCuwaID in plCustomWagesDet, which is the column
      // that plCustomWagesDetCollection maps from CuwaID, so renaming either column means changing
      // both files. The last argument is the assembly-qualified name of that collection type.
      MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("WagesDet", "plCustomWagesDet", "plID", "plCuwaID", typeof(Britetor.Data.DataObjects.plCustomWagesDetCollection).AssemblyQualifiedName));
      // The Signature flag here names the Description property, whereas plCoverageCodeNum flags
      // Code.
      MetaData.ObjectScopedFlags.Add("Signature", "Description");      
    }
    
    public new Britetor.Data.DataObjects.plCustomWagesDataObject Find(Predicate<Britetor.Data.DataObjects.plCustomWagesDataObject> match)
    {
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plCustomWagesDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plCustomWagesDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
