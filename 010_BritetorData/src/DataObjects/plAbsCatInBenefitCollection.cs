/*
 * Typed collection over the plAbsCatInBenefit table. It gives the base collection a fixed element
 * type and table name, maps five property names to their columns, and wraps the base add, create,
 * index and search calls so callers get plAbsCatInBenefitDataObject values without casting. All
 * compiler warnings are off from here to the matching restore at the end of the file.
 */
#pragma warning disable

using System;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
    /// Auto-generated from the plAbsCatInBenefit table. Do not modify!
    /// </summary>
    public class plAbsCatInBenefitCollection : slDataObjectCollection
    { 
        /// <summary>
        /// Stays null until DefaultView is first read; after that it holds the one view that every
        /// later read returns.
        /// </summary>
        private slBindingCollectionView<plAbsCatInBenefitDataObject> _View;
        
        /// <summary>
        /// The element type passed to the base is the same type that every cast in this class
        /// expects.
        /// </summary>
        public plAbsCatInBenefitCollection() : base(typeof(plAbsCatInBenefitDataObject))
        {
            
        }

        public override string TableName
        {
            get
            {
                // The same table name appears as the target of the InBenefits lookup that the
                // absence category collection declares.
                return "plAbsCatInBenefit";
            }
        }
        
        [slTypedCollection(typeof(plAbsCatInBenefitDataObject))]
        public slBindingCollectionView<plAbsCatInBenefitDataObject> DefaultView
        {
            get
            {
                // On the first read _View is null, so a view is built over this collection. On the
                // second and later reads the cached instance comes back.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plAbsCatInBenefitDataObject>(this);
                }
                return _View;
            }
        }
        
        public virtual plAbsCatInBenefitDataObject this[int index]
        {
            get
            {
                // If an element of any other type is stored at this index, the cast throws
                // InvalidCastException.
                return (plAbsCatInBenefitDataObject)base[index];
            }
        }
        
        public Int32 Add(plAbsCatInBenefitDataObject value)
        {
            // Returns the Int32 from the base AddItem unchanged.
            return AddItem(value);
        }
        
        public plAbsCatInBenefitDataObject New()
        {
            return (plAbsCatInBenefitDataObject)NewItem();
        }
        
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each property name maps to the same name with a pl prefix. The AbscID column here is
            // the one the category collection's InBenefits lookup joins its plID against.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("LineNumber", "plLineNumber");
            MetaData.FieldMappings.Add("AbscID", "plAbscID");
            MetaData.FieldMappings.Add("Type", "plType");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
        }

        public new plAbsCatInBenefitDataObject Find(Predicate<plAbsCatInBenefitDataObject> match)
        {
            // Calls the base generic Find with this element type. FindAll below does the same and
            // returns every match in a List.
            return base.Find<plAbsCatInBenefitDataObject>(match);
        }

        public new List<plAbsCatInBenefitDataObject> FindAll(Predicate<plAbsCatInBenefitDataObject> match)
        {
            return base.FindAll<plAbsCatInBenefitDataObject>(match);
        }
    }
}

#pragma warning restore
