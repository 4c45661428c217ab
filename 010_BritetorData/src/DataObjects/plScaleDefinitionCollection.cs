/*
 * Holds plScaleDefinition rows as plScaleDefinitionDataObject items over slDataObjectCollection,
 * adding a typed data context, a cached binding view, and a typed indexer, Add, New and search
 * wrappers. FillMetaData maps fourteen properties to their pl-prefixed columns. It also links each
 * definition to its plScaleDimension rows and adds a Signature flag built from Code and
 * Description.
 */
#pragma warning disable 0108
using System;
using System.ComponentModel;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects {
public class plScaleDefinitionCollection : slDataObjectCollection {
  public plScaleDefinitionCollection() : base(typeof(plScaleDefinitionDataObject)) {}

#region "Typed Properties"

/// <summary>
/// A context of another type makes this cast throw InvalidCastException, and a null context is
/// returned as null.
/// </summary>
public virtual Britetor.Data.Structure.plScaleDefinitionDataContext DataContext {
  get { return (Britetor.Data.Structure.plScaleDefinitionDataContext) this.DataObjectContext; }
}

public override string TableName { get { return "plScaleDefinition"; } }

private slBindingCollectionView<plScaleDefinitionDataObject> _View;
[slTypedCollection(typeof(plScaleDefinitionDataObject))]
public slBindingCollectionView<plScaleDefinitionDataObject> DefaultView {
  get {
    // The view is created once, on first read; later reads share that instance.
    if (_View == null) {
      _View = new slBindingCollectionView<plScaleDefinitionDataObject>(this);
    }
    return _View;
  }
}

public virtual plScaleDefinitionDataObject this[int index] {
  get { return (plScaleDefinitionDataObject) base[index]; }
}

public int Add(plScaleDefinitionDataObject value) {
  return base.AddItem(value);
}

public plScaleDefinitionDataObject New() {
  return (plScaleDefinitionDataObject) base.NewItem();
}

#endregion

  /// <summary>
  /// Keys are property names and values are column names. The Signature flag lists property keys
  /// separated by ';', so renaming Code or Description here means updating that string too. The
  /// Dimension relation pairs this plID with plScaleDimension.plScdeID, the column that
  /// plScaleDimensionCollection maps as ScdeID.
  /// </summary>
  protected override void FillMetaData(DataObjectMetaData MetaData) {
    // Field Mappings
    MetaData.FieldMappings.Add("ID", "plID");
    MetaData.FieldMappings.Add("RevNum", "plRevNum");
    MetaData.FieldMappings.Add("Code", "plCode");
    MetaData.FieldMappings.Add("Description", "plDescription");
    MetaData.FieldMappings.Add("ResultType", "plResultType");
    MetaData.FieldMappings.Add("Reserved", "plReserved");
    MetaData.FieldMappings.Add("InsUserID", "plInsUserID");
    MetaData.FieldMappings.Add("InsWrpsID", "plInsWrpsID");
    MetaData.FieldMappings.Add("InsDate", "plInsDate");
    MetaData.FieldMappings.Add("UpdUserID", "plUpdUserID");
    MetaData.FieldMappings.Add("UpdWrpsID", "plUpdWrpsID");
    MetaData.FieldMappings.Add("UpdDate", "plUpdDate");
    MetaData.FieldMappings.Add("RealFieldDefDecs", "plRealFieldDefDecs");
    MetaData.FieldMappings.Add("SSECode", "plSSECode");

    // Lookup Relations
    MetaData.LookupRelations.Add(new LookupRelation("Dimension", "plScaleDimension", "plID", "plScdeID", typeof(plScaleDimensionCollection).AssemblyQualifiedName));

    // Object-Scoped Flags
    MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
  }
  
  #region "Search"
  public plScaleDefinitionDataObject Find(Predicate<plScaleDefinitionDataObject> match) { return base.Find<plScaleDefinitionDataObject>(match); }
  public List<plScaleDefinitionDataObject> FindAll(Predicate<plScaleDefinitionDataObject> match) { return base.FindAll<plScaleDefinitionDataObject>(match); }
  #endregion
}
}
