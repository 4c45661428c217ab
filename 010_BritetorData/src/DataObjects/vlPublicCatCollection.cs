/*
 * Typed collection of rows for the table vlPublicCat, with a typed data context like
 * vlPrintPayrollEntryCollection but no lookup relations. The constructor fixes the item type,
 * FillMetaData maps short field names onto differently named columns, and the indexer, Add, New,
 * Find and FindAll cast around the base collection's untyped calls.
 */
namespace Britetor.Data.DataObjects
{
	public class vlPublicCatCollection : DalreTix.Base.DataObjects.slDataObjectCollection
	{
		private DalreTix.Base.DataObjects.slBindingCollectionView<vlPublicCatDataObject> _View;
		public vlPublicCatCollection() : 
				base(typeof(vlPublicCatDataObject))
		{
		}
		/// <summary>
		/// Casts the base DataObjectContext to vlPublicCatDataContext; a context of another type
		/// makes this getter throw InvalidCastException.
		/// </summary>
		public virtual Britetor.Data.Structure.vlPublicCatDataContext DataContext
		{
			get
			{
				return ((Britetor.Data.Structure.vlPublicCatDataContext)(this.DataObjectContext));
			}
		}
		public override string TableName
		{
			get
			{
				return "vlPublicCat";
			}
		}

		/// <summary>
		/// The view is built on the first read and kept in _View, so later reads return that same
		/// instance.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlPublicCatDataObject))]
		public DalreTix.Base.DataObjects.slBindingCollectionView<vlPublicCatDataObject> DefaultView
		{
			get
			{
				if ((this._View == null))
				{
					this._View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlPublicCatDataObject>(this);
				}
				return this._View;
			}
		}
		public virtual vlPublicCatDataObject this[int index]
		{
			get
			{
				// Holds only while every stored item is a vlPublicCatDataObject, the type given to
				// the base constructor.
				return ((vlPublicCatDataObject)(base[index]));
			}
		}

		public int Add(vlPublicCatDataObject value)
		{
			return this.AddItem(value);
		}

		public vlPublicCatDataObject New()
		{
			return ((vlPublicCatDataObject)(this.NewItem()));
		}

		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			// Unlike the other collections here, the two names differ: each second name adds the
			// prefix pl, so ID pairs with plID and ParentID with plParentID.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("ParentID", "plParentID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
		}
		
		/// <summary>
		/// Searches for the first object that matches the <see cref="T:System.Predicate"/>. Returns a strongly typed object.
		/// </summary>
        public vlPublicCatDataObject Find(System.Predicate<vlPublicCatDataObject> match)
		{
			return this.Find<vlPublicCatDataObject>(match);
		}
		
		/// <summary>
		/// Search for any objects matching the <see cref="T:System.Predicate"/>. Returns as a strongly typed list.
		/// </summary>
        public System.Collections.Generic.List<vlPublicCatDataObject> FindAll(System.Predicate<vlPublicCatDataObject> match)
		{
			return this.FindAll<vlPublicCatDataObject>(match);
		}
	}
}
