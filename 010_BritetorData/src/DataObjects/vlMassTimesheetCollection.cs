using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlMassTimesheetDataObject"/>.
	/// </summary>
	public class vlMassTimesheetCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlMassTimesheetDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlMassTimesheetCollection"/>.
		/// </summary>
		public vlMassTimesheetCollection()
				: base(typeof(vlMassTimesheetDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlMassTimesheetDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlMassTimesheetDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name that the columns in FillMetaData belong to.
			get { return "vlMassTimesheet"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlMassTimesheetDataObject))]
		public slBindingCollectionView<vlMassTimesheetDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlMassTimesheetDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlMassTimesheetDataObject this[int index]
		{
			// The cast assumes every item is a vlMassTimesheetDataObject, the type given to the
			// base constructor.
			get { return (vlMassTimesheetDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlMassTimesheetDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlMassTimesheetDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlMassTimesheetDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlMassTimesheetDataObject New()
		{
			return (vlMassTimesheetDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Each pair maps a field name to its stored column by adding the "pl" prefix; a new
			// field needs its own pair here.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("ProjID", "plProjID");
			MetaData.FieldMappings.Add("PrtaID", "plPrtaID");
			MetaData.FieldMappings.Add("ActyID", "plActyID");
			MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
			MetaData.FieldMappings.Add("PeriID", "plPeriID");
			MetaData.FieldMappings.Add("DateFrom", "plDateFrom");
			MetaData.FieldMappings.Add("DateTo", "plDateTo");
			MetaData.FieldMappings.Add("CentrEntry", "plCentrEntry");
			MetaData.FieldMappings.Add("Hours", "plHours");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlMassTimesheetDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlMassTimesheetDataObject" /> whose Name matches name
		/// 			<see cref="vlMassTimesheetDataObject" /> myReference = collection.Find(delegate(<see cref="vlMassTimesheetDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlMassTimesheetDataObject Find(Predicate<vlMassTimesheetDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlMassTimesheetDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlMassTimesheetDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlMassTimesheetDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlMassTimesheetDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlMassTimesheetDataObject> FindAll(Predicate<vlMassTimesheetDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
