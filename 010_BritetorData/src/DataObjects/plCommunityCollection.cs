/*
 * Typed collection of plCommunityDataObject rows for table plCommunity, with code, description,
 * RevNum and a MuniID column. The typed members wrap the untyped slDataObjectCollection with
 * casts, and FillMetaData gives the five field mappings without any lookup relation.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plCommunityCollection : slDataObjectCollection
	{
		public plCommunityCollection() : base(typeof(plCommunityDataObject))
		{}

		public virtual Britetor.Data.Structure.plCommunityDataContext DataContext
		{
			// A direct cast, so a null context yields null and a context of another type throws
			// InvalidCastException.
			get { return (Britetor.Data.Structure.plCommunityDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plCommunity"; }
		}

		slBindingCollectionView<plCommunityDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCommunityDataObject))]
		public slBindingCollectionView<plCommunityDataObject> DefaultView
		{
			get
			{
				if (_View == null) _View = new slBindingCollectionView<plCommunityDataObject>(this);
				return _View;
			}
		}

		public virtual plCommunityDataObject this[int index]
		{
			// Throws InvalidCastException if the base item at this index is of another type.
			get { return (plCommunityDataObject)(base[index]);	}
		}

		public int Add(plCommunityDataObject value) { return AddItem(value);	}
		public plCommunityDataObject New() { return (plCommunityDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			// MuniID is only a mapped column here. No LookupRelation is declared for it, so this
			// metadata reaches no related collection through it.
			MetaData.FieldMappings.Add("MuniID", "plMuniID");

			#endregion
		}


        #region  Find & Search
        public plCommunityDataObject Find(Predicate<plCommunityDataObject> match)
        {
            return base.Find<plCommunityDataObject>(match);
        }

    public List<plCommunityDataObject> FindAll(Predicate<plCommunityDataObject> match)
        {
            return base.FindAll<plCommunityDataObject>(match);
        }

        #endregion	
	}
}
