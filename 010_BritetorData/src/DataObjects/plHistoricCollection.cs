/*
 * Typed collection of plHistoricDataObject rows for the plHistoric table, on top of
 * slDataObjectCollection. Each public member delegates to the base and casts to the row type, and
 * DefaultView caches one binding view. FillMetaData maps twenty-five field names, each to its
 * pl-prefixed column. It registers no decimal mappings and no lookup relations.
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

    public class plHistoricCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds the DefaultView instance once it has been built. Before the first read it is null.
        /// </summary>
        private slBindingCollectionView<plHistoricDataObject> _View;

        /// <summary>
        /// The row type passed here has to agree with the plHistoricDataObject casts in the indexer
        /// and in New.
        /// </summary>
        public plHistoricCollection()
            : base(typeof(plHistoricDataObject))
        {
        }

        /// <summary>
        /// Casts DataObjectContext to plHistoricDataContext. A mismatched type throws
        /// InvalidCastException, and null passes through as null.
        /// </summary>
        public virtual plHistoricDataContext DataContext
        { get { return (plHistoricDataContext)DataObjectContext; } }

        public override string TableName
        {
            get { return "plHistoric"; }
        }

        [slTypedCollection(typeof(plHistoricDataObject))]
        public slBindingCollectionView<plHistoricDataObject> DefaultView
        {
            get
            {
                // First read builds the view over this collection, and every later read returns
                // the cached one.
                if (_View == null)
                    _View = new slBindingCollectionView<plHistoricDataObject>(this);
                return _View;
            }
        }

        /// <summary>
        /// Casts the base element, so a stored item of another type makes this getter throw
        /// InvalidCastException.
        /// </summary>
        public virtual plHistoricDataObject this[int index]
        { get { return (plHistoricDataObject)base[index]; } }

        public int Add(plHistoricDataObject value)
        { return this.AddItem(value); }

        /// <summary>
        /// Creates the row through the base NewItem and casts it to plHistoricDataObject.
        /// </summary>
        public plHistoricDataObject New()
        { return (plHistoricDataObject)this.NewItem(); }

        /// <summary>
        /// Plain name-to-column pairs with a pl prefix, for example ValidFrom to plValidFrom. The
        /// Float, String, Guid and DateTime value fields each get their own column.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("ApenID", "plApenID");
            MetaData.FieldMappings.Add("EntityID", "plEntityID");
            MetaData.FieldMappings.Add("ValidFrom", "plValidFrom");
            MetaData.FieldMappings.Add("ValidTo", "plValidTo");
            MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
            MetaData.FieldMappings.Add("KnownTo", "plKnownTo");
            MetaData.FieldMappings.Add("FloatValue", "plFloatValue");
            MetaData.FieldMappings.Add("StringValue", "plStringValue");
            MetaData.FieldMappings.Add("GuidValue", "plGuidValue");
            MetaData.FieldMappings.Add("GuidTable", "plGuidTable");
            MetaData.FieldMappings.Add("DateTimeValue", "plDateTimeValue");
            MetaData.FieldMappings.Add("Comment", "plComment");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("PgrpID", "plPgrpID");
            MetaData.FieldMappings.Add("EditorType", "plEditorType");
            MetaData.FieldMappings.Add("FideDataType", "plFideDataType");
            MetaData.FieldMappings.Add("ReadOnly", "plReadOnly");
            MetaData.FieldMappings.Add("Mandatory", "plMandatory");
            MetaData.FieldMappings.Add("EditorDescr", "plEditorDescr");
            MetaData.FieldMappings.Add("Temporary", "plTemporary");
            MetaData.FieldMappings.Add("FideCode", "plFideCode");
            MetaData.FieldMappings.Add("HasChangedEvent", "plHasChangedEvent");
            MetaData.FieldMappings.Add("ErrorType", "plErrorType");
        }

        /// <summary>
        /// Search runs in the generic base Find with the typed predicate.
        /// </summary>
        public plHistoricDataObject Find(System.Predicate<plHistoricDataObject> match)
        { return base.Find<plHistoricDataObject>(match); }

        /// <summary>
        /// Collects the matches through the generic base FindAll and returns them as a typed list.
        /// </summary>
        public List<plHistoricDataObject> FindAll(System.Predicate<plHistoricDataObject> match)
        { return base.FindAll<plHistoricDataObject>(match); }


    }
}
