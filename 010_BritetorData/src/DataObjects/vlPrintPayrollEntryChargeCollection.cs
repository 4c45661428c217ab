/*
 * Typed collection of charge rows for the table vlPrintPayrollEntryCharge, each row carrying a
 * PEDIID field that links it back to a print payroll entry. It wraps the untyped base collection:
 * the constructor fixes the item type, FillMetaData declares the field mappings, and the indexer,
 * Add, New, Find and FindAll cast to or from vlPrintPayrollEntryChargeDataObject.
 * vlPrintPayrollEntryCollection reaches this type through its relation named Charge.
 */
namespace Britetor.Data.DataObjects
{
	public class vlPrintPayrollEntryChargeCollection : DalreTix.Base.DataObjects.slDataObjectCollection
	{
		private DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryChargeDataObject> _View;
		public vlPrintPayrollEntryChargeCollection() : 
				base(typeof(vlPrintPayrollEntryChargeDataObject))
		{
		}
		public override string TableName
		{
			get
			{
				return "vlPrintPayrollEntryCharge";
			}
		}

		/// <summary>
		/// Built on the first read and kept in _View, so every later read returns that same view
		/// object over this collection.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlPrintPayrollEntryChargeDataObject))]
		public DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryChargeDataObject> DefaultView
		{
			get
			{
				if ((this._View == null))
				{
					this._View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryChargeDataObject>(this);
				}
				return this._View;
			}
		}
		public virtual vlPrintPayrollEntryChargeDataObject this[int index]
		{
			get
			{
				// The cast holds while every stored item is a vlPrintPayrollEntryChargeDataObject,
				// the type given to the base constructor; any other item makes it throw
				// InvalidCastException.
				return ((vlPrintPayrollEntryChargeDataObject)(base[index]));
			}
		}

		public int Add(vlPrintPayrollEntryChargeDataObject value)
		{
			return this.AddItem(value);
		}

		public vlPrintPayrollEntryChargeDataObject New()
		{
			return ((vlPrintPayrollEntryChargeDataObject)(this.NewItem()));
		}

		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			// Both names in each pair are the same text. PEDIID is the field that the parent
			// collection's Charge relation names as its fourth argument, and ID is this row's own
			// key.
			MetaData.FieldMappings.Add("ID", "ID");
			MetaData.FieldMappings.Add("PEDIID", "PEDIID");
			MetaData.FieldMappings.Add("CHARGEDESCRIPTION", "CHARGEDESCRIPTION");
			MetaData.FieldMappings.Add("CHARGEVALUEB", "CHARGEVALUEB");
			MetaData.FieldMappings.Add("CHARGEVALUEE", "CHARGEVALUEE");
			MetaData.FieldMappings.Add("COLUMNNUMBER", "COLUMNNUMBER");
		}
		
		/// <summary>
		/// Searches for the first object that matches the <see cref="T:System.Predicate"/>. Returns a strongly typed object.
		/// </summary>
        public vlPrintPayrollEntryChargeDataObject Find(System.Predicate<vlPrintPayrollEntryChargeDataObject> match)
		{
			return this.Find<vlPrintPayrollEntryChargeDataObject>(match);
		}
		
		/// <summary>
		/// Search for any objects matching the <see cref="T:System.Predicate"/>. Returns as a strongly typed list.
		/// </summary>
        public System.Collections.Generic.List<vlPrintPayrollEntryChargeDataObject> FindAll(System.Predicate<vlPrintPayrollEntryChargeDataObject> match)
		{
			return this.FindAll<vlPrintPayrollEntryChargeDataObject>(match);
		}
	}
}
