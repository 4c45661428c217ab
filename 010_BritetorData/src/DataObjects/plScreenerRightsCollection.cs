/*
 * Holds plScreenerRights rows as plScreenerRightsDataObject items over slDataObjectCollection,
 * with typed indexer, Add, New and search wrappers and a cached binding view. FillMetaData maps
 * four properties to columns and adds no relations. plScreenersCollection reaches these rows
 * through its Rights relation.
 */
#pragma warning disable 0108
using System;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plScreenerRightsCollection : slDataObjectCollection {
  public plScreenerRightsCollection() : base(typeof(plScreenerRightsDataObject)) {}

#region "Typed Properties"


public override string TableName { get { return "plScreenerRights"; } }

private slBindingCollectionView<plScreenerRightsDataObject> _View;
[slTypedCollection(typeof(plScreenerRightsDataObject))]
public slBindingCollectionView<plScreenerRightsDataObject> DefaultView {
  get {
    if (_View == null) {
      _View = new slBindingCollectionView<plScreenerRightsDataObject>(this);
    }
    return _View;
  }
}

/// <summary>
/// Casts the base item; an item of another type makes the cast throw InvalidCastException.
/// </summary>
public virtual plScreenerRightsDataObject this[int index] {
  get { return (plScreenerRightsDataObject) base[index]; }
}

public int Add(plScreenerRightsDataObject value) {
  return base.AddItem(value);
}

/// <summary>
/// NewItem returns the base type, so its result is cast to plScreenerRightsDataObject.
/// </summary>
public plScreenerRightsDataObject New() {
  return (plScreenerRightsDataObject) base.NewItem();
}

#endregion

  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    MetaData.FieldMappings.Add("CompID", "plCompID");
    MetaData.FieldMappings.Add("UserID", "plUserID");
    // ScreenID holds the plID of a plScreeners row. The Rights relation in plScreenersCollection
    // selects rows here by this plScreenID column.
    MetaData.FieldMappings.Add("ScreenID", "plScreenID");
  }
  
  #region "Search"
  public plScreenerRightsDataObject Find(Predicate<plScreenerRightsDataObject> match) { return base.Find<plScreenerRightsDataObject>(match); }
  public List<plScreenerRightsDataObject> FindAll(Predicate<plScreenerRightsDataObject> match) { return base.FindAll<plScreenerRightsDataObject>(match); }
  #endregion
}
}
