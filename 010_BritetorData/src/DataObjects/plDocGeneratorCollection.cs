/*
 * Gives a typed collection over plDocGenerator rows, plus a typed accessor for its data context.
 * Each member passes to the slDataObjectCollection base and casts the result to
 * plDocGeneratorDataObject or plDocGeneratorDataContext. FillMetaData maps six properties,
 * including three DocText variants, to pl-prefixed columns, and DefaultView returns one binding
 * view built on first use.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects 
{
  public class plDocGeneratorCollection : DalreTix.Base.DataObjects.slDataObjectCollection
  {
    private DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDocGeneratorDataObject> _View;

    public plDocGeneratorCollection() : 
      base(typeof(Britetor.Data.DataObjects.plDocGeneratorDataObject))
    {
    }
    
    public virtual new Britetor.Data.Structure.plDocGeneratorDataContext DataContext
    {
      get
      {
        // A null base context passes through, and a context of another type throws
        // InvalidCastException.
        return (Britetor.Data.Structure.plDocGeneratorDataContext)base.DataObjectContext;
      }
    }

    public override System.String TableName
    {
      get
      {
        return "plDocGenerator";
      }
    }

    [DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(Britetor.Data.DataObjects.plDocGeneratorDataObject))] 
    public DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDocGeneratorDataObject> DefaultView
    {
      get
      {
        if (_View == null)
        {
        	// The view is created once, then reused for every later read.
        	_View = new DalreTix.Base.DataObjects.slBindingCollectionView<Britetor.Data.DataObjects.plDocGeneratorDataObject>(this);
        }
        return _View;
      }
    }

    public virtual new Britetor.Data.DataObjects.plDocGeneratorDataObject this[System.Int32 index]
    {
      get
      {
        return (Britetor.Data.DataObjects.plDocGeneratorDataObject)base[index];
      }
    }

    public System.Int32 Add(Britetor.Data.DataObjects.plDocGeneratorDataObject value)
    {
      // Returns the result of base.AddItem unchanged.
      return base.AddItem(value);
    }

    public new Britetor.Data.DataObjects.plDocGeneratorDataObject New()
    {
      return (Britetor.Data.DataObjects.plDocGeneratorDataObject)base.NewItem();
    }
      
    protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData) 
    {
      MetaData.FieldMappings.Add("ID", "plID");
      MetaData.FieldMappings.Add("Code", "plCode");
      MetaData.FieldMappings.Add("Description", "plDescription");
      // Each text form has its own column, so DocText, DocTextHtml and DocTextRtf map to
      // plDocText, plDocTextHtml and plDocTextRtf.
      MetaData.FieldMappings.Add("DocText", "plDocText");
      MetaData.FieldMappings.Add("DocTextHtml", "plDocTextHtml");
      MetaData.FieldMappings.Add("DocTextRtf", "plDocTextRtf");
    }
      
    public new Britetor.Data.DataObjects.plDocGeneratorDataObject Find(Predicate<Britetor.Data.DataObjects.plDocGeneratorDataObject> match)
    {
      // Returns the base result directly; this member only narrows the predicate and return types.
      return base.Find(match);
    }
    
    public new List<Britetor.Data.DataObjects.plDocGeneratorDataObject> FindAll(Predicate<Britetor.Data.DataObjects.plDocGeneratorDataObject> match)
    {
      return base.FindAll(match);
    }
  }
}
