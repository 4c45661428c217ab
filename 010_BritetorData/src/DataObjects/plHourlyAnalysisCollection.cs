/*
 * Typed collection of plHourlyAnalysisDataObject rows for the plHourlyAnalysis table, derived from
 * slDataObjectCollection. The indexer, Add, New, Find and FindAll forward to the base and cast to
 * the row type, and DefaultView builds one binding view on first use. FillMetaData maps fourteen
 * field names to column names and adds no decimal or lookup metadata.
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

    public class plHourlyAnalysisCollection : slDataObjectCollection
    {
        /// <summary>
        /// Cached view; it is null until the first DefaultView read and is then reused.
        /// </summary>
        private slBindingCollectionView<plHourlyAnalysisDataObject> _View;

        /// <summary>
        /// Registers plHourlyAnalysisDataObject as the item type, which the casts in the indexer
        /// and in New depend on.
        /// </summary>
        public plHourlyAnalysisCollection()
            : base(typeof(plHourlyAnalysisDataObject))
        {
        }

        /// <summary>
        /// Name of the table this collection is bound to.
        /// </summary>
        public override string TableName
        {
            get { return "plHourlyAnalysis"; }
        }

        [slTypedCollection(typeof(plHourlyAnalysisDataObject))]
        public slBindingCollectionView<plHourlyAnalysisDataObject> DefaultView
        {
            get
            {
                // Built once over this collection; repeat reads return the same instance.
                if (_View == null)
                    _View = new slBindingCollectionView<plHourlyAnalysisDataObject>(this);
                return _View;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the base element is not a
        /// plHourlyAnalysisDataObject.
        /// </summary>
        public virtual plHourlyAnalysisDataObject this[int index]
        { get { return (plHourlyAnalysisDataObject)base[index]; } }

        /// <summary>
        /// Forwards to AddItem and returns its int result.
        /// </summary>
        public int Add(plHourlyAnalysisDataObject value)
        { return this.AddItem(value); }

        public plHourlyAnalysisDataObject New()
        { return (plHourlyAnalysisDataObject)this.NewItem(); }

        /// <summary>
        /// Each field name maps to the column name given as the second argument. Most are the name
        /// with a pl prefix, for example Duration to plDuration.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("DanlID", "plDanlID");
            MetaData.FieldMappings.Add("FromTime", "plFromTime");
            MetaData.FieldMappings.Add("ToTime", "plToTime");
            MetaData.FieldMappings.Add("Duration", "plDuration");
            MetaData.FieldMappings.Add("WadeID", "plWadeID");
            MetaData.FieldMappings.Add("NextStep", "plNextStep");
            MetaData.FieldMappings.Add("Posted", "plPosted");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Overtime", "IsOvertime");
            MetaData.FieldMappings.Add("IsAddWork", "plIsAddWork");
            MetaData.FieldMappings.Add("IsSecondPart", "plIsSecondPart");
            MetaData.FieldMappings.Add("IsOverWork", "plIsOverWork");
        }

        /// <summary>
        /// Typed predicate handed to the generic base Find.
        /// </summary>
        public plHourlyAnalysisDataObject Find(System.Predicate<plHourlyAnalysisDataObject> match)
        { return base.Find<plHourlyAnalysisDataObject>(match); }

        public List<plHourlyAnalysisDataObject> FindAll(System.Predicate<plHourlyAnalysisDataObject> match)
        { return base.FindAll<plHourlyAnalysisDataObject>(match); }


    }
}
