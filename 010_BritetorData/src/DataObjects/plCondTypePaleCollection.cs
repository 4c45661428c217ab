/*
 * Typed collection of plCondTypePaleDataObject rows for table plCondTypePale, a table holding an
 * ID plus PacnID and PaleID. It has no DataContext property. The remaining typed members cast to
 * and from the untyped base.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;

	public class plCondTypePaleCollection : slDataObjectCollection
	{
		public plCondTypePaleCollection() : base(typeof(plCondTypePaleDataObject))
		{}

		public override string TableName
		{
			get { return @"plCondTypePale"; }
		}

		slBindingCollectionView<plCondTypePaleDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCondTypePaleDataObject))]
		public slBindingCollectionView<plCondTypePaleDataObject> DefaultView
		{
			get
			{
				if (_View == null) _View = new slBindingCollectionView<plCondTypePaleDataObject>(this);
				return _View;
			}
		}

		public virtual plCondTypePaleDataObject this[int index]
		{
			// Throws InvalidCastException if the base item at this index is of another type.
			get { return (plCondTypePaleDataObject)(base[index]);	}
		}

		public int Add(plCondTypePaleDataObject value) { return AddItem(value);	}
		/// <summary>
		/// Returns the result of NewItem cast to plCondTypePaleDataObject, and throws
		/// InvalidCastException if NewItem produces another type.
		/// </summary>
		public plCondTypePaleDataObject New() { return (plCondTypePaleDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			// PacnID and PaleID are plain mapped columns, and no lookup relation is declared for
			// either.
			MetaData.FieldMappings.Add("PacnID", "plPacnID");
			MetaData.FieldMappings.Add("PaleID", "plPaleID");

			#endregion
		}


        #region  Find & Search
        public plCondTypePaleDataObject Find(Predicate<plCondTypePaleDataObject> match)
        {
            return base.Find<plCondTypePaleDataObject>(match);
        }

    public List<plCondTypePaleDataObject> FindAll(Predicate<plCondTypePaleDataObject> match)
        {
            return base.FindAll<plCondTypePaleDataObject>(match);
        }

        #endregion	
	}
}
