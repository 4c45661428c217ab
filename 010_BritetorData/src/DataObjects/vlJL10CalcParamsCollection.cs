using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Data Object Collection class for <see cref="vlJL10CalcParamsDataObject"/>.
	/// </summary>
	public class vlJL10CalcParamsCollection : slDataObjectCollection
	{
		/// <summary>
		/// Created lazily by DefaultView and reused, so every caller binds to the same view.
		/// </summary>
		private slBindingCollectionView<vlJL10CalcParamsDataObject> _View;
		/// <summary>
		/// Public constructor for <see cref="vlJL10CalcParamsCollection"/>.
		/// </summary>
		public vlJL10CalcParamsCollection()
				: base(typeof(vlJL10CalcParamsDataObject))
		{
		}
		/// <summary>
		/// Strongly typed access to the containing data object context.
		/// </summary>
		public virtual vlJL10CalcParamsDataContext DataContext
		{
			// Throws InvalidCastException if the collection sits in a context of any other type.
			get { return (vlJL10CalcParamsDataContext)base.DataObjectContext; }
		}
		/// <summary>
		/// The name of the database table this DataObject represents.
		/// </summary>
		public override string TableName
		{
			// Must match the stored table name that the columns in FillMetaData belong to.
			get { return "vlJL10CalcParams"; }
		}
		/// <summary>
		/// Returns the default view for this collection - this property is strongly typed.
		/// </summary>
		[slTypedCollection(typeof(vlJL10CalcParamsDataObject))]
		public slBindingCollectionView<vlJL10CalcParamsDataObject> DefaultView
		{
			get
			{
				// The view is built on first access only.
				if (_View == null)
					_View = new slBindingCollectionView<vlJL10CalcParamsDataObject>(this);
				return _View;
			}
		}
		/// <summary>
		/// Strongly typed index accessor for this collection.
		/// </summary>
		public virtual vlJL10CalcParamsDataObject this[int index]
		{
			// The cast assumes every item is a vlJL10CalcParamsDataObject, the type given to the
			// base constructor.
			get { return (vlJL10CalcParamsDataObject)base[index]; }
		}
		/// <summary>
		/// Adds a new <see cref="vlJL10CalcParamsDataObject"/>
		/// </summary>
		/// <param name="value">The data object being added to the collection.</param>
		/// <remarks>
		/// The value parameter must not be null.
		/// </remarks>
		public int Add(vlJL10CalcParamsDataObject value)
		{
			return AddItem(value);
		}
		/// <summary>
		/// Adds a new <see cref="vlJL10CalcParamsDataObject"/> to the collection and returns that new object.
		/// </summary>
		public vlJL10CalcParamsDataObject New()
		{
			return (vlJL10CalcParamsDataObject)NewItem();
		}
		/// <summary>
		/// Called when the collection needs to build its metadata. Override this method to update metadata, or supply a <see cref="DataObjectMetaDataEventHandler"/>.
		/// </summary>
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("PaymDateTo", "plPaymDateTo");
			MetaData.FieldMappings.Add("UserID", "plUserID");
			MetaData.FieldMappings.Add("Companies", "plCompanies");
			MetaData.FieldMappings.Add("PaymDateFrom", "plPaymDateFrom");
			MetaData.FieldMappings.Add("DelExported", "plDelExported");
			MetaData.FieldMappings.Add("DelIDs", "plDelIDs");
			MetaData.FieldMappings.Add("EmplIDs", "plEmplIDs");
			MetaData.FieldMappings.Add("Year", "plYear");
			MetaData.FieldMappings.Add("PeriID", "plPeriID");
			// The field Istempabsence is cased differently from its column plIsTempAbsence; both
			// strings must stay exactly as the object and the table spell them.
			MetaData.FieldMappings.Add("Istempabsence", "plIsTempAbsence");
			MetaData.FieldMappings.Add("IsTotal", "plIsTotal");
			MetaData.FieldMappings.Add("IsFinal", "plIsFinal");
		}
		/// <summary>
		/// Search the collection for the item matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The matched <see cref="vlJL10CalcParamsDataObject" />.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the <see cref="vlJL10CalcParamsDataObject" /> whose Name matches name
		/// 			<see cref="vlJL10CalcParamsDataObject" /> myReference = collection.Find(delegate(<see cref="vlJL10CalcParamsDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public vlJL10CalcParamsDataObject Find(Predicate<vlJL10CalcParamsDataObject> match)
		{
			// A caller should check the result before use in case nothing matches.
			return base.Find(match);
		}
		/// <summary>
		/// Search the collection for items matching the supplied criteria.
		/// </summary>
		/// <param name="match">The match predicate.</param>
		/// <returns>The <see cref="vlJL10CalcParamsDataObject" /> items, if any, that match the search predicate.</returns>
		/// <example>
		/// 		<code>
		/// 			// get the collection of <see cref="vlJL10CalcParamsDataObject" />s whose Name matches name
		/// 			IList&lt;<see cref="vlJL10CalcParamsDataObject" />&gt; myReferences = collection.FindAll(delegate(<see cref="vlJL10CalcParamsDataObject" /> match) { return match.Name == name; });
		/// 		</code>
		/// 	</example>
		public List<vlJL10CalcParamsDataObject> FindAll(Predicate<vlJL10CalcParamsDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
