/*
 * Gives typed access to the rows of plFieldDefEnum and maps their four columns.
 * plFieldDefinitionCollection reaches this table through its EnumDefinition relation, which
 * matches plFideID here to its own plID. This collection has no typed DataContext property.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plFieldDefEnumCollection : slDataObjectCollection
	{
		/// <summary>
		/// Holds the view after the first DefaultView read; null before that.
		/// </summary>
		slBindingCollectionView<plFieldDefEnumDataObject> _View = null;

		public plFieldDefEnumCollection() : base(typeof(plFieldDefEnumDataObject))
		{
		}

		public override String  TableName
		{
			get
			{
				return "plFieldDefEnum";
			}
		}

		[slTypedCollection(typeof(plFieldDefEnumDataObject))]
		public slBindingCollectionView<plFieldDefEnumDataObject> DefaultView
		{
			get
			{
				if (_View == null)
				{
					// Built on first use and then reused, so all bindings share one view.
					_View = new slBindingCollectionView<plFieldDefEnumDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plFieldDefEnumDataObject this[int index]
        {
            // Read-only; an item of another type makes the cast throw InvalidCastException.
            get { return (plFieldDefEnumDataObject)base[index]; }
        }

		public int Add(plFieldDefEnumDataObject value)
		{
			return base.AddItem(value);
		}

        public plFieldDefEnumDataObject New()
		{
		    return (plFieldDefEnumDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            // plFideID is the foreign column named by the EnumDefinition relation in
            // plFieldDefinitionCollection, so a rename must be made in both places.
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("EnumValue", "plEnumValue");
            MetaData.FieldMappings.Add("EnumDescription", "plEnumDescription");
		}

		public plFieldDefEnumDataObject      Find(Predicate<plFieldDefEnumDataObject> match)
		{
			// Typed wrapper over the base search, so callers get plFieldDefEnumDataObject without
			// casting.
			return base.Find<plFieldDefEnumDataObject>(match);
		}

		public List<plFieldDefEnumDataObject> FindAll(Predicate<plFieldDefEnumDataObject> match)
		{
			return base.FindAll<plFieldDefEnumDataObject>(match);
		}
    }
}
