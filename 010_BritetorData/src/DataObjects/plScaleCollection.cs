/*
 * Holds plScale rows as plScaleDataObject items on top of slDataObjectCollection. The constructor
 * hands the item type to the base, and the typed members cast whatever the base returns.
 * FillMetaData maps fourteen properties to pl-prefixed columns, adds two child relations and adds
 * a Signature flag built from Description. Warning 0108 is turned off so that typed members, such
 * as the indexer over base[index], can hide base members of the same name.
 */
#pragma warning disable 0108
using System;
using System.ComponentModel;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plScaleCollection : slDataObjectCollection {
  public plScaleCollection() : base(typeof(plScaleDataObject)) {}

#region "Typed Properties"

/// <summary>
/// Casts the base context to the scale-specific type. A context of any other type makes the cast
/// throw InvalidCastException, while a null context is returned as null.
/// </summary>
public virtual Britetor.Data.Structure.plScaleDataContext DataContext {
  get { return (Britetor.Data.Structure.plScaleDataContext) this.DataObjectContext; }
}

public override string TableName { get { return "plScale"; } }

private slBindingCollectionView<plScaleDataObject> _View;
[slTypedCollection(typeof(plScaleDataObject))]
public slBindingCollectionView<plScaleDataObject> DefaultView {
  get {
    // The view is built on first read and kept in _View, so every later read returns the same view
    // over this collection.
    if (_View == null) {
      _View = new slBindingCollectionView<plScaleDataObject>(this);
    }
    return _View;
  }
}

public virtual plScaleDataObject this[int index] {
  get { return (plScaleDataObject) base[index]; }
}

public int Add(plScaleDataObject value) {
  return base.AddItem(value);
}

public plScaleDataObject New() {
  return (plScaleDataObject) base.NewItem();
}

#endregion

  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    MetaData.FieldMappings.Add("ScdeID", "plScdeID");
    MetaData.FieldMappings.Add("Description", "plDescription");
    MetaData.FieldMappings.Add("ValidFrom", "plValidFrom");
    MetaData.FieldMappings.Add("ValidTo", "plValidTo");
    MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
    MetaData.FieldMappings.Add("KnownTo", "plKnownTo");
    MetaData.FieldMappings.Add("Comment", "plComment");
    MetaData.FieldMappings.Add("RevNum", "plRevNum");
    MetaData.FieldMappings.Add("UserID", "plUserID");
    MetaData.FieldMappings.Add("Reserved", "plReserved");
    MetaData.FieldMappings.Add("Copied", "plCopied");
    MetaData.FieldMappings.Add("PrevValidFrom", "plPrevValidFrom");
    MetaData.FieldMappings.Add("PrevKnownFrom", "plPrevKnownFrom");

    // Lookup Relations
    MetaData.LookupRelations.Add(new LookupRelation("Results", "plScaleResult", "plID", "plScalID", typeof(plScaleResultCollection).AssemblyQualifiedName));
    // Like Results just above, DefDimensions pairs this table's plID with a plScalID column, here
    // in plScaleDefDim, which plScaleDefDimCollection maps as ScalID. Each related collection type
    // is passed as an assembly-qualified name string.
    MetaData.LookupRelations.Add(new LookupRelation("DefDimensions", "plScaleDefDim", "plID", "plScalID", typeof(plScaleDefDimCollection).AssemblyQualifiedName));

    // Object-Scoped Flags
    MetaData.ObjectScopedFlags.Add("Signature", "Description");
  }
  
  #region "Search"
  public plScaleDataObject Find(Predicate<plScaleDataObject> match) { return base.Find<plScaleDataObject>(match); }
  public List<plScaleDataObject> FindAll(Predicate<plScaleDataObject> match) { return base.FindAll<plScaleDataObject>(match); }
  #endregion
}
}
