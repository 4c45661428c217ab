/*
 * Holds plEmplDataJL10DataObject rows for the plEmplDataJL10 table and has no typed DataContext
 * property. FillMetaData maps each property to its pl-prefixed column and gives eight amount
 * fields a decimal descriptor. The indexer, New, Find and FindAll cast or forward base results to
 * the item type, and DefaultView builds one binding view and reuses it.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEmplDataJL10Collection : slDataObjectCollection
	{
		private slBindingCollectionView<plEmplDataJL10DataObject> _View;
		
		public plEmplDataJL10Collection() : 		base(typeof(plEmplDataJL10DataObject))
		{
		}
		
		public override string TableName
		{
			get
			{
				return "plEmplDataJL10";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEmplDataJL10DataObject))]
		public slBindingCollectionView<plEmplDataJL10DataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEmplDataJL10DataObject>(this);
				}
				return _View;
			}
		}
		
		/// <summary>
		/// Hides the base indexer with new, so a caller that holds this collection through an
		/// slDataObjectCollection reference gets the untyped base getter. The cast throws
		/// InvalidCastException if a stored item is not a plEmplDataJL10DataObject.
		/// </summary>
		public virtual new plEmplDataJL10DataObject this[int index]
		{
			get
			{
				return ((plEmplDataJL10DataObject)(base[index]));
			}
		}
		
		public int Add(plEmplDataJL10DataObject value)
		{
			return AddItem(value);
		}
		
		public plEmplDataJL10DataObject New()
		{
			return ((plEmplDataJL10DataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			// Each entry pairs a property name with its column, and in this file the column is
			// always that name with pl in front of it.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("EDID", "plEDID");
			MetaData.FieldMappings.Add("PeriodYear", "plPeriodYear");
			MetaData.FieldMappings.Add("WakiID", "plWakiID");
			MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
			// Every money field from TotalWages through OGA gets the same descriptor string just
			// before its column mapping, keyed by the same name. Changing the rule for all eight
			// means editing eight identical strings.
			MetaData.DecimalMappings.Add("TotalWages", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("TotalWages", "plTotalWages");
			MetaData.DecimalMappings.Add("CleanWages", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("CleanWages", "plCleanWages");
			MetaData.DecimalMappings.Add("TotalCharges", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("TotalCharges", "plTotalCharges");
			MetaData.DecimalMappings.Add("Tax", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("Tax", "plTax");
			MetaData.DecimalMappings.Add("TaxTaken", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("TaxTaken", "plTaxTaken");
			MetaData.DecimalMappings.Add("EEE", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("EEE", "plEEE");
			MetaData.DecimalMappings.Add("Xartosimo", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("Xartosimo", "plXartosimo");
			MetaData.DecimalMappings.Add("OGA", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("OGA", "plOGA");
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
			MetaData.FieldMappings.Add("AMKA", "plAMKA");
			MetaData.FieldMappings.Add("Surname", "plSurname");
			MetaData.FieldMappings.Add("Name", "plName");
			MetaData.FieldMappings.Add("OtherName", "plOtherName");
			MetaData.FieldMappings.Add("Chirdren", "plChirdren");
			MetaData.FieldMappings.Add("LawProv", "plLawProv");
			MetaData.FieldMappings.Add("PersID", "plPersID");
		}
		
		public new plEmplDataJL10DataObject Find(Predicate<plEmplDataJL10DataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEmplDataJL10DataObject> FindAll(Predicate<plEmplDataJL10DataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
