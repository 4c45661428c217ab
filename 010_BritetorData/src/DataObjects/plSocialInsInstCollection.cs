/*
 * Holds plSocialInsInst rows as plSocialInsInstDataObject items over slDataObjectCollection,
 * adding a typed data context, a cached binding view, a typed indexer, and Add, New and search
 * wrappers. FillMetaData maps seven properties to columns, declares no relations, and adds a
 * Signature flag built from Code and Description.
 */
#pragma warning disable 0108
using System;
using System.ComponentModel;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plSocialInsInstCollection : slDataObjectCollection {
  public plSocialInsInstCollection() : base(typeof(plSocialInsInstDataObject)) {}

#region "Typed Properties"

/// <summary>
/// Casts the base context; another context type throws InvalidCastException, and a null context
/// passes through as null.
/// </summary>
public virtual Britetor.Data.Structure.plSocialInsInstDataContext DataContext {
  get { return (Britetor.Data.Structure.plSocialInsInstDataContext) this.DataObjectContext; }
}

public override string TableName { get { return "plSocialInsInst"; } }

private slBindingCollectionView<plSocialInsInstDataObject> _View;
[slTypedCollection(typeof(plSocialInsInstDataObject))]
public slBindingCollectionView<plSocialInsInstDataObject> DefaultView {
  get {
    // The view is built on first read and cached in _View, so later reads share it.
    if (_View == null) {
      _View = new slBindingCollectionView<plSocialInsInstDataObject>(this);
    }
    return _View;
  }
}

public virtual plSocialInsInstDataObject this[int index] {
  get { return (plSocialInsInstDataObject) base[index]; }
}

public int Add(plSocialInsInstDataObject value) {
  return base.AddItem(value);
}

/// <summary>
/// NewItem is typed to the base class, so its result is cast to plSocialInsInstDataObject.
/// </summary>
public plSocialInsInstDataObject New() {
  return (plSocialInsInstDataObject) base.NewItem();
}

#endregion

  /// <summary>
  /// Signature lists property keys, not column names, separated by ';'. Renaming the Code or
  /// Description key therefore means changing that string as well.
  /// </summary>
  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    MetaData.FieldMappings.Add("Code", "plCode");
    MetaData.FieldMappings.Add("Description", "plDescription");
    MetaData.FieldMappings.Add("RevNum", "plRevNum");
    MetaData.FieldMappings.Add("Reserved", "plReserved");
    MetaData.FieldMappings.Add("InstType", "plInstType");
    MetaData.FieldMappings.Add("FipaID", "plFipaID");

    // Object-Scoped Flags
    MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
  }
  
  #region "Search"
  public plSocialInsInstDataObject Find(Predicate<plSocialInsInstDataObject> match) { return base.Find<plSocialInsInstDataObject>(match); }
  public List<plSocialInsInstDataObject> FindAll(Predicate<plSocialInsInstDataObject> match) { return base.FindAll<plSocialInsInstDataObject>(match); }
  #endregion
}
}
