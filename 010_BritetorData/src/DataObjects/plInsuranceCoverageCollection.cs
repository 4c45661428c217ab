/*
 * Typed collection of plInsuranceCoverageDataObject rows for the plInsuranceCoverage table,
 * derived from slDataObjectCollection. Each public member forwards to the base and casts to the
 * row type. DefaultView builds and caches a single binding view. FillMetaData maps seven fields to
 * pl-prefixed columns and registers no decimal mappings, lookups or flags.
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
    // date generated:		09/06/2020 16:12:01
    #endregion

    public class plInsuranceCoverageCollection : slDataObjectCollection
    {
        /// <summary>
        /// Cache for DefaultView; it is null until the first read.
        /// </summary>
        private slBindingCollectionView<plInsuranceCoverageDataObject> _View;

        public plInsuranceCoverageCollection()
            : base(typeof(plInsuranceCoverageDataObject))
        {
        }

        /// <summary>
        /// Explicit cast of DataObjectContext. It throws InvalidCastException on another context
        /// type and returns null when the context is null.
        /// </summary>
        public virtual plInsuranceCoverageDataContext DataContext
        { get { return (plInsuranceCoverageDataContext)DataObjectContext; } }

        public override string TableName
        {
            get { return "plInsuranceCoverage"; }
        }

        [slTypedCollection(typeof(plInsuranceCoverageDataObject))]
        public slBindingCollectionView<plInsuranceCoverageDataObject> DefaultView
        {
            get
            {
                // Built lazily over this collection; after the first read, the cached instance is
                // returned.
                if (_View == null)
                    _View = new slBindingCollectionView<plInsuranceCoverageDataObject>(this);
                return _View;
            }
        }

        public virtual plInsuranceCoverageDataObject this[int index]
        { get { return (plInsuranceCoverageDataObject)base[index]; } }

        /// <summary>
        /// Returns the int result of the base AddItem for the added row.
        /// </summary>
        public int Add(plInsuranceCoverageDataObject value)
        { return this.AddItem(value); }

        public plInsuranceCoverageDataObject New()
        { return (plInsuranceCoverageDataObject)this.NewItem(); }

        /// <summary>
        /// Each name maps to itself with a pl prefix, for example RefEnum to plRefEnum.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("RefEnum", "plRefEnum");
        }

        /// <summary>
        /// Search is done by the generic base Find using the typed predicate.
        /// </summary>
        public plInsuranceCoverageDataObject Find(System.Predicate<plInsuranceCoverageDataObject> match)
        { return base.Find<plInsuranceCoverageDataObject>(match); }

        public List<plInsuranceCoverageDataObject> FindAll(System.Predicate<plInsuranceCoverageDataObject> match)
        { return base.FindAll<plInsuranceCoverageDataObject>(match); }

    }
}
