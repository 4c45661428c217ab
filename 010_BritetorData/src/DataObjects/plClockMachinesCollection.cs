/*
 * Typed collection of plClockMachinesDataObject rows for table plClockMachines. Besides code,
 * description and RevNum, FillMetaData maps the MachineIP, Port, UserName and Password columns.
 * The typed indexer, Add, New, Find and FindAll cast to and from the untyped base, and DefaultView
 * is a shared view built on first use.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plClockMachinesCollection : slDataObjectCollection
	{
		public plClockMachinesCollection() : base(typeof(plClockMachinesDataObject))
		{}

		public virtual Britetor.Data.Structure.plClockMachinesDataContext DataContext
		{
			// A direct cast, so a null context yields null and a context of another type throws
			// InvalidCastException.
			get { return (Britetor.Data.Structure.plClockMachinesDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plClockMachines"; }
		}

		slBindingCollectionView<plClockMachinesDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plClockMachinesDataObject))]
		public slBindingCollectionView<plClockMachinesDataObject> DefaultView
		{
			get
			{
				if (_View == null) _View = new slBindingCollectionView<plClockMachinesDataObject>(this);
				return _View;
			}
		}

		public virtual plClockMachinesDataObject this[int index]
		{
			// Throws InvalidCastException if the base item at this index is of another type.
			get { return (plClockMachinesDataObject)(base[index]);	}
		}

		public int Add(plClockMachinesDataObject value) { return AddItem(value);	}
		public plClockMachinesDataObject New() { return (plClockMachinesDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			// MachineIP, Port, UserName and Password are mapped like any other column, and this
			// class holds no values of its own for them.
			MetaData.FieldMappings.Add("MachineIP", "plMachineIP");
			MetaData.FieldMappings.Add("Port", "plPort");
			MetaData.FieldMappings.Add("UserName", "plUserName");
			MetaData.FieldMappings.Add("Password", "plPassword");

			#endregion
		}


        #region  Find & Search
        public plClockMachinesDataObject Find(Predicate<plClockMachinesDataObject> match)
        {
            return base.Find<plClockMachinesDataObject>(match);
        }

    public List<plClockMachinesDataObject> FindAll(Predicate<plClockMachinesDataObject> match)
        {
            return base.FindAll<plClockMachinesDataObject>(match);
        }

        #endregion	
	}
}
