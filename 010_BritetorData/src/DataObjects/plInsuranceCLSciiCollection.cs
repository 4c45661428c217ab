/*
 * Typed collection of plInsuranceCLSciiDataObject rows for the plInsuranceCLScii table, on
 * slDataObjectCollection. Its metadata maps just three fields. plInsuranceClassCollection reaches
 * these rows through its InsuranceCLSc lookup on plInasID. The other members forward to the base
 * and cast to the row type.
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

    public class plInsuranceCLSciiCollection : slDataObjectCollection
    {
        /// <summary>
        /// Null until DefaultView is first read, then the shared view.
        /// </summary>
        private slBindingCollectionView<plInsuranceCLSciiDataObject> _View;

        public plInsuranceCLSciiCollection()
            : base(typeof(plInsuranceCLSciiDataObject))
        {
        }

        public override string TableName
        {
            get { return "plInsuranceCLScii"; }
        }

        [slTypedCollection(typeof(plInsuranceCLSciiDataObject))]
        public slBindingCollectionView<plInsuranceCLSciiDataObject> DefaultView
        {
            get
            {
                // Lazily builds the view over this collection, so every read after the first gets
                // the cached object.
                if (_View == null)
                    _View = new slBindingCollectionView<plInsuranceCLSciiDataObject>(this);
                return _View;
            }
        }

        /// <summary>
        /// Casts the base element, and throws InvalidCastException if it is not a
        /// plInsuranceCLSciiDataObject.
        /// </summary>
        public virtual plInsuranceCLSciiDataObject this[int index]
        { get { return (plInsuranceCLSciiDataObject)base[index]; } }

        public int Add(plInsuranceCLSciiDataObject value)
        { return this.AddItem(value); }

        public plInsuranceCLSciiDataObject New()
        { return (plInsuranceCLSciiDataObject)this.NewItem(); }

        /// <summary>
        /// InasID is the column, plInasID, that the InsuranceCLSc lookup in
        /// plInsuranceClassCollection matches against.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("InasID", "plInasID");
            MetaData.FieldMappings.Add("SciiID", "plSciiID");
        }

        /// <summary>
        /// Delegates to the generic base Find with a typed predicate.
        /// </summary>
        public plInsuranceCLSciiDataObject Find(System.Predicate<plInsuranceCLSciiDataObject> match)
        { return base.Find<plInsuranceCLSciiDataObject>(match); }

        public List<plInsuranceCLSciiDataObject> FindAll(System.Predicate<plInsuranceCLSciiDataObject> match)
        { return base.FindAll<plInsuranceCLSciiDataObject>(match); }


    }
}
