/*
 * Typed collection of plCatDetDataObject rows for table plCatDet. FillMetaData maps four names to
 * their pl-prefixed columns and declares no lookup relations. The other members wrap the untyped
 * base collection with casts to plCatDetDataObject.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plCatDetCollection : slDataObjectCollection
	{
		public plCatDetCollection() : base(typeof(plCatDetDataObject))
		{}

		public virtual Britetor.Data.Structure.plCatDetDataContext DataContext
		{
			get { return (Britetor.Data.Structure.plCatDetDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plCatDet"; }
		}

		slBindingCollectionView<plCatDetDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCatDetDataObject))]
		public slBindingCollectionView<plCatDetDataObject> DefaultView
		{
			get
			{
				if (_View == null) _View = new slBindingCollectionView<plCatDetDataObject>(this);
				return _View;
			}
		}

		public virtual plCatDetDataObject this[int index]
		{
			// Throws InvalidCastException if the base holds an item of another type at this index.
			get { return (plCatDetDataObject)(base[index]);	}
		}

		public int Add(plCatDetDataObject value) { return AddItem(value);	}
		/// <summary>
		/// Returns the result of the base NewItem cast to plCatDetDataObject; whether the new item
		/// is also added to the collection is decided by NewItem.
		/// </summary>
		public plCatDetDataObject New() { return (plCatDetDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			// Each call pairs the short name with its column name. CadeID is mapped here as a
			// plain column, with no relation attached.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("CadeID", "plCadeID");
			MetaData.FieldMappings.Add("Code", "plCode");

			#endregion
		}


        #region  Find & Search
        public plCatDetDataObject Find(Predicate<plCatDetDataObject> match)
        {
            return base.Find<plCatDetDataObject>(match);
        }

    public List<plCatDetDataObject> FindAll(Predicate<plCatDetDataObject> match)
        {
            return base.FindAll<plCatDetDataObject>(match);
        }

        #endregion	
	}
}
