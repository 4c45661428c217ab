/*
 * Typed collection of plCcncSpecialAssocDataObject rows for table plCcncSpecialAssoc. Its seven
 * mapped columns include a source ID, a destination ID, a date range and a user-defined flag. The
 * typed members pass calls to the untyped base and cast the results back, and FillMetaData
 * supplies the mappings.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plCcncSpecialAssocCollection : slDataObjectCollection
	{
		public plCcncSpecialAssocCollection() : base(typeof(plCcncSpecialAssocDataObject))
		{}

		public virtual Britetor.Data.Structure.plCcncSpecialAssocDataContext DataContext
		{
			get { return (Britetor.Data.Structure.plCcncSpecialAssocDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plCcncSpecialAssoc"; }
		}

		slBindingCollectionView<plCcncSpecialAssocDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCcncSpecialAssocDataObject))]
		public slBindingCollectionView<plCcncSpecialAssocDataObject> DefaultView
		{
			get
			{
				if (_View == null) _View = new slBindingCollectionView<plCcncSpecialAssocDataObject>(this);
				return _View;
			}
		}

		public virtual plCcncSpecialAssocDataObject this[int index]
		{
			get { return (plCcncSpecialAssocDataObject)(base[index]);	}
		}

		/// <summary>
		/// Returns the int from AddItem unchanged. Because the parameter is typed, only
		/// plCcncSpecialAssocDataObject instances can be added through this method.
		/// </summary>
		public int Add(plCcncSpecialAssocDataObject value) { return AddItem(value);	}
		public plCcncSpecialAssocDataObject New() { return (plCcncSpecialAssocDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("SpicID", "plSpicID");
			// The destination and source IDs are separate columns, and nothing in this class ties
			// them together or compares them.
			MetaData.FieldMappings.Add("CcncIDDest", "plCcncIDDest");
			MetaData.FieldMappings.Add("CcncIDSource", "plCcncIDSource");
			// FromDate and ToDate are mapped one to one, and this class applies no rule to the
			// range.
			MetaData.FieldMappings.Add("FromDate", "plFromDate");
			MetaData.FieldMappings.Add("ToDate", "plToDate");
			MetaData.FieldMappings.Add("IsUserDefined", "plIsUserDefined");

			#endregion
		}


        #region  Find & Search
        /// <summary>
        /// Delegates to the generic base Find with this item type and passes match through
        /// unchanged.
        /// </summary>
        public plCcncSpecialAssocDataObject Find(Predicate<plCcncSpecialAssocDataObject> match)
        {
            return base.Find<plCcncSpecialAssocDataObject>(match);
        }

    public List<plCcncSpecialAssocDataObject> FindAll(Predicate<plCcncSpecialAssocDataObject> match)
        {
            return base.FindAll<plCcncSpecialAssocDataObject>(match);
        }

        #endregion	
	}
}
