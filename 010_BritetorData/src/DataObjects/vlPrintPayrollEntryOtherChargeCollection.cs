/*
 * Typed collection of other-charge rows for the table vlPrintPayrollEntryOtherCharge, each row
 * pointing back to a print payroll entry through PEDIID. The constructor fixes the item type,
 * FillMetaData supplies the mappings, and the typed indexer, Add, New, Find and FindAll cast
 * around the base collection's untyped calls. vlPrintPayrollEntryCollection reaches it through the
 * relation named OtherCharge.
 */
namespace Britetor.Data.DataObjects
{
	public class vlPrintPayrollEntryOtherChargeCollection : DalreTix.Base.DataObjects.slDataObjectCollection
	{
		private DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryOtherChargeDataObject> _View;
		public vlPrintPayrollEntryOtherChargeCollection() : 
				base(typeof(vlPrintPayrollEntryOtherChargeDataObject))
		{
		}
		public override string TableName
		{
			get
			{
				return "vlPrintPayrollEntryOtherCharge";
			}
		}

		/// <summary>
		/// The view is created on the first read and cached in _View, so every caller after that
		/// shares one view object.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlPrintPayrollEntryOtherChargeDataObject))]
		public DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryOtherChargeDataObject> DefaultView
		{
			get
			{
				if ((this._View == null))
				{
					this._View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryOtherChargeDataObject>(this);
				}
				return this._View;
			}
		}
		public virtual vlPrintPayrollEntryOtherChargeDataObject this[int index]
		{
			get
			{
				// The cast succeeds only while every stored item is a
				// vlPrintPayrollEntryOtherChargeDataObject; any other item throws
				// InvalidCastException.
				return ((vlPrintPayrollEntryOtherChargeDataObject)(base[index]));
			}
		}

		public int Add(vlPrintPayrollEntryOtherChargeDataObject value)
		{
			return this.AddItem(value);
		}

		public vlPrintPayrollEntryOtherChargeDataObject New()
		{
			return ((vlPrintPayrollEntryOtherChargeDataObject)(this.NewItem()));
		}

		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			// The field layout matches the charge collection: ID, PEDIID, a description, two
			// values ending in B and E, and COLUMNNUMBER. Here each field name carries an
			// OTHERCHARGE prefix.
			MetaData.FieldMappings.Add("ID", "ID");
			MetaData.FieldMappings.Add("PEDIID", "PEDIID");
			MetaData.FieldMappings.Add("OTHERCHARGEDESCRIPTION", "OTHERCHARGEDESCRIPTION");
			MetaData.FieldMappings.Add("OTHERCHARGEVALUEB", "OTHERCHARGEVALUEB");
			MetaData.FieldMappings.Add("OTHERCHARGEVALUEE", "OTHERCHARGEVALUEE");
			MetaData.FieldMappings.Add("COLUMNNUMBER", "COLUMNNUMBER");
		}
		
		/// <summary>
		/// Searches for the first object that matches the <see cref="T:System.Predicate"/>. Returns a strongly typed object.
		/// </summary>
        public vlPrintPayrollEntryOtherChargeDataObject Find(System.Predicate<vlPrintPayrollEntryOtherChargeDataObject> match)
		{
			return this.Find<vlPrintPayrollEntryOtherChargeDataObject>(match);
		}
		
		/// <summary>
		/// Search for any objects matching the <see cref="T:System.Predicate"/>. Returns as a strongly typed list.
		/// </summary>
        public System.Collections.Generic.List<vlPrintPayrollEntryOtherChargeDataObject> FindAll(System.Predicate<vlPrintPayrollEntryOtherChargeDataObject> match)
		{
			return this.FindAll<vlPrintPayrollEntryOtherChargeDataObject>(match);
		}
	}
}
