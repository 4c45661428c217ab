/*
 * Holds plSpecialInsuranceCa rows as plSpecialInsuranceCaDataObject items over
 * slDataObjectCollection, with a typed data context, a cached binding view, a typed indexer, and
 * Add, New and search wrappers. FillMetaData maps five properties to columns and declares no
 * relations. It adds a Signature flag built from Code alone, unlike the Code;Description pairs
 * used by plScaleDefinitionCollection, plScreenersCollection and plSocialInsInstCollection.
 */
#pragma warning disable 0108
using System;
using System.ComponentModel;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plSpecialInsuranceCaCollection : slDataObjectCollection {
  public plSpecialInsuranceCaCollection() : base(typeof(plSpecialInsuranceCaDataObject)) {}

#region "Typed Properties"

/// <summary>
/// Casts the base context; another context type throws InvalidCastException, and null passes
/// through.
/// </summary>
public virtual Britetor.Data.Structure.plSpecialInsuranceCaDataContext DataContext {
  get { return (Britetor.Data.Structure.plSpecialInsuranceCaDataContext) this.DataObjectContext; }
}

public override string TableName { get { return "plSpecialInsuranceCa"; } }

private slBindingCollectionView<plSpecialInsuranceCaDataObject> _View;
[slTypedCollection(typeof(plSpecialInsuranceCaDataObject))]
public slBindingCollectionView<plSpecialInsuranceCaDataObject> DefaultView {
  get {
    if (_View == null) {
      _View = new slBindingCollectionView<plSpecialInsuranceCaDataObject>(this);
    }
    return _View;
  }
}

public virtual plSpecialInsuranceCaDataObject this[int index] {
  get { return (plSpecialInsuranceCaDataObject) base[index]; }
}

/// <summary>
/// Returns the int result of AddItem unchanged.
/// </summary>
public int Add(plSpecialInsuranceCaDataObject value) {
  return base.AddItem(value);
}

public plSpecialInsuranceCaDataObject New() {
  return (plSpecialInsuranceCaDataObject) base.NewItem();
}

#endregion

  /// <summary>
  /// Signature names the Code property key, not its plCode column, so renaming that key means
  /// changing the flag string too.
  /// </summary>
  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    MetaData.FieldMappings.Add("Code", "plCode");
    MetaData.FieldMappings.Add("RevNum", "plRevNum");
    MetaData.FieldMappings.Add("Description", "plDescription");
    MetaData.FieldMappings.Add("IsUserDefined", "plIsUserDefined");

    // Object-Scoped Flags
    MetaData.ObjectScopedFlags.Add("Signature", "Code");
  }
  
  #region "Search"
  /// <summary>
  /// Both searches pass the predicate to the base's generic Find and FindAll, typed to
  /// plSpecialInsuranceCaDataObject.
  /// </summary>
  public plSpecialInsuranceCaDataObject Find(Predicate<plSpecialInsuranceCaDataObject> match) { return base.Find<plSpecialInsuranceCaDataObject>(match); }
  public List<plSpecialInsuranceCaDataObject> FindAll(Predicate<plSpecialInsuranceCaDataObject> match) { return base.FindAll<plSpecialInsuranceCaDataObject>(match); }
  #endregion
}
}
