using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlLayoutScreenerTreeDataObject"/>.
	/// </summary>
	public class vlLayoutScreenerTreeCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlLayoutScreenerTreeDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlLayoutScreenerTreeCollection"/>.
		/// </summary>
		public vlLayoutScreenerTreeCollection()
				: base(typeof(vlLayoutScreenerTreeDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlLayoutScreenerTreeDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlLayoutScreenerTreeDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name that the columns in FillMetaData belong to.
			get { return "vlLayoutScreenerTree"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlLayoutScreenerTreeDataObject))]
		public slBindingCollectionView<vlLayoutScreenerTreeDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlLayoutScreenerTreeDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlLayoutScreenerTreeDataObject this[int index]
		{
			// The cast assumes every item is a vlLayoutScreenerTreeDataObject, the type given to
			// the base constructor.
			get { return (vlLayoutScreenerTreeDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlLayoutScreenerTreeDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlLayoutScreenerTreeDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlLayoutScreenerTreeDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlLayoutScreenerTreeDataObject New()
		{
			return (vlLayoutScreenerTreeDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Description", "plDescription");
			// ParentID and RootID link each record to other records in the same table to form the
			// tree.
			MetaData.FieldMappings.Add("ParentID", "plParentID");
			MetaData.FieldMappings.Add("RootID", "plRootID");
			MetaData.FieldMappings.Add("NodeType", "plNodeType");
			// Order and Column are SQL reserved words; the "pl" prefix keeps the column names
			// clear of them.
			MetaData.FieldMappings.Add("Order", "plOrder");
			MetaData.FieldMappings.Add("HasChange", "plHasChange");
			MetaData.FieldMappings.Add("KeyID", "plKeyID");
			MetaData.FieldMappings.Add("Column", "plColumn");
			MetaData.FieldMappings.Add("HistoricField", "plHistoricField");
			MetaData.FieldMappings.Add("UsedInBrowser", "plUsedInBrowser");
			MetaData.FieldMappings.Add("ScreenID", "plScreenID");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlLayoutScreenerTreeDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlLayoutScreenerTreeDataObject" /> whose Name matches name
		/// 			<see cref="vlLayoutScreenerTreeDataObject" /> myReference = collection.Find(delegate(<see cref="vlLayoutScreenerTreeDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlLayoutScreenerTreeDataObject Find(Predicate<vlLayoutScreenerTreeDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlLayoutScreenerTreeDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlLayoutScreenerTreeDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlLayoutScreenerTreeDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlLayoutScreenerTreeDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlLayoutScreenerTreeDataObject> FindAll(Predicate<vlLayoutScreenerTreeDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
