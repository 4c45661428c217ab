using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlFielDefAppEntityDataObject"/>.
	/// </summary>
	public class vlFielDefAppEntityCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlFielDefAppEntityDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlFielDefAppEntityCollection"/>.
		/// </summary>
		public vlFielDefAppEntityCollection()
				: base(typeof(vlFielDefAppEntityDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlFielDefAppEntityDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlFielDefAppEntityDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// The table name is spelled "Field" while the class name is spelled "Fiel"; the string
			// must match the stored table, not the class.
			get { return "vlFieldDefAppEntity"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlFielDefAppEntityDataObject))]
		public slBindingCollectionView<vlFielDefAppEntityDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlFielDefAppEntityDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlFielDefAppEntityDataObject this[int index]
		{
			// The cast assumes every item is a vlFielDefAppEntityDataObject, the type given to the
			// base constructor.
			get { return (vlFielDefAppEntityDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlFielDefAppEntityDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlFielDefAppEntityDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlFielDefAppEntityDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlFielDefAppEntityDataObject New()
		{
			return (vlFielDefAppEntityDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Each pair maps a field name to a stored column name; both must match the names that
			// are actually used.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("FideID", "plFideID");
			MetaData.FieldMappings.Add("ApenID", "plApenID");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlFielDefAppEntityDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlFielDefAppEntityDataObject" /> whose Name matches name
		/// 			<see cref="vlFielDefAppEntityDataObject" /> myReference = collection.Find(delegate(<see cref="vlFielDefAppEntityDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlFielDefAppEntityDataObject Find(Predicate<vlFielDefAppEntityDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlFielDefAppEntityDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlFielDefAppEntityDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlFielDefAppEntityDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlFielDefAppEntityDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlFielDefAppEntityDataObject> FindAll(Predicate<vlFielDefAppEntityDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
