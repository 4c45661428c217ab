/*
 * Holds plScaleDimValue rows as plScaleDimValueDataObject items over slDataObjectCollection,
 * giving typed indexing, adding, creation and search over the base's untyped calls. FillMetaData
 * maps five properties to columns and declares no relations or flags. Rows are reached from the
 * DimValue relation in plScaleDimensionCollection.
 */
#pragma warning disable 0108
using System;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plScaleDimValueCollection : slDataObjectCollection {
  public plScaleDimValueCollection() : base(typeof(plScaleDimValueDataObject)) {}

#region "Typed Properties"


public override string TableName { get { return "plScaleDimValue"; } }

private slBindingCollectionView<plScaleDimValueDataObject> _View;
[slTypedCollection(typeof(plScaleDimValueDataObject))]
public slBindingCollectionView<plScaleDimValueDataObject> DefaultView {
  get {
    // The view is made on first read and cached in _View, so later reads return the same instance.
    if (_View == null) {
      _View = new slBindingCollectionView<plScaleDimValueDataObject>(this);
    }
    return _View;
  }
}

public virtual plScaleDimValueDataObject this[int index] {
  get { return (plScaleDimValueDataObject) base[index]; }
}

public int Add(plScaleDimValueDataObject value) {
  return base.AddItem(value);
}

public plScaleDimValueDataObject New() {
  return (plScaleDimValueDataObject) base.NewItem();
}

#endregion

  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    // ScdiID holds the plID of the plScaleDimension row that owns the value; this is the key the
    // DimValue relation matches on.
    MetaData.FieldMappings.Add("ScdiID", "plScdiID");
    MetaData.FieldMappings.Add("FromValue", "plFromValue");
    MetaData.FieldMappings.Add("ToValue", "plToValue");
    MetaData.FieldMappings.Add("StringValue", "plStringValue");
  }
  
  #region "Search"
  /// <summary>
  /// Find and FindAll forward the predicate to the base's generic search, typed to
  /// plScaleDimValueDataObject.
  /// </summary>
  public plScaleDimValueDataObject Find(Predicate<plScaleDimValueDataObject> match) { return base.Find<plScaleDimValueDataObject>(match); }
  public List<plScaleDimValueDataObject> FindAll(Predicate<plScaleDimValueDataObject> match) { return base.FindAll<plScaleDimValueDataObject>(match); }
  #endregion
}
}
