using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;


namespace Britetor.Data.DataObjects
{
   /// <summary>
   /// Typed collection over the plPayrollGroup table. The base class is given the element type, so
   /// it creates and holds plPayrollGroupDataObject items. The members here only cast and forward
   /// to it.
   /// </summary>
   public class plPayrollGroupCollection: slDataObjectCollection
   {
      /// <summary>
      /// Cached binding view. It stays null until DefaultView is first read, and the same instance
      /// is returned after that.
      /// </summary>
      private slBindingCollectionView<plPayrollGroupDataObject> _View;
      /// <summary>
      /// The base constructor records the element type. The typed casts in New and the indexer rely
      /// on it.
      /// </summary>
      public plPayrollGroupCollection()
         : base (typeof(plPayrollGroupDataObject))
      {
      }
      
      
      /// <summary>
      /// Explicit cast of the base context. It throws InvalidCastException if the base holds a
      /// context of another type, and it returns null if no context is set.
      /// </summary>
      public virtual plPayrollGroupDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollGroupDataContext)(base.DataObjectContext));
          }
      }
      /// <summary>
      /// Must match the database table name. The column names in FillMetaData are resolved against
      /// this table.
      /// </summary>
      public override string TableName
      {
          get
          {
              return "plPayrollGroup";
          }
      }
      
      [slTypedCollection(typeof(plPayrollGroupDataObject))]
      public slBindingCollectionView<plPayrollGroupDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              // Lazy creation. The view wraps this collection instead of copying it, so later
              // changes to the collection are seen through the same view.
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollGroupDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      /// <summary>
      /// Read-only typed indexer. Elements are added through Add or New.
      /// </summary>
      public virtual plPayrollGroupDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              // The cast throws InvalidCastException if an element of another type sits at this
              // index. An out-of-range index is handled by the base indexer.
              return ((plPayrollGroupDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollGroupDataObject value)
      {
          // AddItem's result is cast to int and returned unchanged.
          return base.AddItem(value);
      }
      /// <summary>
      /// Creates a new element through the base collection. Whether it is also added to the
      /// collection is decided by NewItem.
      /// </summary>
      public plPayrollGroupDataObject New()
      {
          // NewItem creates the element through the base collection. The cast assumes it creates
          // the element type given in the constructor.
          return ((plPayrollGroupDataObject)base.NewItem());
      }
      
      /// <summary>
      /// Each entry maps a data object property (first) to its table column (second). Every column
      /// carries the "pl" prefix; for example, "Code" is stored in "plCode". A misspelled column
      /// name breaks only that field's mapping.
      /// </summary>
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("Code", "plCode");
          MetaData.FieldMappings.Add("Description","plDescription");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          MetaData.FieldMappings.Add("Reserved", "plReserved");
          MetaData.FieldMappings.Add("IsSubgroup", "plIsSubgroup");
          
          
          // The Signature flag lists the fields Code and Description, separated by a semicolon.
          // Keep the field names identical to the mapping keys above.
          MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
      }
      
      /// <summary>
      /// Returns the first element that matches, as decided by the base Find.
      /// </summary>
      public plPayrollGroupDataObject Find(Predicate<plPayrollGroupDataObject> match)
      {
          return base.Find(match);
      }
      
      /// <summary>
      /// Returns every element that matches, as a List.
      /// </summary>
      public List<plPayrollGroupDataObject> FindAll(Predicate<plPayrollGroupDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollLevel. It has the same shape as the group collection, with
   /// pLevel and RepCode added to the mapping.
   /// </summary>
   public class plPayrollLevelCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollLevelDataObject> _View;
      public plPayrollLevelCollection()
         : base (typeof(plPayrollLevelDataObject))
      {
      }
      
      
      /// <summary>
      /// Same cast rule as the other collections: a context of another type throws
      /// InvalidCastException, and a missing context returns null.
      /// </summary>
      public virtual plPayrollLevelDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollLevelDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollLevel";
          }
      }
      
      [slTypedCollection(typeof(plPayrollLevelDataObject))]
      public slBindingCollectionView<plPayrollLevelDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollLevelDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollLevelDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollLevelDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollLevelDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollLevelDataObject New()
      {
          return ((plPayrollLevelDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          // The property "pLevel" maps to "plpLevel". The prefix is added to the name exactly as
          // it stands.
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("Code", "plCode");
          MetaData.FieldMappings.Add("Description","plDescription");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          MetaData.FieldMappings.Add("pLevel", "plpLevel");
          MetaData.FieldMappings.Add("Reserved", "plReserved");
          MetaData.FieldMappings.Add("RepCode", "plRepCode");
          
          
          // Signature covers Code;Description only. pLevel and RepCode are not part of it.
          MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
      }
      
      public plPayrollLevelDataObject Find(Predicate<plPayrollLevelDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollLevelDataObject> FindAll(Predicate<plPayrollLevelDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over the plPayrollLog table. Unlike the reference tables, it declares no
   /// Signature flag.
   /// </summary>
   public class plPayrollLogCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollLogDataObject> _View;
      public plPayrollLogCollection()
         : base (typeof(plPayrollLogDataObject))
      {
      }
      
      
      public virtual plPayrollLogDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollLogDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollLog";
          }
      }
      
      [slTypedCollection(typeof(plPayrollLogDataObject))]
      public slBindingCollectionView<plPayrollLogDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollLogDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollLogDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollLogDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollLogDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollLogDataObject New()
      {
          return ((plPayrollLogDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          // The log row holds many ID fields, one for each referenced record, plus LineNum,
          // Attempt and Phase. Each of them maps one-to-one to a "pl"-prefixed column.
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("Subsystem", "plSubsystem");
          MetaData.FieldMappings.Add("LineNum", "plLineNum");
          MetaData.FieldMappings.Add("PediID", "plPediID");
          MetaData.FieldMappings.Add("EmplID", "plEmplID");
          MetaData.FieldMappings.Add("PersID", "plPersID");
          MetaData.FieldMappings.Add("PeriID", "plPeriID");
          MetaData.FieldMappings.Add("Attempt", "plAttempt");
          MetaData.FieldMappings.Add("Phase", "plPhase");
          MetaData.FieldMappings.Add("Description", "plDescription");
          MetaData.FieldMappings.Add("DescrKind", "plDescrKind");
          MetaData.FieldMappings.Add("ProcessNum", "plProcessNum");
          MetaData.FieldMappings.Add("ErrorType", "plErrorType");
          MetaData.FieldMappings.Add("ErrorCode", "plErrorCode");
          MetaData.FieldMappings.Add("RuleID", "plRuleID");
          MetaData.FieldMappings.Add("CoctID", "plCoctID");
          MetaData.FieldMappings.Add("SofrID", "plSofrID");
          MetaData.FieldMappings.Add("PatyID", "plPatyID");
          MetaData.FieldMappings.Add("PaprID", "plPaprID");
          MetaData.FieldMappings.Add("PaleID", "plPaleID");
          // There are two separate date columns, PaymentDate and InsDate. Keep both mappings,
          // because each property reads only its own column.
          MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
          MetaData.FieldMappings.Add("InsDate", "plInsDate");
          
      }
      
      public plPayrollLogDataObject Find(Predicate<plPayrollLogDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollLogDataObject> FindAll(Predicate<plPayrollLogDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollPaymentKind.
   /// </summary>
   public class plPayrollPaymentKindCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollPaymentKindDataObject> _View;
      public plPayrollPaymentKindCollection()
         : base (typeof(plPayrollPaymentKindDataObject))
      {
      }
      
      
      public virtual plPayrollPaymentKindDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollPaymentKindDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollPaymentKind";
          }
      }
      
      [slTypedCollection(typeof(plPayrollPaymentKindDataObject))]
      public slBindingCollectionView<plPayrollPaymentKindDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollPaymentKindDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollPaymentKindDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollPaymentKindDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollPaymentKindDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollPaymentKindDataObject New()
      {
          return ((plPayrollPaymentKindDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          // In this table RevNum is registered before Code. The order of the entries does not
          // change which column each property maps to.
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          MetaData.FieldMappings.Add("Code", "plCode");
          MetaData.FieldMappings.Add("Description","plDescription");
          MetaData.FieldMappings.Add("Kind", "plKind");
          MetaData.FieldMappings.Add("Reserved", "plReserved");
          
          
          // Signature lists Code;Description, as the other code tables do.
          MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
      }
      
      public plPayrollPaymentKindDataObject Find(Predicate<plPayrollPaymentKindDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollPaymentKindDataObject> FindAll(Predicate<plPayrollPaymentKindDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollPaymentTerm.
   /// </summary>
   public class plPayrollPaymentTermCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollPaymentTermDataObject> _View;
      public plPayrollPaymentTermCollection()
         : base (typeof(plPayrollPaymentTermDataObject))
      {
      }
      
      
      public virtual plPayrollPaymentTermDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollPaymentTermDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollPaymentTerm";
          }
      }
      
      [slTypedCollection(typeof(plPayrollPaymentTermDataObject))]
      public slBindingCollectionView<plPayrollPaymentTermDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollPaymentTermDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollPaymentTermDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollPaymentTermDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollPaymentTermDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollPaymentTermDataObject New()
      {
          return ((plPayrollPaymentTermDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("Code", "plCode");
          MetaData.FieldMappings.Add("Description","plDescription");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          MetaData.FieldMappings.Add("Kind", "plKind");
          
          
          // Signature lists Code;Description. Kind is not included.
          MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
      }
      
      public plPayrollPaymentTermDataObject Find(Predicate<plPayrollPaymentTermDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollPaymentTermDataObject> FindAll(Predicate<plPayrollPaymentTermDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollPosition. Its mapping holds only ID, RevNum, Code and
   /// Description.
   /// </summary>
   public class plPayrollPositionCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollPositionDataObject> _View;
      public plPayrollPositionCollection()
         : base (typeof(plPayrollPositionDataObject))
      {
      }
      
      
      public virtual plPayrollPositionDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollPositionDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollPosition";
          }
      }
      
      [slTypedCollection(typeof(plPayrollPositionDataObject))]
      public slBindingCollectionView<plPayrollPositionDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollPositionDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollPositionDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollPositionDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollPositionDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollPositionDataObject New()
      {
          return ((plPayrollPositionDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          MetaData.FieldMappings.Add("Code", "plCode");
          MetaData.FieldMappings.Add("Description","plDescription");
          
          
          MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
      }
      
      public plPayrollPositionDataObject Find(Predicate<plPayrollPositionDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollPositionDataObject> FindAll(Predicate<plPayrollPositionDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollProcess. It has Code and Description columns but declares no
   /// Signature flag.
   /// </summary>
   public class plPayrollProcessCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollProcessDataObject> _View;
      public plPayrollProcessCollection()
         : base (typeof(plPayrollProcessDataObject))
      {
      }
      
      
      public virtual plPayrollProcessDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollProcessDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollProcess";
          }
      }
      
      [slTypedCollection(typeof(plPayrollProcessDataObject))]
      public slBindingCollectionView<plPayrollProcessDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollProcessDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollProcessDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollProcessDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollProcessDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollProcessDataObject New()
      {
          return ((plPayrollProcessDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("Code", "plCode");
          MetaData.FieldMappings.Add("Description","plDescription");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          // The property "Process" maps to "plProcess". Keep it separate from ProcessNum, which
          // lives in plPayrollProcNum and in the log.
          MetaData.FieldMappings.Add("Process", "plProcess");
          MetaData.FieldMappings.Add("Reserved", "plReserved");
          MetaData.FieldMappings.Add("RepCode", "plRepCode");
          
      }
      
      public plPayrollProcessDataObject Find(Predicate<plPayrollProcessDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollProcessDataObject> FindAll(Predicate<plPayrollProcessDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollProcNum. This class exposes no typed DataContext property, so
   /// callers use the base DataObjectContext.
   /// </summary>
   public class plPayrollProcNumCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollProcNumDataObject> _View;
      public plPayrollProcNumCollection()
         : base (typeof(plPayrollProcNumDataObject))
      {
      }
      
      
      public override string TableName
      {
          get
          {
              return "plPayrollProcNum";
          }
      }
      
      [slTypedCollection(typeof(plPayrollProcNumDataObject))]
      public slBindingCollectionView<plPayrollProcNumDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollProcNumDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollProcNumDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollProcNumDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollProcNumDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollProcNumDataObject New()
      {
          return ((plPayrollProcNumDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          // Only two columns are mapped, ID and ProcessNum. Any other property of the data object
          // has no column here.
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("ProcessNum", "plProcessNum");
          
      }
      
      public plPayrollProcNumDataObject Find(Predicate<plPayrollProcNumDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollProcNumDataObject> FindAll(Predicate<plPayrollProcNumDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollSettings. It has the largest mapping in this file and declares
   /// no Signature flag.
   /// </summary>
   public class plPayrollSettingsCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollSettingsDataObject> _View;
      public plPayrollSettingsCollection()
         : base (typeof(plPayrollSettingsDataObject))
      {
      }
      
      
      public virtual plPayrollSettingsDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollSettingsDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollSettings";
          }
      }
      
      [slTypedCollection(typeof(plPayrollSettingsDataObject))]
      public slBindingCollectionView<plPayrollSettingsDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollSettingsDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollSettingsDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollSettingsDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollSettingsDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollSettingsDataObject New()
      {
          return ((plPayrollSettingsDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          // Each setting is a separate column of one settings row type. Adding a setting needs
          // both a property and a mapping line here.
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          // DaysDecs, HoursDecs and FactorDecs are three separate columns, stored side by side
          // with Precision further below.
          MetaData.FieldMappings.Add("DaysDecs", "plDaysDecs");
          MetaData.FieldMappings.Add("HoursDecs", "plHoursDecs");
          MetaData.FieldMappings.Add("FactorDecs","plFactorDecs");
          // The CmskID* entries follow one pattern: the suffix after "CmskID" is kept unchanged,
          // and "pl" is added in front. For example, "CmskIDRule" maps to "plCmskIDRule".
          MetaData.FieldMappings.Add("CmskIDRule", "plCmskIDRule");
          MetaData.FieldMappings.Add("CmskIDCont", "plCmskIDCont");
          MetaData.FieldMappings.Add("CmskIDFide", "plCmskIDFide");
          MetaData.FieldMappings.Add("CmskIDRude", "plCmskIDRude");
          MetaData.FieldMappings.Add("CmskIDSofr", "plCmskIDSofr");
          MetaData.FieldMappings.Add("CmskIDScde", "plCmskIDScde");
          MetaData.FieldMappings.Add("CmskIDPers", "plCmskIDPers");
          MetaData.FieldMappings.Add("CmskIDEmpl", "plCmskIDEmpl");
          MetaData.FieldMappings.Add("ExrtIDCalc", "plExrtIDCalc");
          MetaData.FieldMappings.Add("CalcLogType", "plCalcLogType");
          // SLConfigVersion maps to "plSLConfigVersion". The capital letters are kept exactly as
          // written.
          MetaData.FieldMappings.Add("SLConfigVersion", "plSLConfigVersion");
          MetaData.FieldMappings.Add("CmskIDPaev", "plCmskIDPaev");
          MetaData.FieldMappings.Add("SyncEmplWithErpMed", "plSyncEmplWithErpMed");
          MetaData.FieldMappings.Add("DefaultActivation", "plDefaultActivation");
          MetaData.FieldMappings.Add("DefPartyRole", "plDefPartyRole");
          MetaData.FieldMappings.Add("AttemptNum", "plAttemptNum");
          MetaData.FieldMappings.Add("Precision", "plPrecision");
          MetaData.FieldMappings.Add("FideIDHist", "plFideIDHist");
          MetaData.FieldMappings.Add("FideIDPer", "plFideIDPer");
          MetaData.FieldMappings.Add("MsCtIDAccCat", "plMsCtIDAccCat");
          MetaData.FieldMappings.Add("AgrCreationType", "plAgrCreationType");
          MetaData.FieldMappings.Add("PacnIDCalc", "plPacnIDCalc");
          // Monthly, Daily and Hourly each have a ContID and a Sofr column. Keep all three pairs
          // in step when adding or renaming one.
          MetaData.FieldMappings.Add("MonthlyContID", "plMonthlyContID");
          MetaData.FieldMappings.Add("MonthlySofr", "plMonthlySofr");
          MetaData.FieldMappings.Add("DailyContID", "plDailyContID");
          MetaData.FieldMappings.Add("DailySofr", "plDailySofr");
          MetaData.FieldMappings.Add("HourlyContID", "plHourlyContID");
          MetaData.FieldMappings.Add("HourlySofr", "plHourlySofr");
          MetaData.FieldMappings.Add("SSEUrlAdr", "plSSEUrlAdr");
          MetaData.FieldMappings.Add("CmskIDEmpr", "plCmskIDEmpr");
          MetaData.FieldMappings.Add("ConfirmHisValues", "plConfirmHisValues");
          MetaData.FieldMappings.Add("DefHisValidDate", "plDefHisValidDate");
          MetaData.FieldMappings.Add("AutoSyncInitData", "plAutoSyncInitData");
          MetaData.FieldMappings.Add("FideIDHistNet", "plFideIDHistNet");
          MetaData.FieldMappings.Add("PayrollConditions", "plPayrollConditions");
          
          
      }
      
      public plPayrollSettingsDataObject Find(Predicate<plPayrollSettingsDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollSettingsDataObject> FindAll(Predicate<plPayrollSettingsDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollSpeciality. It has the same mapping and Signature as the
   /// position collection.
   /// </summary>
   public class plPayrollSpecialityCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollSpecialityDataObject> _View;
      public plPayrollSpecialityCollection()
         : base (typeof(plPayrollSpecialityDataObject))
      {
      }
      
      
      public virtual plPayrollSpecialityDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollSpecialityDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollSpeciality";
          }
      }
      
      [slTypedCollection(typeof(plPayrollSpecialityDataObject))]
      public slBindingCollectionView<plPayrollSpecialityDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollSpecialityDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollSpecialityDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollSpecialityDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollSpecialityDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollSpecialityDataObject New()
      {
          return ((plPayrollSpecialityDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          MetaData.FieldMappings.Add("Code", "plCode");
          MetaData.FieldMappings.Add("Description","plDescription");
          
          
          MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
      }
      
      public plPayrollSpecialityDataObject Find(Predicate<plPayrollSpecialityDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollSpecialityDataObject> FindAll(Predicate<plPayrollSpecialityDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }
   
   /// <summary>
   /// Typed collection over plPayrollState. It has no Signature flag.
   /// </summary>
   public class plPayrollStateCollection: slDataObjectCollection
   {
      private slBindingCollectionView<plPayrollStateDataObject> _View;
      public plPayrollStateCollection()
         : base (typeof(plPayrollStateDataObject))
      {
      }
      
      
      public virtual plPayrollStateDataContext DataContext
      {
          get
          //ss<summary>
          //ee Gets the DataContext object for the current instance.
          //ss</summary>
          //ss<returns>
          //ee The DataContext object for the current instance.
          //ss</returns>
          {
              return ((plPayrollStateDataContext)(base.DataObjectContext));
          }
      }
      public override string TableName
      {
          get
          {
              return "plPayrollState";
          }
      }
      
      [slTypedCollection(typeof(plPayrollStateDataObject))]
      public slBindingCollectionView<plPayrollStateDataObject> DefaultView
      {
          get
          //ss<summary>
          //ee Gets an ordered collection for binding purposes that is based upon the current instance.
          //ss</summary>
          //ss<returns>
          //ee An ordered collection for binding purposes.
          //ss</returns>
          {
              if (_View == null)
              {
                  _View = new slBindingCollectionView<plPayrollStateDataObject>(this);
              }
              
              return _View;
          }
      }
      
      
      public virtual plPayrollStateDataObject this[int index]
      {
          get
          //ss<summary>
          //ee Gets the element at the specified index.
          //ss</summary>
          //ss<param name="index">
          //ee The zero-based index of the element to get. 
          //ss</param>
          //ss<returns>
          //ee The element at the specified index.
          //ss</returns>
          {
              return ((plPayrollStateDataObject)(base[index]));
          }
      }
      
      public int Add(plPayrollStateDataObject value)
      {
          return base.AddItem(value);
      }
      public plPayrollStateDataObject New()
      {
          return ((plPayrollStateDataObject)base.NewItem());
      }
      
      protected override void FillMetaData(DataObjectMetaData MetaData)
      {
          MetaData.FieldMappings.Add("ID", "plID");
          MetaData.FieldMappings.Add("RevNum", "plRevNum");
          MetaData.FieldMappings.Add("Code", "plCode");
          MetaData.FieldMappings.Add("Description","plDescription");
          // The property "pState" maps to "plpState". The prefix is added in front of the
          // lowercase "p".
          MetaData.FieldMappings.Add("pState", "plpState");
          MetaData.FieldMappings.Add("Reserved", "plReserved");
          
          
      }
      
      public plPayrollStateDataObject Find(Predicate<plPayrollStateDataObject> match)
      {
          return base.Find(match);
      }
      
      public List<plPayrollStateDataObject> FindAll(Predicate<plPayrollStateDataObject> match)
      {
          return base.FindAll(match);
      }
      
   }

}
