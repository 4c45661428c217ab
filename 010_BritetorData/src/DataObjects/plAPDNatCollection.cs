using System;
using DalreTix.Base;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;
using System.Data;

namespace Britetor.Data.DataObjects
{ 
	/// <summary>
	/// This object represents the properties and methods of a plAPDNatCollection.
	/// </summary>
	public class plAPDNatCollection : slDataObjectCollection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="plAPDNatCollection"/> class.
		/// </summary>
		public plAPDNatCollection() : base(typeof(plAPDNatDataObject)) {}

		#endregion
		
		#region Strongly Typed Methods
		/// <summary>
		/// Gets the data context.
		/// </summary>
		/// <value>The data context.</value>
		public virtual plAPDNatDataContext DataContext
		{ 
			get
			{
				// The cast throws if the context is not a plAPDNatDataContext.
				return (plAPDNatDataContext)base.DataObjectContext;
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
				// The table backing every column mapped in FillMetaData.
				return "plAPDNat";
			}
		}

		private slBindingCollectionView<plAPDNatDataObject> _View;
		/// <summary>
		/// Returns plAPDNatCollection as a slBindingCollectionView
		/// </summary>
		[slTypedCollection(typeof(plAPDNatDataObject))]
		public slBindingCollectionView<plAPDNatDataObject> DefaultView
		{
			get
			{
				if(_View == null)
				{
					// Created lazily and reused.
					_View = new slBindingCollectionView<plAPDNatDataObject>(this);
				}
				return _View;
			}
		}

		/// <summary>
		/// Gets the <see cref="plAPDNatDataObject"/> at the specified index.
		/// </summary>
		public virtual plAPDNatDataObject this[int index]
		{ 
			get
			{ 
				// The cast throws on an item of another type.
				return (plAPDNatDataObject)base[index];
			}
		}

		/// <summary>
		/// Adds the specified item to the collection.
		/// </summary>
		/// <param name="value">An unnamed parameter of type <c>plAPDNatDataObject</c></param>
		/// <returns>The index at wich the item has been added</returns>
		public int Add(plAPDNatDataObject value)
		{ 
            // Index as returned by AddItem.
            return base.AddItem(value);
		}

		/// <summary>
		/// Returns a new <c>plAPDNatDataObject</c> that is correctly linked to its parent
		/// </summary>
		public plAPDNatDataObject New()
		{ 
			// Links the new item to its parent.
			return (plAPDNatDataObject)base.NewItem();
		}


		#endregion


		/// <summary>
		/// Fills the object meta data.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Property-to-column pairs. Each property name must exist on plAPDNatDataObject.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("CompID", "plCompID");
			MetaData.FieldMappings.Add("CompanyTitle", "plCompanyTitle");
			MetaData.FieldMappings.Add("CompanyName", "plCompanyName");
			MetaData.FieldMappings.Add("StatementType", "plStatementType");
			MetaData.FieldMappings.Add("Currency", "plCurrency");
			MetaData.FieldMappings.Add("Sign", "plSign");
			MetaData.FieldMappings.Add("LegalRepr", "plLegalRepr");
			MetaData.FieldMappings.Add("LegalReprName", "plLegalReprName");
			MetaData.FieldMappings.Add("LegalReprTIN", "plLegalReprTIN");
			MetaData.FieldMappings.Add("TypeShip", "plTypeShip");
			MetaData.FieldMappings.Add("ShipID", "plShipID");
			MetaData.FieldMappings.Add("ShipName", "plShipName");
			MetaData.FieldMappings.Add("ContPerson", "plContPerson");
			MetaData.FieldMappings.Add("PersonPhone", "plPersonPhone");
			MetaData.FieldMappings.Add("ContPersonName", "plContPersonName");
			MetaData.FieldMappings.Add("PersonMobile", "plPersonMobile");
			MetaData.FieldMappings.Add("PersonEmail", "plPersonEmail");
			// The period is stored as separate month and year pairs for the start and end, not as
			// dates.
			MetaData.FieldMappings.Add("FromMonth", "plFromMonth");
			MetaData.FieldMappings.Add("FromYear", "plFromYear");
			MetaData.FieldMappings.Add("ToMonth", "plToMonth");
			MetaData.FieldMappings.Add("ToYear", "plToYear");
			MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
			MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("CurrID", "plCurrID");

			
			
			
			// EmplData loads plEmployeeAPDNat rows whose plHAPDN equals this statement's plID. The
			// type is resolved by assembly-qualified name, so moving or renaming
			// plEmployeeAPDNatCollection breaks it.
			MetaData.LookupRelations.Add(new LookupRelation("EmplData","plEmployeeAPDNat", "plID","plHAPDN", typeof(plEmployeeAPDNatCollection).AssemblyQualifiedName));
		}
		#region LINQ Support methods

		public plAPDNatDataObject Find(Predicate<plAPDNatDataObject> match)
		{
			// Returns the first match in collection order.
			return base.Find<plAPDNatDataObject>(match);
		}

		public System.Collections.Generic.List<plAPDNatDataObject> FindAll(Predicate<plAPDNatDataObject> match)
		{
			return base.FindAll<plAPDNatDataObject>(match);
		}
		#endregion
	}
}
