/*
 * Typed collection of time rows for the table vlPrintPayrollEntryTime, linked to a print payroll
 * entry by PEDIID and reached from vlPrintPayrollEntryCollection through the relation named Time.
 * The constructor fixes the item type, FillMetaData lists the fields, and the typed members cast
 * around the base collection's untyped calls.
 */
namespace Britetor.Data.DataObjects
{
	public class vlPrintPayrollEntryTimeCollection : DalreTix.Base.DataObjects.slDataObjectCollection
	{
		private DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryTimeDataObject> _View;
		public vlPrintPayrollEntryTimeCollection() : 
				base(typeof(vlPrintPayrollEntryTimeDataObject))
		{
		}
		public override string TableName
		{
			get
			{
				return "vlPrintPayrollEntryTime";
			}
		}

		/// <summary>
		/// Lazily built on the first read and then reused from _View for every later read.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlPrintPayrollEntryTimeDataObject))]
		public DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryTimeDataObject> DefaultView
		{
			get
			{
				if ((this._View == null))
				{
					this._View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryTimeDataObject>(this);
				}
				return this._View;
			}
		}
		public virtual vlPrintPayrollEntryTimeDataObject this[int index]
		{
			get
			{
				// Casting assumes every stored item is a vlPrintPayrollEntryTimeDataObject, as set
				// in the constructor; any other item throws InvalidCastException.
				return ((vlPrintPayrollEntryTimeDataObject)(base[index]));
			}
		}

		public int Add(vlPrintPayrollEntryTimeDataObject value)
		{
			return this.AddItem(value);
		}

		public vlPrintPayrollEntryTimeDataObject New()
		{
			return ((vlPrintPayrollEntryTimeDataObject)(this.NewItem()));
		}

		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			// Unlike the wage, charge, other charge and total collections, this one maps a single
			// value field, TIMEELEMENTVALUEB, with no field ending in E, so rows have five fields
			// instead of six.
			MetaData.FieldMappings.Add("ID", "ID");
			MetaData.FieldMappings.Add("PEDIID", "PEDIID");
			MetaData.FieldMappings.Add("TIMEELEMENTDESCRIPTION", "TIMEELEMENTDESCRIPTION");
			MetaData.FieldMappings.Add("TIMEELEMENTVALUEB", "TIMEELEMENTVALUEB");
			MetaData.FieldMappings.Add("COLUMNNUMBER", "COLUMNNUMBER");
		}
		
		/// <summary>
		/// Searches for the first object that matches the <see cref="T:System.Predicate"/>. Returns a strongly typed object.
		/// </summary>
        public vlPrintPayrollEntryTimeDataObject Find(System.Predicate<vlPrintPayrollEntryTimeDataObject> match)
		{
			return this.Find<vlPrintPayrollEntryTimeDataObject>(match);
		}
		
		/// <summary>
		/// Search for any objects matching the <see cref="T:System.Predicate"/>. Returns as a strongly typed list.
		/// </summary>
        public System.Collections.Generic.List<vlPrintPayrollEntryTimeDataObject> FindAll(System.Predicate<vlPrintPayrollEntryTimeDataObject> match)
		{
			return this.FindAll<vlPrintPayrollEntryTimeDataObject>(match);
		}
	}
}
