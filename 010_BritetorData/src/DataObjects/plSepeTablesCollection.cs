/*
 * Holds plSepeTables rows as plSepeTablesDataObject items over slDataObjectCollection, adding a
 * typed data context, a cached binding view, and typed indexer, Add, New and search wrappers.
 * FillMetaData maps five properties to pl-prefixed columns and declares no relations and no
 * signature flag.
 */
#pragma warning disable 0108
using System;
using System.ComponentModel;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plSepeTablesCollection : slDataObjectCollection {
  public plSepeTablesCollection() : base(typeof(plSepeTablesDataObject)) {}

#region "Typed Properties"

/// <summary>
/// Casts the base context; a context of another type throws InvalidCastException, and a null
/// context stays null.
/// </summary>
public virtual Britetor.Data.Structure.plSepeTablesDataContext DataContext {
  get { return (Britetor.Data.Structure.plSepeTablesDataContext) this.DataObjectContext; }
}

public override string TableName { get { return "plSepeTables"; } }

private slBindingCollectionView<plSepeTablesDataObject> _View;
[slTypedCollection(typeof(plSepeTablesDataObject))]
public slBindingCollectionView<plSepeTablesDataObject> DefaultView {
  get {
    // The view is built once, on first read, and kept in _View for all later reads.
    if (_View == null) {
      _View = new slBindingCollectionView<plSepeTablesDataObject>(this);
    }
    return _View;
  }
}

public virtual plSepeTablesDataObject this[int index] {
  get { return (plSepeTablesDataObject) base[index]; }
}

public int Add(plSepeTablesDataObject value) {
  return base.AddItem(value);
}

public plSepeTablesDataObject New() {
  return (plSepeTablesDataObject) base.NewItem();
}

#endregion

  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    MetaData.FieldMappings.Add("Code", "plCode");
    MetaData.FieldMappings.Add("Description", "plDescription");
    MetaData.FieldMappings.Add("TableType", "plTableType");
    MetaData.FieldMappings.Add("RevNum", "plRevNum");
  }
  
  #region "Search"
  /// <summary>
  /// Find and FindAll hand the predicate to the base's generic search, typed to
  /// plSepeTablesDataObject.
  /// </summary>
  public plSepeTablesDataObject Find(Predicate<plSepeTablesDataObject> match) { return base.Find<plSepeTablesDataObject>(match); }
  public List<plSepeTablesDataObject> FindAll(Predicate<plSepeTablesDataObject> match) { return base.FindAll<plSepeTablesDataObject>(match); }
  #endregion
}
}
