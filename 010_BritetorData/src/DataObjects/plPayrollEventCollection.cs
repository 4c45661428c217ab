/*
 * Typed collection for plPayrollEvent rows. FillMetaData maps seven properties to pl-prefixed
 * columns, adds a Details lookup relation that points at plPayrollEventDet through the plPaevID
 * column, and sets a Signature flag. Items, the context and search results are cast from the base
 * to this table's types, and DefaultView is built on first read and then shared.
 */
#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plPayrollEventCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plPayrollEventDataObject> _View;
		public plPayrollEventCollection() : 
				base(typeof(plPayrollEventDataObject))
		{
		}
		
		public virtual plPayrollEventDataContext DataContext
		{
			get
			{
				// A context of another type throws InvalidCastException; null is passed through.
				return ((plPayrollEventDataContext)(base.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plPayrollEvent";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plPayrollEventDataObject))]
		public slBindingCollectionView<plPayrollEventDataObject> DefaultView
		{
			get
			{
				// The view is created on first read, and every later read returns that same
				// instance.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plPayrollEventDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plPayrollEventDataObject this[System.Int32 index]
		{
			get
			{
				return ((plPayrollEventDataObject)(base[index]));
			}
		}
		
		public int Add(plPayrollEventDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plPayrollEventDataObject New()
		{
			return ((plPayrollEventDataObject)(this.NewItem()));
		}
		
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("EndOfEmploymentRes", "plEndOfEmploymentRes");
			MetaData.FieldMappings.Add("IsEmplHotel", "plIsEmplHotel");
			// Details names plPayrollEventDetCollection by its assembly-qualified name. The
			// plPaevID column used here matches the PaevID column that plPayrollEventDetCollection
			// maps in its own FillMetaData.
			MetaData.LookupRelations.Add(new LookupRelation("Details", "plPayrollEventDet", "plID", "plPaevID", typeof(plPayrollEventDetCollection).AssemblyQualifiedName));
			// Signature lists the two properties Code and Description, separated by a semicolon,
			// in the same form plPayrollConditionCollection uses.
			MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plPayrollEventDataObject Find(System.Predicate<plPayrollEventDataObject> match)
		{
			// A null result from the base for no match comes back as null.
			return ((plPayrollEventDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plPayrollEventDataObject> FindAll(System.Predicate<plPayrollEventDataObject> match)
		{
			// The cast works only on an actual List of plPayrollEventDataObject; null passes
			// through.
			return ((System.Collections.Generic.List<plPayrollEventDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
