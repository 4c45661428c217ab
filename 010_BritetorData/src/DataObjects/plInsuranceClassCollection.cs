/*
 * Typed collection of plInsuranceClassDataObject rows for the plInsuranceClass table, built on
 * slDataObjectCollection. Members forward to the base and cast, and DefaultView caches one binding
 * view. FillMetaData maps five fields and declares two lookups, InsuranceCLKPK and InsuranceCLSc,
 * to the line collections in this document, both on plInasID. It also sets a Signature flag that
 * lists Code and Description.
 */
namespace Britetor.Data.DataObjects
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;

    #endregion

    #region ___CodeGeneratorInformation___
    // custom tool:		AbstractDataObjectCollectionGenerator
    // custom tool namespace:	Britetor.Data.DataObjects
    // date generated:		13/05/2020 16:06:42
    #endregion

    public class plInsuranceClassCollection : slDataObjectCollection
    {
        /// <summary>
        /// Stays null until DefaultView first builds the view.
        /// </summary>
        private slBindingCollectionView<plInsuranceClassDataObject> _View;

        public plInsuranceClassCollection()
            : base(typeof(plInsuranceClassDataObject))
        {
        }

        /// <summary>
        /// Casts DataObjectContext. A context that is not a plInsuranceClassDataContext throws
        /// InvalidCastException, and null gives null.
        /// </summary>
        public virtual plInsuranceClassDataContext DataContext
        { get { return (plInsuranceClassDataContext)DataObjectContext; } }

        public override string TableName
        {
            get { return "plInsuranceClass"; }
        }

        [slTypedCollection(typeof(plInsuranceClassDataObject))]
        public slBindingCollectionView<plInsuranceClassDataObject> DefaultView
        {
            get
            {
                // The first read creates the view over this collection, and later reads get the
                // same one.
                if (_View == null)
                    _View = new slBindingCollectionView<plInsuranceClassDataObject>(this);
                return _View;
            }
        }

        public virtual plInsuranceClassDataObject this[int index]
        { get { return (plInsuranceClassDataObject)base[index]; } }

        /// <summary>
        /// Adds through AddItem and returns the int that AddItem gives back.
        /// </summary>
        public int Add(plInsuranceClassDataObject value)
        { return this.AddItem(value); }

        public plInsuranceClassDataObject New()
        { return (plInsuranceClassDataObject)this.NewItem(); }

        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("InClType", "plInClType");
            // Both lookups match this table's plID against plInasID in the child table. Each names
            // its child collection by assembly-qualified type name.
            MetaData.LookupRelations.Add(new LookupRelation("InsuranceCLKPK", "plInsuranceClKPKLine", "plID", "plInasID", typeof(plInsuranceClKPKLineCollection).AssemblyQualifiedName));
            MetaData.LookupRelations.Add(new LookupRelation("InsuranceCLSc", "plInsuranceCLScii", "plID", "plInasID", typeof(plInsuranceCLSciiCollection).AssemblyQualifiedName));
            // Registers the Signature flag with a semicolon-separated value naming the Code and
            // Description fields.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
        }

        /// <summary>
        /// Typed predicate passed to the generic base Find.
        /// </summary>
        public plInsuranceClassDataObject Find(System.Predicate<plInsuranceClassDataObject> match)
        { return base.Find<plInsuranceClassDataObject>(match); }

        public List<plInsuranceClassDataObject> FindAll(System.Predicate<plInsuranceClassDataObject> match)
        { return base.FindAll<plInsuranceClassDataObject>(match); }

    }
}
