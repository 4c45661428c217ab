/*
 * Typed collection of plCitizenshipDataObject rows for table plCitizenship, a code and description
 * list with a RevNum column. The constructor hands the item type to slDataObjectCollection,
 * FillMetaData maps four names to columns, and the typed members cast the base class's untyped
 * items.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plCitizenshipCollection : slDataObjectCollection
	{
		public plCitizenshipCollection() : base(typeof(plCitizenshipDataObject))
		{}

		public virtual Britetor.Data.Structure.plCitizenshipDataContext DataContext
		{
			// A direct cast, so a null context returns null and a context of another type throws
			// InvalidCastException.
			get { return (Britetor.Data.Structure.plCitizenshipDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plCitizenship"; }
		}

		slBindingCollectionView<plCitizenshipDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCitizenshipDataObject))]
		public slBindingCollectionView<plCitizenshipDataObject> DefaultView
		{
			get
			{
				// The view is built once, on the first get, and the same instance is returned
				// after that.
				if (_View == null) _View = new slBindingCollectionView<plCitizenshipDataObject>(this);
				return _View;
			}
		}

		public virtual plCitizenshipDataObject this[int index]
		{
			get { return (plCitizenshipDataObject)(base[index]);	}
		}

		public int Add(plCitizenshipDataObject value) { return AddItem(value);	}
		public plCitizenshipDataObject New() { return (plCitizenshipDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			// Each column name is the short name prefixed with pl, which matches the pl prefix of
			// TableName. No lookups are declared.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");

			#endregion
		}


        #region  Find & Search
        public plCitizenshipDataObject Find(Predicate<plCitizenshipDataObject> match)
        {
            return base.Find<plCitizenshipDataObject>(match);
        }

    /// <summary>
    /// Returns the result of the base FindAll as a typed List.
    /// </summary>
    public List<plCitizenshipDataObject> FindAll(Predicate<plCitizenshipDataObject> match)
        {
            return base.FindAll<plCitizenshipDataObject>(match);
        }

        #endregion	
	}
}
