/*
 * Holds plScaleResult rows as plScaleResultDataObject items over slDataObjectCollection, giving
 * typed indexing, adding, creation and predicate search over the base's untyped members.
 * FillMetaData maps fifteen properties to columns, with no relations or flags. plScaleCollection
 * reaches these rows through its Results relation on plScalID.
 */
#pragma warning disable 0108
using System;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plScaleResultCollection : slDataObjectCollection {
  public plScaleResultCollection() : base(typeof(plScaleResultDataObject)) {}

#region "Typed Properties"


public override string TableName { get { return "plScaleResult"; } }

private slBindingCollectionView<plScaleResultDataObject> _View;
[slTypedCollection(typeof(plScaleResultDataObject))]
public slBindingCollectionView<plScaleResultDataObject> DefaultView {
  get {
    // The view is created on first read, then reused on every later read.
    if (_View == null) {
      _View = new slBindingCollectionView<plScaleResultDataObject>(this);
    }
    return _View;
  }
}

public virtual plScaleResultDataObject this[int index] {
  get { return (plScaleResultDataObject) base[index]; }
}

public int Add(plScaleResultDataObject value) {
  return base.AddItem(value);
}

public plScaleResultDataObject New() {
  return (plScaleResultDataObject) base.NewItem();
}

#endregion

  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    // ScalID holds the plID of the owning plScale row; this is the key the Results relation in
    // plScaleCollection matches on.
    MetaData.FieldMappings.Add("ScalID", "plScalID");
    // Dim1 to Dim10 are fixed columns with one property each. There is no Dim11, so a row has room
    // for ten of these values at most.
    MetaData.FieldMappings.Add("Dim1", "plDim1");
    MetaData.FieldMappings.Add("Dim2", "plDim2");
    MetaData.FieldMappings.Add("Dim3", "plDim3");
    MetaData.FieldMappings.Add("Dim4", "plDim4");
    MetaData.FieldMappings.Add("Dim5", "plDim5");
    MetaData.FieldMappings.Add("Dim6", "plDim6");
    MetaData.FieldMappings.Add("Dim7", "plDim7");
    MetaData.FieldMappings.Add("Dim8", "plDim8");
    MetaData.FieldMappings.Add("Dim9", "plDim9");
    MetaData.FieldMappings.Add("Dim10", "plDim10");
    MetaData.FieldMappings.Add("FloatValue", "plFloatValue");
    MetaData.FieldMappings.Add("StringValue", "plStringValue");
    MetaData.FieldMappings.Add("LineNum", "plLineNum");
  }
  
  #region "Search"
  public plScaleResultDataObject Find(Predicate<plScaleResultDataObject> match) { return base.Find<plScaleResultDataObject>(match); }
  public List<plScaleResultDataObject> FindAll(Predicate<plScaleResultDataObject> match) { return base.FindAll<plScaleResultDataObject>(match); }
  #endregion
}
}
