using System;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
	/// Represents a plHeaderJL10 SL DataObject collection.
	/// <para>
	/// <inheritdoc/>
	/// </para>
	/// </summary>
    public class plHeaderJL10Collection : slDataObjectCollection
    {
		/// <summary>
		/// Creates an empty collection of plHeaderJL10DataObject items.
		/// </summary>
		public plHeaderJL10Collection() : base(typeof(plHeaderJL10DataObject))
		{
		}

		/// <summary>
		/// The DataContext.
		/// </summary>
		public virtual Britetor.Data.Structure.plHeaderJL10DataContext DataContext
		{
			get
			{
				// The cast throws if the attached context is of another type.
				return (Britetor.Data.Structure.plHeaderJL10DataContext)DataObjectContext;
			}
		}

		/// <summary>
		/// The name of the underlying table.
		/// </summary>
		public override string TableName { get { return "plHeaderJL10"; } }

	    /// <summary>
	    /// Gets (or creates if it doesn't exist) a <see cref="slBindingCollectionView&lt;plHeaderJL10DataObject&gt;"/> object, which wraps this collection.
	    /// </summary>
	    [slTypedCollection(typeof(plHeaderJL10DataObject))]
		public slBindingCollectionView<plHeaderJL10DataObject> DefaultView
        {
            get
            {
                // Created lazily and reused on later reads.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plHeaderJL10DataObject>(this);
                }
                return _View;
            }
        }
        private slBindingCollectionView<plHeaderJL10DataObject> _View;

         /// <summary>
        /// Gets a plHeaderJL10DataObject based on its position in this collection.
        /// </summary>
        /// <param name="index">The index (int).</param>
        /// <returns>A plHeaderJL10DataObject.</returns>
        public virtual new plHeaderJL10DataObject this[int index] { get { return (plHeaderJL10DataObject)base[index]; } }

		/// <summary>
		/// Adds a plHeaderJL10DataObject to the collection.
		/// </summary>
		/// <param name="value">The plHeaderJL10DataObject to add.</param>
		/// <returns>The index of the object that was added.</returns>
		public int Add(plHeaderJL10DataObject value)
		{
			return base.AddItem(value);
		}

		/// <summary>
		/// Creates a new plHeaderJL10DataObject.
		/// </summary>
		/// <returns>A new plHeaderJL10DataObject.</returns>
		public new plHeaderJL10DataObject New()
		{
			return (plHeaderJL10DataObject)NewItem();
		}

        /// <summary>
        /// Implementation of a data object's MetaData.
        /// </summary>
        /// <param name="MetaData">A data object's MetaData.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Maps header properties to plHeaderJL10 columns; property names must match the data
            // object's members.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CompanyTitle", "plCompanyTitle");
            MetaData.FieldMappings.Add("CompanyName", "plCompanyName");
            MetaData.FieldMappings.Add("TIN", "plTIN");
            MetaData.FieldMappings.Add("Address", "plAddress");
            MetaData.FieldMappings.Add("AddressNum", "plAddressNum");
            MetaData.FieldMappings.Add("PostalCode", "plPostalCode");
            MetaData.FieldMappings.Add("Year", "plYear");
            // Every amount in this header takes its decimals from the currency named by the row's
            // Currid via gxCurrency.ValueDecs.
            MetaData.DecimalMappings.Add("TotalWages", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalWages", "plTotalWages");
            MetaData.DecimalMappings.Add("TotalCharges", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalCharges", "plTotalCharges");
            MetaData.FieldMappings.Add("Activity", "plActivity");
            MetaData.FieldMappings.Add("ActivityCode", "plActivityCode");
            MetaData.FieldMappings.Add("RegnID", "plRegnID");
            MetaData.FieldMappings.Add("Region", "plRegion");
            MetaData.DecimalMappings.Add("CleanWages", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("CleanWages", "plCleanWages");
            MetaData.DecimalMappings.Add("Tax", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Tax", "plTax");
            MetaData.DecimalMappings.Add("TaxTaken", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TaxTaken", "plTaxTaken");
            // Property names such as EEE, Xartosimo and Oga are used as they stand; the column
            // names copy them with the "pl" prefix.
            MetaData.DecimalMappings.Add("EEE", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EEE", "plEEE");
            MetaData.DecimalMappings.Add("Xartosimo", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Xartosimo", "plXartosimo");
            MetaData.DecimalMappings.Add("Oga", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Oga", "plOga");
            // The currency is held in plCurrid, mapped to the Currid name the precision settings refer to.
            MetaData.FieldMappings.Add("Currid", "plCurrid");
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
            // The four flags IsTotal, IsTempAbsence, IsTemporary and IsFinal are independent
            // boolean columns; nothing here keeps them mutually exclusive.
            MetaData.FieldMappings.Add("IsTotal", "plIsTotal");
            MetaData.FieldMappings.Add("IsTempAbsence", "plIsTempAbsence");
            MetaData.FieldMappings.Add("IsTemporary", "plIsTemporary");
            MetaData.FieldMappings.Add("IsFinal", "plIsFinal");

			// Employee rows in plEmplDataJL10 join to this header by plEDID = plID.
			MetaData.LookupRelations.Add(new LookupRelation("EmplData", "plEmplDataJL10", "plID", "plEDID", typeof(plEmplDataJL10Collection).AssemblyQualifiedName));
        }
        
        
        /// <summary>
        /// Search for an element that matches the conditions defined by the specified predicate, and returns the first element that matches. Returns null if no element matched.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderJL10DataObject&gt;</param>
        /// <returns>A plHeaderJL10DataObject</returns>
        public new plHeaderJL10DataObject Find(System.Predicate<plHeaderJL10DataObject> match)
        {
            // Returns null if nothing matches.
            return base.Find(match);
        }

        /// <summary>
        /// Retrieves all elements that match the conditions defined by the specified predicate. Returns an empty list if no match is found.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderJL10DataObject&gt;</param>
        /// <returns>A list of plHeaderJL10DataObject</returns>
        public new List<plHeaderJL10DataObject> FindAll(System.Predicate<plHeaderJL10DataObject> match)
        {
            // Returns an empty list if nothing matches.
            return base.FindAll(match);
        }
    }
}
