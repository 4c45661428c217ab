/*
 * Exposes the rows of plEmplShiftTeLine as typed plEmplShiftTeLineDataObject items and declares
 * how each property maps to its column. Unlike most of the collections here, it has no typed
 * DataContext property. Its EsteID column is the key that plEmplShiftTemplCollection uses to
 * gather lines under a template. Its own relation reaches out to plAbsenceAnalysis.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plEmplShiftTeLineCollection : slDataObjectCollection
	{
		/// <summary>
		/// Stays null until DefaultView first creates it; after that every read returns this same
		/// instance.
		/// </summary>
		slBindingCollectionView<plEmplShiftTeLineDataObject> _View = null;

		public plEmplShiftTeLineCollection() : base(typeof(plEmplShiftTeLineDataObject))
		{
		}

		public override String  TableName
		{
			get
			{
				return "plEmplShiftTeLine";
			}
		}

		[slTypedCollection(typeof(plEmplShiftTeLineDataObject))]
		public slBindingCollectionView<plEmplShiftTeLineDataObject> DefaultView
		{
			get
			{
				if (_View == null)
				{
					_View = new slBindingCollectionView<plEmplShiftTeLineDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plEmplShiftTeLineDataObject this[int index]
        {
            // The cast throws InvalidCastException if the base collection holds an item of another
            // type.
            get { return (plEmplShiftTeLineDataObject)base[index]; }
        }

		public int Add(plEmplShiftTeLineDataObject value)
		{
			return base.AddItem(value);
		}

        public plEmplShiftTeLineDataObject New()
		{
		    return (plEmplShiftTeLineDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            // plEsteID is the foreign column named by the EmplTemplateLines relation in
            // plEmplShiftTemplCollection. Renaming it here means changing that relation as well.
            MetaData.FieldMappings.Add("EsteID", "plEsteID");
            MetaData.FieldMappings.Add("LineDate", "plLineDate");
            // PasdID, PrevPasdID and ChPasdID are three separate properties, each mapped to its
            // own column.
            MetaData.FieldMappings.Add("PasdID", "plPasdID");
            MetaData.FieldMappings.Add("Insured", "plInsured");
            MetaData.FieldMappings.Add("KnownFrom", "plKnownFrom");
            MetaData.FieldMappings.Add("KnownTo", "plKnownTo");
            MetaData.FieldMappings.Add("IsFinalized", "plIsFinalized");
            MetaData.FieldMappings.Add("State", "plState");
            MetaData.FieldMappings.Add("PrevPasdID", "plPrevPasdID");
            MetaData.FieldMappings.Add("DateMod", "plDateMod");
            MetaData.FieldMappings.Add("AbseID", "plAbseID");
            MetaData.FieldMappings.Add("Kind", "plKind");
            MetaData.FieldMappings.Add("ChPasdID", "plChPasdID");
            // The foreign column here is plEstlID, not the plEsteID mapped above.
            // plAbsenceAnalysis rows are matched against this table's plID.
            MetaData.LookupRelations.Add(new LookupRelation("PlanAbsenceAnalysis", "plAbsenceAnalysis", "plID", "plEstlID", typeof(plAbsenceAnalysisCollection).AssemblyQualifiedName));
		}

		public plEmplShiftTeLineDataObject      Find(Predicate<plEmplShiftTeLineDataObject> match)
		{
			// Typed pass-through to the generic base search; FindAll below does the same for every
			// match.
			return base.Find<plEmplShiftTeLineDataObject>(match);
		}

		public List<plEmplShiftTeLineDataObject> FindAll(Predicate<plEmplShiftTeLineDataObject> match)
		{
			return base.FindAll<plEmplShiftTeLineDataObject>(match);
		}
    }
}
