using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlExportTEAYFEDataObject"/>.
	/// </summary>
	public class vlExportTEAYFECollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlExportTEAYFEDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlExportTEAYFECollection"/>.
		/// </summary>
		public vlExportTEAYFECollection()
				: base(typeof(vlExportTEAYFEDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlExportTEAYFEDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlExportTEAYFEDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name that the columns in FillMetaData belong to.
			get { return "vlExportTEAYFE"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlExportTEAYFEDataObject))]
		public slBindingCollectionView<vlExportTEAYFEDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlExportTEAYFEDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlExportTEAYFEDataObject this[int index]
		{
			// The cast assumes every item is a vlExportTEAYFEDataObject, the type given to the
			// base constructor.
			get { return (vlExportTEAYFEDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlExportTEAYFEDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlExportTEAYFEDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlExportTEAYFEDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlExportTEAYFEDataObject New()
		{
			return (vlExportTEAYFEDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("CmpID", "plCmpID");
			// The field is named Sites but the column is plCmpSites, the same pair used by
			// vlExportTEAXCollection.
			MetaData.FieldMappings.Add("Sites", "plCmpSites");
			MetaData.FieldMappings.Add("Path", "plPath");
			MetaData.FieldMappings.Add("HeaderID", "plHeaderID");
			MetaData.FieldMappings.Add("SubDate", "plSubDate");
			// The field IsTeax maps to column plIsTeax; the column name must match its stored
			// spelling exactly.
			MetaData.FieldMappings.Add("IsTeax", "plIsTeax");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlExportTEAYFEDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlExportTEAYFEDataObject" /> whose Name matches name
		/// 			<see cref="vlExportTEAYFEDataObject" /> myReference = collection.Find(delegate(<see cref="vlExportTEAYFEDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlExportTEAYFEDataObject Find(Predicate<vlExportTEAYFEDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlExportTEAYFEDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlExportTEAYFEDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlExportTEAYFEDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlExportTEAYFEDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlExportTEAYFEDataObject> FindAll(Predicate<vlExportTEAYFEDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
