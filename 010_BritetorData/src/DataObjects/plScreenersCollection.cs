/*
 * Holds plScreeners rows as plScreenersDataObject items over slDataObjectCollection, with a typed
 * data context, a cached binding view, and a typed indexer, Add, New and search. FillMetaData maps
 * seven properties to columns and links each row to its plScreenerRights and plAppEntLDef rows. It
 * also adds a Signature flag built from Code and Description.
 */
#pragma warning disable 0108
using System;
using System.ComponentModel;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plScreenersCollection : slDataObjectCollection {
  public plScreenersCollection() : base(typeof(plScreenersDataObject)) {}

#region "Typed Properties"

/// <summary>
/// Casts the base context; a context of another type throws InvalidCastException, and null is
/// passed through.
/// </summary>
public virtual Britetor.Data.Structure.plScreenersDataContext DataContext {
  get { return (Britetor.Data.Structure.plScreenersDataContext) this.DataObjectContext; }
}

public override string TableName { get { return "plScreeners"; } }

private slBindingCollectionView<plScreenersDataObject> _View;
[slTypedCollection(typeof(plScreenersDataObject))]
public slBindingCollectionView<plScreenersDataObject> DefaultView {
  get {
    // The view is made on first read and reused afterwards.
    if (_View == null) {
      _View = new slBindingCollectionView<plScreenersDataObject>(this);
    }
    return _View;
  }
}

public virtual plScreenersDataObject this[int index] {
  get { return (plScreenersDataObject) base[index]; }
}

public int Add(plScreenersDataObject value) {
  return base.AddItem(value);
}

public plScreenersDataObject New() {
  return (plScreenersDataObject) base.NewItem();
}

#endregion

  /// <summary>
  /// Both relations match this table's plID against a plScreenID column. Rights uses
  /// plScreenerRights, which plScreenerRightsCollection maps as ScreenID, and LayoutDefinition uses
  /// plAppEntLDef. The Signature flag names property keys joined by ';', not column names.
  /// </summary>
  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    MetaData.FieldMappings.Add("Code", "plCode");
    MetaData.FieldMappings.Add("Description", "plDescription");
    MetaData.FieldMappings.Add("Reserved", "plReserved");
    MetaData.FieldMappings.Add("RevNum", "plRevNum");
    MetaData.FieldMappings.Add("ApenID", "plApenID");
    MetaData.FieldMappings.Add("IsPeriodic", "plIsPeriodic");

    // Lookup Relations
    MetaData.LookupRelations.Add(new LookupRelation("Rights", "plScreenerRights", "plID", "plScreenID", typeof(plScreenerRightsCollection).AssemblyQualifiedName));
    MetaData.LookupRelations.Add(new LookupRelation("LayoutDefinition", "plAppEntLDef", "plID", "plScreenID", typeof(plAppEntLDefCollection).AssemblyQualifiedName));

    // Object-Scoped Flags
    MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
  }
  
  #region "Search"
  public plScreenersDataObject Find(Predicate<plScreenersDataObject> match) { return base.Find<plScreenersDataObject>(match); }
  public List<plScreenersDataObject> FindAll(Predicate<plScreenersDataObject> match) { return base.FindAll<plScreenersDataObject>(match); }
  #endregion
}
}
