/*
 * Typed collection of plInsuranceClKPKLineDataObject rows for the plInsuranceClKPKLine table,
 * based on slDataObjectCollection. plInsuranceClassCollection names this type in its
 * InsuranceCLKPK lookup, which joins on plInasID. Members forward to the base and cast,
 * DefaultView caches one binding view, and FillMetaData maps five fields to pl-prefixed columns.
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

    public class plInsuranceClKPKLineCollection : slDataObjectCollection
    {
        /// <summary>
        /// Backing field for DefaultView, which fills it on first read.
        /// </summary>
        private slBindingCollectionView<plInsuranceClKPKLineDataObject> _View;

        public plInsuranceClKPKLineCollection()
            : base(typeof(plInsuranceClKPKLineDataObject))
        {
        }

        public override string TableName
        {
            get { return "plInsuranceClKPKLine"; }
        }

        [slTypedCollection(typeof(plInsuranceClKPKLineDataObject))]
        public slBindingCollectionView<plInsuranceClKPKLineDataObject> DefaultView
        {
            get
            {
                // Created only when still null, so the view is built once over this collection and
                // reused.
                if (_View == null)
                    _View = new slBindingCollectionView<plInsuranceClKPKLineDataObject>(this);
                return _View;
            }
        }

        /// <summary>
        /// Throws InvalidCastException if the base element at the index is of another type.
        /// </summary>
        public virtual plInsuranceClKPKLineDataObject this[int index]
        { get { return (plInsuranceClKPKLineDataObject)base[index]; } }

        public int Add(plInsuranceClKPKLineDataObject value)
        { return this.AddItem(value); }

        /// <summary>
        /// Casts the row created by the base NewItem to plInsuranceClKPKLineDataObject.
        /// </summary>
        public plInsuranceClKPKLineDataObject New()
        { return (plInsuranceClKPKLineDataObject)this.NewItem(); }

        /// <summary>
        /// plInasID, mapped from InasID, is the column the InsuranceCLKPK lookup in
        /// plInsuranceClassCollection points at. CcncID and CcncCode are mapped as separate fields.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("InasID", "plInasID");
            MetaData.FieldMappings.Add("CcncID", "plCcncID");
            MetaData.FieldMappings.Add("CcncCode", "plCcncCode");
            MetaData.FieldMappings.Add("InsClassCoverage", "plInsClassCoverage");
        }

        /// <summary>
        /// Typed wrapper over the generic base Find.
        /// </summary>
        public plInsuranceClKPKLineDataObject Find(System.Predicate<plInsuranceClKPKLineDataObject> match)
        { return base.Find<plInsuranceClKPKLineDataObject>(match); }

        public List<plInsuranceClKPKLineDataObject> FindAll(System.Predicate<plInsuranceClKPKLineDataObject> match)
        { return base.FindAll<plInsuranceClKPKLineDataObject>(match); }


    }
}
