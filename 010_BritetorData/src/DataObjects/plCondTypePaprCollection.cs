/*
 * Typed collection of plCondTypePaprDataObject rows for table plCondTypePapr, which holds an ID
 * plus PacnID and PaprID. It has no DataContext property. The indexer, Add, New, Find, FindAll and
 * the lazily built DefaultView wrap the untyped base with casts.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;

	public class plCondTypePaprCollection : slDataObjectCollection
	{
		public plCondTypePaprCollection() : base(typeof(plCondTypePaprDataObject))
		{}

		public override string TableName
		{
			get { return @"plCondTypePapr"; }
		}

		slBindingCollectionView<plCondTypePaprDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCondTypePaprDataObject))]
		public slBindingCollectionView<plCondTypePaprDataObject> DefaultView
		{
			get
			{
				if (_View == null) _View = new slBindingCollectionView<plCondTypePaprDataObject>(this);
				return _View;
			}
		}

		public virtual plCondTypePaprDataObject this[int index]
		{
			// Throws InvalidCastException if the base item at this index is of another type.
			get { return (plCondTypePaprDataObject)(base[index]);	}
		}

		public int Add(plCondTypePaprDataObject value) { return AddItem(value);	}
		/// <summary>
		/// Returns the result of NewItem cast to plCondTypePaprDataObject, and throws
		/// InvalidCastException if NewItem produces another type.
		/// </summary>
		public plCondTypePaprDataObject New() { return (plCondTypePaprDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			// PacnID and PaprID are mapped as plain columns, and no lookup relation is declared
			// for either.
			MetaData.FieldMappings.Add("PacnID", "plPacnID");
			MetaData.FieldMappings.Add("PaprID", "plPaprID");

			#endregion
		}


        #region  Find & Search
        public plCondTypePaprDataObject Find(Predicate<plCondTypePaprDataObject> match)
        {
            return base.Find<plCondTypePaprDataObject>(match);
        }

    public List<plCondTypePaprDataObject> FindAll(Predicate<plCondTypePaprDataObject> match)
        {
            return base.FindAll<plCondTypePaprDataObject>(match);
        }

        #endregion	
	}
}
