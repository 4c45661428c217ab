/*
 * Typed collection of plCatLevelsDataObject rows for table plCatLevels, which holds only an ID and
 * two link columns, CadeID and LedeID. The base constructor gets the item type, FillMetaData gives
 * the three column mappings, and the typed members cast to and from the base class's untyped
 * items.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plCatLevelsCollection : slDataObjectCollection
	{
		public plCatLevelsCollection() : base(typeof(plCatLevelsDataObject))
		{}

		public virtual Britetor.Data.Structure.plCatLevelsDataContext DataContext
		{
			// Casts base.DataObjectContext, so a null context stays null and any other context
			// type throws InvalidCastException.
			get { return (Britetor.Data.Structure.plCatLevelsDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plCatLevels"; }
		}

		slBindingCollectionView<plCatLevelsDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCatLevelsDataObject))]
		public slBindingCollectionView<plCatLevelsDataObject> DefaultView
		{
			get
			{
				// The view is built on the first get, and later gets return the same view.
				if (_View == null) _View = new slBindingCollectionView<plCatLevelsDataObject>(this);
				return _View;
			}
		}

		public virtual plCatLevelsDataObject this[int index]
		{
			get { return (plCatLevelsDataObject)(base[index]);	}
		}

		public int Add(plCatLevelsDataObject value) { return AddItem(value);	}
		public plCatLevelsDataObject New() { return (plCatLevelsDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			// The first argument is the name without the prefix and the second is the column in
			// plCatLevels. No lookup relations are declared.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("CadeID", "plCadeID");
			MetaData.FieldMappings.Add("LedeID", "plLedeID");

			#endregion
		}


        #region  Find & Search
        public plCatLevelsDataObject Find(Predicate<plCatLevelsDataObject> match)
        {
            return base.Find<plCatLevelsDataObject>(match);
        }

    public List<plCatLevelsDataObject> FindAll(Predicate<plCatLevelsDataObject> match)
        {
            return base.FindAll<plCatLevelsDataObject>(match);
        }

        #endregion	
	}
}
