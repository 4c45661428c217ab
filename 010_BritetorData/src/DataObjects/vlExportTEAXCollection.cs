using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlExportTEAXDataObject"/>.
	/// </summary>
	public class vlExportTEAXCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlExportTEAXDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlExportTEAXCollection"/>.
		/// </summary>
		public vlExportTEAXCollection()
				: base(typeof(vlExportTEAXDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlExportTEAXDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlExportTEAXDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name that the columns in FillMetaData belong to.
			get { return "vlExportTEAX"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlExportTEAXDataObject))]
		public slBindingCollectionView<vlExportTEAXDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlExportTEAXDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlExportTEAXDataObject this[int index]
		{
			// The cast assumes every item is a vlExportTEAXDataObject, the type given to the base
			// constructor.
			get { return (vlExportTEAXDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlExportTEAXDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlExportTEAXDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlExportTEAXDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlExportTEAXDataObject New()
		{
			return (vlExportTEAXDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("CmpID", "plCmpID");
			// The field is named Sites but the column is plCmpSites; a rename must keep the
			// mapping pair intact.
			MetaData.FieldMappings.Add("Sites", "plCmpSites");
			MetaData.FieldMappings.Add("Path", "plPath");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlExportTEAXDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlExportTEAXDataObject" /> whose Name matches name
		/// 			<see cref="vlExportTEAXDataObject" /> myReference = collection.Find(delegate(<see cref="vlExportTEAXDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlExportTEAXDataObject Find(Predicate<vlExportTEAXDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlExportTEAXDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlExportTEAXDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlExportTEAXDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlExportTEAXDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlExportTEAXDataObject> FindAll(Predicate<vlExportTEAXDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
