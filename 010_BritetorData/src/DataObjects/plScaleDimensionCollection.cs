/*
 * Holds plScaleDimension rows as plScaleDimensionDataObject items over slDataObjectCollection,
 * wrapping the base's untyped indexer, AddItem, NewItem and search in typed members. FillMetaData
 * maps five columns and adds one DimValue relation to plScaleDimValue. The class has no typed
 * DataContext and no signature flag.
 */
#pragma warning disable 0108
using System;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plScaleDimensionCollection : slDataObjectCollection {
  public plScaleDimensionCollection() : base(typeof(plScaleDimensionDataObject)) {}

#region "Typed Properties"


public override string TableName { get { return "plScaleDimension"; } }

private slBindingCollectionView<plScaleDimensionDataObject> _View;
[slTypedCollection(typeof(plScaleDimensionDataObject))]
public slBindingCollectionView<plScaleDimensionDataObject> DefaultView {
  get {
    if (_View == null) {
      _View = new slBindingCollectionView<plScaleDimensionDataObject>(this);
    }
    return _View;
  }
}

/// <summary>
/// The cast throws InvalidCastException if the base holds an item of another type at this index.
/// </summary>
public virtual plScaleDimensionDataObject this[int index] {
  get { return (plScaleDimensionDataObject) base[index]; }
}

public int Add(plScaleDimensionDataObject value) {
  return base.AddItem(value);
}

public plScaleDimensionDataObject New() {
  return (plScaleDimensionDataObject) base.NewItem();
}

#endregion

  /// <summary>
  /// The DimValue relation pairs this table's plID with plScaleDimValue.plScdiID, the column that
  /// plScaleDimValueCollection maps as ScdiID.
  /// </summary>
  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    // ScdeID holds the plID of the owning plScaleDefinition row. The Dimension relation in
    // plScaleDefinitionCollection selects rows here by this plScdeID column.
    MetaData.FieldMappings.Add("ScdeID", "plScdeID");
    MetaData.FieldMappings.Add("DimOrder", "plDimOrder");
    MetaData.FieldMappings.Add("FideID", "plFideID");
    MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");

    // Lookup Relations
    MetaData.LookupRelations.Add(new LookupRelation("DimValue", "plScaleDimValue", "plID", "plScdiID", typeof(plScaleDimValueCollection).AssemblyQualifiedName));
  }
  
  #region "Search"
  public plScaleDimensionDataObject Find(Predicate<plScaleDimensionDataObject> match) { return base.Find<plScaleDimensionDataObject>(match); }
  public List<plScaleDimensionDataObject> FindAll(Predicate<plScaleDimensionDataObject> match) { return base.FindAll<plScaleDimensionDataObject>(match); }
  #endregion
}
}
