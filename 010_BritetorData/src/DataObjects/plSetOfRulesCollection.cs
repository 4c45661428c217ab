/*
 * Holds plSetOfRules rows as plSetOfRulesDataObject items over slDataObjectCollection, with a
 * typed data context, a cached binding view, a typed indexer, and Add, New and search wrappers.
 * FillMetaData maps six properties to columns and adds a Rules relation to plRulesInSet, with no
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
public class plSetOfRulesCollection : slDataObjectCollection {
  public plSetOfRulesCollection() : base(typeof(plSetOfRulesDataObject)) {}

#region "Typed Properties"

/// <summary>
/// Casts the base context; another context type throws InvalidCastException, and null is returned
/// as null.
/// </summary>
public virtual Britetor.Data.Structure.plSetOfRulesDataContext DataContext {
  get { return (Britetor.Data.Structure.plSetOfRulesDataContext) this.DataObjectContext; }
}

public override string TableName { get { return "plSetOfRules"; } }

private slBindingCollectionView<plSetOfRulesDataObject> _View;
[slTypedCollection(typeof(plSetOfRulesDataObject))]
public slBindingCollectionView<plSetOfRulesDataObject> DefaultView {
  get {
    // The view is created once, on first read, and then reused.
    if (_View == null) {
      _View = new slBindingCollectionView<plSetOfRulesDataObject>(this);
    }
    return _View;
  }
}

/// <summary>
/// Casts each base item; an item of another type throws InvalidCastException.
/// </summary>
public virtual plSetOfRulesDataObject this[int index] {
  get { return (plSetOfRulesDataObject) base[index]; }
}

public int Add(plSetOfRulesDataObject value) {
  return base.AddItem(value);
}

public plSetOfRulesDataObject New() {
  return (plSetOfRulesDataObject) base.NewItem();
}

#endregion

  /// <summary>
  /// The Rules relation matches this table's plID against plRulesInSet.plSofrID and yields
  /// plRulesInSetCollection items. That collection type is passed by its assembly-qualified name.
  /// </summary>
  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    MetaData.FieldMappings.Add("RevNum", "plRevNum");
    MetaData.FieldMappings.Add("Code", "plCode");
    MetaData.FieldMappings.Add("Description", "plDescription");
    MetaData.FieldMappings.Add("Comment", "plComment");
    MetaData.FieldMappings.Add("Reserved", "plReserved");

    // Lookup Relations
    MetaData.LookupRelations.Add(new LookupRelation("Rules", "plRulesInSet", "plID", "plSofrID", typeof(plRulesInSetCollection).AssemblyQualifiedName));
  }
  
  #region "Search"
  public plSetOfRulesDataObject Find(Predicate<plSetOfRulesDataObject> match) { return base.Find<plSetOfRulesDataObject>(match); }
  public List<plSetOfRulesDataObject> FindAll(Predicate<plSetOfRulesDataObject> match) { return base.FindAll<plSetOfRulesDataObject>(match); }
  #endregion
}
}
