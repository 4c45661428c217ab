using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plAggreementsCollection.
	/// </summary>
	public class plAggreementsCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plAggreementsCollection"/> class.
		/// </summary>
		public plAggreementsCollection() : base(typeof(plAggreementsDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plAggreementsDataContext DataContext
		{ 
			get
			{
				// The cast throws if another context type is attached.
				return (plAggreementsDataContext)base.DataObjectContext;
			}
		}
		
		/// <summary>
		/// Gets the name of the table.
		/// </summary>
		/// <value>The name of the table.</value>
		public override string TableName
		{
			get
			{
				// The spelling "Aggreements" must match the actual table name exactly.
				return "plAggreements";
			}
		}

		private slBindingCollectionView<plAggreementsDataObject> _View;
		/// <summary>
		/// Returns plAggreementsCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plAggreementsDataObject))]
		public slBindingCollectionView<plAggreementsDataObject> DefaultView
		{
			get
			{
				// Built on first access and reused afterwards.
				if(_View == null)
				{
					_View = new slBindingCollectionView<plAggreementsDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plAggreementsDataObject"/> at the specified index.
		/// </summary>
		public virtual plAggreementsDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plAggreementsDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plAggreementsDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plAggreementsDataObject value)
		{ 
            // Adding is delegated to AddItem, and the index it returns is passed back.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plAggreementsDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plAggreementsDataObject New()
		{ 
			// Creates the item through the base class so it is linked to its parent.
			return (plAggreementsDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Each entry maps a property to a column. The names must match both sides.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
			MetaData.FieldMappings.Add("Comments", "plComments");

			
			
			
			// Specialties loads plAggrSpecialty rows whose plAggrID equals this plID. That key
			// column is also mapped as AggrID in plAggrSpecialtyCollection.
			MetaData.LookupRelations.Add(new LookupRelation("Specialties","plAggrSpecialty", "plID","plAggrID", typeof(plAggrSpecialtyCollection).AssemblyQualifiedName));
		}
		#region LINQ Support methods

		public plAggreementsDataObject Find(Predicate<plAggreementsDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plAggreementsDataObject>(match);
		}

		public System.Collections.Generic.List<plAggreementsDataObject> FindAll(Predicate<plAggreementsDataObject> match)
		{
			return base.FindAll<plAggreementsDataObject>(match);
		}
		#endregion
	}
}
