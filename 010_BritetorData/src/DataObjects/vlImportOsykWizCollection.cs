using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlImportOsykWizDataObject"/>.
	/// </summary>
	public class vlImportOsykWizCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlImportOsykWizDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlImportOsykWizCollection"/>.
		/// </summary>
		public vlImportOsykWizCollection()
				: base(typeof(vlImportOsykWizDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlImportOsykWizDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlImportOsykWizDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name that the columns in FillMetaData belong to.
			get { return "vlImportOsykWiz"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlImportOsykWizDataObject))]
		public slBindingCollectionView<vlImportOsykWizDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlImportOsykWizDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlImportOsykWizDataObject this[int index]
		{
			// The cast assumes every item is a vlImportOsykWizDataObject, the type given to the
			// base constructor.
			get { return (vlImportOsykWizDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlImportOsykWizDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlImportOsykWizDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlImportOsykWizDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlImportOsykWizDataObject New()
		{
			return (vlImportOsykWizDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Execution is mapped before ID here; each pair is added by name, so the order of
			// entries does not tie fields to columns.
			MetaData.FieldMappings.Add("Execution", "plExecution");
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("FromInternet", "plFromInternet");
			MetaData.FieldMappings.Add("FromLocal", "plFromLocal");
			MetaData.FieldMappings.Add("LocalPath", "plLocalPath");
			MetaData.FieldMappings.Add("UserID", "plUserID");
			MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
			MetaData.FieldMappings.Add("ExecutionTime", "plExecutionTime");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlImportOsykWizDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlImportOsykWizDataObject" /> whose Name matches name
		/// 			<see cref="vlImportOsykWizDataObject" /> myReference = collection.Find(delegate(<see cref="vlImportOsykWizDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlImportOsykWizDataObject Find(Predicate<vlImportOsykWizDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlImportOsykWizDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlImportOsykWizDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlImportOsykWizDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlImportOsykWizDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlImportOsykWizDataObject> FindAll(Predicate<vlImportOsykWizDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
