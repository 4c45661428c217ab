/*
 * Holds plScaleDefDim rows as plScaleDefDimDataObject items over slDataObjectCollection, wrapping
 * the base's untyped indexer, AddItem, NewItem and search in typed members. FillMetaData maps five
 * properties to columns and adds no relations or flags. Unlike plScaleCollection, this class has
 * no typed DataContext.
 */
#pragma warning disable 0108
using System;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plScaleDefDimCollection : slDataObjectCollection {
  public plScaleDefDimCollection() : base(typeof(plScaleDefDimDataObject)) {}

#region "Typed Properties"


public override string TableName { get { return "plScaleDefDim"; } }

private slBindingCollectionView<plScaleDefDimDataObject> _View;
[slTypedCollection(typeof(plScaleDefDimDataObject))]
public slBindingCollectionView<plScaleDefDimDataObject> DefaultView {
  get {
    if (_View == null) {
      _View = new slBindingCollectionView<plScaleDefDimDataObject>(this);
    }
    return _View;
  }
}

public virtual plScaleDefDimDataObject this[int index] {
  get { return (plScaleDefDimDataObject) base[index]; }
}

public int Add(plScaleDefDimDataObject value) {
  return base.AddItem(value);
}

/// <summary>
/// NewItem is typed to the base class, so its result is cast to the item type this collection was
/// constructed with.
/// </summary>
public plScaleDefDimDataObject New() {
  return (plScaleDefDimDataObject) base.NewItem();
}

#endregion

  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    // ScalID holds the plID of a plScale row. The DefDimensions relation in plScaleCollection
    // selects rows here by this plScalID column.
    MetaData.FieldMappings.Add("ScalID", "plScalID");
    MetaData.FieldMappings.Add("ScdiID", "plScdiID");
    MetaData.FieldMappings.Add("DimOrder", "plDimOrder");
    MetaData.FieldMappings.Add("InsDate", "plInsDate");
  }
  
  #region "Search"
  public plScaleDefDimDataObject Find(Predicate<plScaleDefDimDataObject> match) { return base.Find<plScaleDefDimDataObject>(match); }
  public List<plScaleDefDimDataObject> FindAll(Predicate<plScaleDefDimDataObject> match) { return base.FindAll<plScaleDefDimDataObject>(match); }
  #endregion
}
}
