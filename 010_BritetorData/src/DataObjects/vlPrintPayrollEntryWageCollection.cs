/*
 * Typed collection of wage rows for the table vlPrintPayrollEntryWage, linked to a print payroll
 * entry by PEDIID and reached from vlPrintPayrollEntryCollection through the relation named Wage.
 * The constructor fixes the item type, FillMetaData maps six fields, and the typed members wrap
 * the base collection's untyped calls with casts to vlPrintPayrollEntryWageDataObject.
 */
namespace Britetor.Data.DataObjects
{
	public class vlPrintPayrollEntryWageCollection : DalreTix.Base.DataObjects.slDataObjectCollection
	{
		private DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryWageDataObject> _View;
		public vlPrintPayrollEntryWageCollection() : 
				base(typeof(vlPrintPayrollEntryWageDataObject))
		{
		}
		public override string TableName
		{
			get
			{
				return "vlPrintPayrollEntryWage";
			}
		}

		/// <summary>
		/// Created once on the first read and returned from _View from then on, so callers share
		/// one view.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlPrintPayrollEntryWageDataObject))]
		public DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryWageDataObject> DefaultView
		{
			get
			{
				if ((this._View == null))
				{
					this._View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryWageDataObject>(this);
				}
				return this._View;
			}
		}
		public virtual vlPrintPayrollEntryWageDataObject this[int index]
		{
			get
			{
				// The cast relies on every stored item being a vlPrintPayrollEntryWageDataObject;
				// an item of any other type throws InvalidCastException.
				return ((vlPrintPayrollEntryWageDataObject)(base[index]));
			}
		}

		public int Add(vlPrintPayrollEntryWageDataObject value)
		{
			return this.AddItem(value);
		}

		public vlPrintPayrollEntryWageDataObject New()
		{
			return ((vlPrintPayrollEntryWageDataObject)(this.NewItem()));
		}

		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			// PEDIID matches the fourth argument of the Wage relation in
			// vlPrintPayrollEntryCollection. WAGEVALUEB and WAGEVALUEE follow the same B and E
			// pattern as the charge and total collections.
			MetaData.FieldMappings.Add("ID", "ID");
			MetaData.FieldMappings.Add("PEDIID", "PEDIID");
			MetaData.FieldMappings.Add("WAGEDESCRIPTION", "WAGEDESCRIPTION");
			MetaData.FieldMappings.Add("WAGEVALUEB", "WAGEVALUEB");
			MetaData.FieldMappings.Add("WAGEVALUEE", "WAGEVALUEE");
			MetaData.FieldMappings.Add("COLUMNNUMBER", "COLUMNNUMBER");
		}
		
		/// <summary>
		/// Searches for the first object that matches the <see cref="T:System.Predicate"/>. Returns a strongly typed object.
		/// </summary>
        public vlPrintPayrollEntryWageDataObject Find(System.Predicate<vlPrintPayrollEntryWageDataObject> match)
		{
			return this.Find<vlPrintPayrollEntryWageDataObject>(match);
		}
		
		/// <summary>
		/// Search for any objects matching the <see cref="T:System.Predicate"/>. Returns as a strongly typed list.
		/// </summary>
        public System.Collections.Generic.List<vlPrintPayrollEntryWageDataObject> FindAll(System.Predicate<vlPrintPayrollEntryWageDataObject> match)
		{
			return this.FindAll<vlPrintPayrollEntryWageDataObject>(match);
		}
	}
}
