using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlExportE8ParamsDataObject"/>.
	/// </summary>
	public class vlExportE8ParamsCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view
		/// instance for this collection.
		/// </summary>
		private slBindingCollectionView<vlExportE8ParamsDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlExportE8ParamsCollection"/>.
		/// </summary>
		public vlExportE8ParamsCollection()
				: base(typeof(vlExportE8ParamsDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlExportE8ParamsDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlExportE8ParamsDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name exactly; the column names in FillMetaData belong to
			// this table.
			get { return "vlExportE8Params"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlExportE8ParamsDataObject))]
		public slBindingCollectionView<vlExportE8ParamsDataObject> DefaultView
		{
			get
			{
				// The view is created on first access only, so its construction cost is never paid
				// for a collection that is never bound.
				if (_View == null)
					_View = new slBindingCollectionView<vlExportE8ParamsDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlExportE8ParamsDataObject this[int index]
		{
			// The cast assumes every stored item is a vlExportE8ParamsDataObject; the constructor
			// passes that type to the base.
			get { return (vlExportE8ParamsDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlExportE8ParamsDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlExportE8ParamsDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlExportE8ParamsDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlExportE8ParamsDataObject New()
		{
			return (vlExportE8ParamsDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("CompsIDs", "plCompsIDs");
			MetaData.FieldMappings.Add("CompSitesIDs", "plCompSitesIDs");
			MetaData.FieldMappings.Add("EmploymentModelIDs", "plEmploymentModelIDs");
			MetaData.FieldMappings.Add("SpecialtyIDs", "plSpecialtyIDs");
			MetaData.FieldMappings.Add("EmploymentCodeFlt", "plEmploymentCodeFlt");
			MetaData.FieldMappings.Add("EmploymentCodeFltFrom", "plEmploymentCodeFltFrom");
			MetaData.FieldMappings.Add("EmploymentCodeFltTo", "plEmploymentCodeFltTo");
			MetaData.FieldMappings.Add("PersonCodeFlt", "plPersonCodeFlt");
			MetaData.FieldMappings.Add("PersonCodeFltFrom", "plPersonCodeFltFrom");
			MetaData.FieldMappings.Add("PersonCodeFltTo", "plPersonCodeFltTo");
			// The column name starts with a capital "Pl", unlike the "pl" prefix on every other
			// column here; keep it as written so the mapping still finds the column.
			MetaData.FieldMappings.Add("PathFile", "PlpathFile");
			MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
			MetaData.FieldMappings.Add("PeriID", "plPeriID");
			MetaData.FieldMappings.Add("FromDate", "plFromDate");
			MetaData.FieldMappings.Add("ToDate", "plToDate");
			MetaData.FieldMappings.Add("IDs", "plIDs");
			MetaData.FieldMappings.Add("UploadFile", "plUploadFile");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlExportE8ParamsDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlExportE8ParamsDataObject" /> whose Name matches name
		/// 			<see cref="vlExportE8ParamsDataObject" /> myReference = collection.Find(delegate(<see cref="vlExportE8ParamsDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlExportE8ParamsDataObject Find(Predicate<vlExportE8ParamsDataObject> match)
		{
			// Returns whatever base.Find returns when nothing matches; a caller should check for
			// that before use.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlExportE8ParamsDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlExportE8ParamsDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlExportE8ParamsDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlExportE8ParamsDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlExportE8ParamsDataObject> FindAll(Predicate<vlExportE8ParamsDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
