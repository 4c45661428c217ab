/*
 * Typed collection of plHEdoepapDataObject rows for the plHEdoepap table, built on
 * slDataObjectCollection. Each public member wraps a base member and casts to the item type, so
 * callers read, add, create and search rows without casting. FillMetaData supplies the field,
 * decimal and lookup metadata for this table, and DefaultView hands out one cached binding view.
 */
namespace Britetor.Data.DataObjects
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    #endregion

    #region ___CodeGeneratorInformation___
    // custom tool:		AbstractDataObjectCollectionGenerator
    // custom tool namespace:	Britetor.Data.DataObjects
    // date generated:		11.05.2020 15:05:39
    #endregion

    public class plHEdoepapCollection : slDataObjectCollection
    {
        /// <summary>
        /// Stays null until DefaultView is first read; from then on it holds the view that every
        /// later read returns.
        /// </summary>
        private slBindingCollectionView<plHEdoepapDataObject> _View;

        /// <summary>
        /// New casts the result of NewItem to plHEdoepapDataObject, so the item type passed to the
        /// base here has to match that cast.
        /// </summary>
        public plHEdoepapCollection()
            : base(typeof(plHEdoepapDataObject))
        {
        }

        /// <summary>
        /// Explicit cast of the base DataObjectContext: it throws InvalidCastException if the
        /// context is of another type, and yields null if the context is null.
        /// </summary>
        public virtual plHEdoepapDataContext DataContext
        { get { return (plHEdoepapDataContext)DataObjectContext; } }

        public override string TableName
        {
            get { return "plHEdoepap"; }
        }

        [slTypedCollection(typeof(plHEdoepapDataObject))]
        public slBindingCollectionView<plHEdoepapDataObject> DefaultView
        {
            get
            {
                // Created on first read over this collection and cached, so two reads give the
                // same view object.
                if (_View == null)
                    _View = new slBindingCollectionView<plHEdoepapDataObject>(this);
                return _View;
            }
        }

        public virtual plHEdoepapDataObject this[int index]
        { get { return (plHEdoepapDataObject)base[index]; } }

        public int Add(plHEdoepapDataObject value)
        { return this.AddItem(value); }

        public plHEdoepapDataObject New()
        { return (plHEdoepapDataObject)this.NewItem(); }

        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("CurrID", "plCurrID");
            // TotalSalary and the two charge fields share this decimal mapping string, and
            // InsuredDays uses a different one. Each decimal mapping is added just before the
            // field mapping of the same name.
            MetaData.DecimalMappings.Add("TotalSalary", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalSalary", "plTotalSalary");
            MetaData.DecimalMappings.Add("InsuredDays", "pl:#:da");
            MetaData.FieldMappings.Add("InsuredDays", "plInsuredDays");
            MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
            MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
            // Registers the EmplData lookup over the plDEdoepap table with the plID and plHedoID
            // columns. The child collection type is given as an assembly-qualified name string.
            MetaData.LookupRelations.Add(new LookupRelation("EmplData", "plDEdoepap", "plID", "plHedoID", typeof(plDEdoepapCollection).AssemblyQualifiedName));
        }

        /// <summary>
        /// The predicate receives typed plHEdoepapDataObject items, and the generic base Find
        /// performs the search.
        /// </summary>
        public plHEdoepapDataObject Find(System.Predicate<plHEdoepapDataObject> match)
        { return base.Find<plHEdoepapDataObject>(match); }

        public List<plHEdoepapDataObject> FindAll(System.Predicate<plHEdoepapDataObject> match)
        { return base.FindAll<plHEdoepapDataObject>(match); }

    }
}
