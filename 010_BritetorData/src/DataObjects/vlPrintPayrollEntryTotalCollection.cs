/*
 * Typed collection of total rows for the table vlPrintPayrollEntryTotal, each tied to a print
 * payroll entry through PEDIID and reached from vlPrintPayrollEntryCollection by the relation
 * named Total. The constructor fixes the item type, FillMetaData declares six mapped fields, and
 * the typed indexer, Add, New, Find and FindAll cast around the base collection's untyped calls.
 */
namespace Britetor.Data.DataObjects
{
	public class vlPrintPayrollEntryTotalCollection : DalreTix.Base.DataObjects.slDataObjectCollection
	{
		private DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryTotalDataObject> _View;
		public vlPrintPayrollEntryTotalCollection() : 
				base(typeof(vlPrintPayrollEntryTotalDataObject))
		{
		}
		public override string TableName
		{
			get
			{
				return "vlPrintPayrollEntryTotal";
			}
		}

		/// <summary>
		/// The first read creates the view and stores it in _View; later reads return that same
		/// object.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlPrintPayrollEntryTotalDataObject))]
		public DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryTotalDataObject> DefaultView
		{
			get
			{
				if ((this._View == null))
				{
					this._View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryTotalDataObject>(this);
				}
				return this._View;
			}
		}
		public virtual vlPrintPayrollEntryTotalDataObject this[int index]
		{
			get
			{
				// The cast works while every stored item is a vlPrintPayrollEntryTotalDataObject;
				// a stored item of another type throws InvalidCastException.
				return ((vlPrintPayrollEntryTotalDataObject)(base[index]));
			}
		}

		public int Add(vlPrintPayrollEntryTotalDataObject value)
		{
			return this.AddItem(value);
		}

		public vlPrintPayrollEntryTotalDataObject New()
		{
			return ((vlPrintPayrollEntryTotalDataObject)(this.NewItem()));
		}

		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			// The same six-field shape as the wage and charge collections, with TOTAL prefixes:
			// ID, PEDIID, description, values ending in B and E, and COLUMNNUMBER.
			MetaData.FieldMappings.Add("ID", "ID");
			MetaData.FieldMappings.Add("PEDIID", "PEDIID");
			MetaData.FieldMappings.Add("TOTALDESCRIPTION", "TOTALDESCRIPTION");
			MetaData.FieldMappings.Add("TOTALVALUEB", "TOTALVALUEB");
			MetaData.FieldMappings.Add("TOTALVALUEE", "TOTALVALUEE");
			MetaData.FieldMappings.Add("COLUMNNUMBER", "COLUMNNUMBER");
		}
		
		/// <summary>
		/// Searches for the first object that matches the <see cref="T:System.Predicate"/>. Returns a strongly typed object.
		/// </summary>
        public vlPrintPayrollEntryTotalDataObject Find(System.Predicate<vlPrintPayrollEntryTotalDataObject> match)
		{
			return this.Find<vlPrintPayrollEntryTotalDataObject>(match);
		}
		
		/// <summary>
		/// Search for any objects matching the <see cref="T:System.Predicate"/>. Returns as a strongly typed list.
		/// </summary>
        public System.Collections.Generic.List<vlPrintPayrollEntryTotalDataObject> FindAll(System.Predicate<vlPrintPayrollEntryTotalDataObject> match)
		{
			return this.FindAll<vlPrintPayrollEntryTotalDataObject>(match);
		}
	}
}
