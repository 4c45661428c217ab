using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlGetBankDataInfoExportParamsDataObject"/>.
	/// </summary>
	public class vlGetBankDataInfoExportParamsCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlGetBankDataInfoExportParamsDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlGetBankDataInfoExportParamsCollection"/>.
		/// </summary>
		public vlGetBankDataInfoExportParamsCollection()
				: base(typeof(vlGetBankDataInfoExportParamsDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlGetBankDataInfoExportParamsDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlGetBankDataInfoExportParamsDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name that the columns in FillMetaData belong to.
			get { return "vlGetBankDataInfoExportParams"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlGetBankDataInfoExportParamsDataObject))]
		public slBindingCollectionView<vlGetBankDataInfoExportParamsDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlGetBankDataInfoExportParamsDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlGetBankDataInfoExportParamsDataObject this[int index]
		{
			// The cast assumes every item is a vlGetBankDataInfoExportParamsDataObject, the type
			// given to the base constructor.
			get { return (vlGetBankDataInfoExportParamsDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlGetBankDataInfoExportParamsDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlGetBankDataInfoExportParamsDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlGetBankDataInfoExportParamsDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlGetBankDataInfoExportParamsDataObject New()
		{
			return (vlGetBankDataInfoExportParamsDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			// Field names differ from their columns here: Company maps to plCompID and Sites maps
			// to plCmpsID.
			MetaData.FieldMappings.Add("Company", "plCompID");
			MetaData.FieldMappings.Add("Sites", "plCmpsID");
			MetaData.FieldMappings.Add("BankID", "plBankID");
			// MasterBankAccnt maps to plFromMasterSBankAccnt, while the next field keeps the full
			// name with an ID suffix; the two columns are separate.
			MetaData.FieldMappings.Add("MasterBankAccnt", "plFromMasterSBankAccnt");
			MetaData.FieldMappings.Add("FromMasterSBankAccntID", "plFromMasterSBankAccntID");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlGetBankDataInfoExportParamsDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlGetBankDataInfoExportParamsDataObject" /> whose Name matches name
		/// 			<see cref="vlGetBankDataInfoExportParamsDataObject" /> myReference = collection.Find(delegate(<see cref="vlGetBankDataInfoExportParamsDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlGetBankDataInfoExportParamsDataObject Find(Predicate<vlGetBankDataInfoExportParamsDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlGetBankDataInfoExportParamsDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlGetBankDataInfoExportParamsDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlGetBankDataInfoExportParamsDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlGetBankDataInfoExportParamsDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlGetBankDataInfoExportParamsDataObject> FindAll(Predicate<vlGetBankDataInfoExportParamsDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
