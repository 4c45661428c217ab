/*
 * Typed collection of plCompProgrammesDataObject rows for table plCompProgrammes. Its ten mapped
 * columns cover code, description, start and end dates, a decision, comments, BeneficiariesNo,
 * EmprID and RevNum. The typed members cast to and from the untyped base, and FillMetaData
 * declares only field mappings.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plCompProgrammesCollection : slDataObjectCollection
	{
		public plCompProgrammesCollection() : base(typeof(plCompProgrammesDataObject))
		{}

		public virtual Britetor.Data.Structure.plCompProgrammesDataContext DataContext
		{
			// A direct cast, so a null context yields null and a context of another type throws
			// InvalidCastException.
			get { return (Britetor.Data.Structure.plCompProgrammesDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plCompProgrammes"; }
		}

		slBindingCollectionView<plCompProgrammesDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCompProgrammesDataObject))]
		public slBindingCollectionView<plCompProgrammesDataObject> DefaultView
		{
			get
			{
				// The view is built on the first get, and later gets return the same instance.
				if (_View == null) _View = new slBindingCollectionView<plCompProgrammesDataObject>(this);
				return _View;
			}
		}

		public virtual plCompProgrammesDataObject this[int index]
		{
			get { return (plCompProgrammesDataObject)(base[index]);	}
		}

		public int Add(plCompProgrammesDataObject value) { return AddItem(value);	}
		public plCompProgrammesDataObject New() { return (plCompProgrammesDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			// StartDate and EndDate map one to one, and this class applies no rule to the range.
			MetaData.FieldMappings.Add("StartDate", "plStartDate");
			MetaData.FieldMappings.Add("EndDate", "plEndDate");
			MetaData.FieldMappings.Add("Decision", "plDecision");
			MetaData.FieldMappings.Add("Comments", "plComments");
			// BeneficiariesNo is mapped like the other columns, and this class sets no type or
			// range for it.
			MetaData.FieldMappings.Add("BeneficiariesNo", "plBeneficiariesNo");
			MetaData.FieldMappings.Add("EmprID", "plEmprID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");

			#endregion
		}


        #region  Find & Search
        /// <summary>
        /// Delegates to the generic base Find with this item type.
        /// </summary>
        public plCompProgrammesDataObject Find(Predicate<plCompProgrammesDataObject> match)
        {
            return base.Find<plCompProgrammesDataObject>(match);
        }

    public List<plCompProgrammesDataObject> FindAll(Predicate<plCompProgrammesDataObject> match)
        {
            return base.FindAll<plCompProgrammesDataObject>(match);
        }

        #endregion	
	}
}
