/*
 * Typed collection of plCondTypePatyDataObject rows for table plCondTypePaty, which holds an ID
 * plus PacnID and PatyID. It has no DataContext property. The typed members pass calls to the
 * untyped base and cast the results back, and DefaultView is created on first use.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;

	public class plCondTypePatyCollection : slDataObjectCollection
	{
		public plCondTypePatyCollection() : base(typeof(plCondTypePatyDataObject))
		{}

		public override string TableName
		{
			get { return @"plCondTypePaty"; }
		}

		slBindingCollectionView<plCondTypePatyDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCondTypePatyDataObject))]
		public slBindingCollectionView<plCondTypePatyDataObject> DefaultView
		{
			get
			{
				if (_View == null) _View = new slBindingCollectionView<plCondTypePatyDataObject>(this);
				return _View;
			}
		}

		public virtual plCondTypePatyDataObject this[int index]
		{
			// Throws InvalidCastException if the base item at this index is of another type.
			get { return (plCondTypePatyDataObject)(base[index]);	}
		}

		public int Add(plCondTypePatyDataObject value) { return AddItem(value);	}
		/// <summary>
		/// Returns the result of NewItem cast to plCondTypePatyDataObject, and throws
		/// InvalidCastException if NewItem produces another type.
		/// </summary>
		public plCondTypePatyDataObject New() { return (plCondTypePatyDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			// PacnID and PatyID are mapped as plain columns, and no lookup relation is declared
			// for either.
			MetaData.FieldMappings.Add("PacnID", "plPacnID");
			MetaData.FieldMappings.Add("PatyID", "plPatyID");

			#endregion
		}


        #region  Find & Search
        public plCondTypePatyDataObject Find(Predicate<plCondTypePatyDataObject> match)
        {
            return base.Find<plCondTypePatyDataObject>(match);
        }

    public List<plCondTypePatyDataObject> FindAll(Predicate<plCondTypePatyDataObject> match)
        {
            return base.FindAll<plCondTypePatyDataObject>(match);
        }

        #endregion	
	}
}
