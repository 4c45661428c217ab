using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlMassCalcRetroDataObject"/>.
	/// </summary>
	public class vlMassCalcRetroCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlMassCalcRetroDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlMassCalcRetroCollection"/>.
		/// </summary>
		public vlMassCalcRetroCollection()
				: base(typeof(vlMassCalcRetroDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlMassCalcRetroDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlMassCalcRetroDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name that the columns in FillMetaData belong to.
			get { return "vlMassCalcRetro"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlMassCalcRetroDataObject))]
		public slBindingCollectionView<vlMassCalcRetroDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlMassCalcRetroDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlMassCalcRetroDataObject this[int index]
		{
			// The cast assumes every item is a vlMassCalcRetroDataObject, the type given to the
			// base constructor.
			get { return (vlMassCalcRetroDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlMassCalcRetroDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlMassCalcRetroDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlMassCalcRetroDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlMassCalcRetroDataObject New()
		{
			return (vlMassCalcRetroDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Each filter appears as a list column, such as ContCodes or Codes, alongside From and
			// To columns for a range; keep each group's field and column names in step.
			MetaData.FieldMappings.Add("Companies", "plCompanies");
			MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
			MetaData.FieldMappings.Add("EmploymentCodeFlt", "plEmploymentCodeFlt");
			MetaData.FieldMappings.Add("EmploymentCodeFltFrom", "plEmploymentCodeFltFrom");
			MetaData.FieldMappings.Add("EmploymentCodeFltTo", "plEmploymentCodeFltTo");
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
			MetaData.FieldMappings.Add("PeriIDs", "plPeriIDs");
			MetaData.FieldMappings.Add("Sites", "plSites");
			MetaData.FieldMappings.Add("UserID", "plUserID");
			MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
			MetaData.FieldMappings.Add("PatyIDs", "plPatyIDs");
			MetaData.FieldMappings.Add("PaprIDs", "plPaprIDs");
			// ContCodeFrom, ContCodes and ContCodeTo form one filter group; Codes and Codes
			// From/To at the end form a separate group.
			MetaData.FieldMappings.Add("ContCodeFrom", "plContCodeFrom");
			MetaData.FieldMappings.Add("ContCodes", "plContCodes");
			MetaData.FieldMappings.Add("ContCodeTo", "plContCodeTo");
			MetaData.FieldMappings.Add("EmplCategory", "plEmplCategory");
			MetaData.FieldMappings.Add("EmplModels", "plEmplModels");
			MetaData.FieldMappings.Add("EndDateFrom", "plEndDateFrom");
			MetaData.FieldMappings.Add("EndDateTo", "plEndDateTo");
			MetaData.FieldMappings.Add("HireDateFrom", "plHireDateFrom");
			MetaData.FieldMappings.Add("HireDateTo", "plHireDateTo");
			MetaData.FieldMappings.Add("PatmIDs", "plPatmIDs");
			MetaData.FieldMappings.Add("CodeFrom", "plCodeFrom");
			MetaData.FieldMappings.Add("Codes", "plCodes");
			MetaData.FieldMappings.Add("CodeTo", "plCodeTo");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlMassCalcRetroDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlMassCalcRetroDataObject" /> whose Name matches name
		/// 			<see cref="vlMassCalcRetroDataObject" /> myReference = collection.Find(delegate(<see cref="vlMassCalcRetroDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlMassCalcRetroDataObject Find(Predicate<vlMassCalcRetroDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlMassCalcRetroDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlMassCalcRetroDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlMassCalcRetroDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlMassCalcRetroDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlMassCalcRetroDataObject> FindAll(Predicate<vlMassCalcRetroDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
