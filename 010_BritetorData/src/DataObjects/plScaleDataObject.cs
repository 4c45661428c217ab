using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.DataObjects;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
	///<summary>
	///Базовый класс для объектов данных типа Масштаб
	///</summary>
	public class plScaleDataObject : slDataObject
	{
		/// <summary>
		/// Built only on first access to Results, so a record that never touches its results never
		/// creates the collection.
		/// </summary>
		private plScaleResultCollection _Results = null;
		private plScaleDefDimCollection _DefDimensions = null;

		/// <summary>
		/// The row and context are handed to the base class, which every GetRawValue and
		/// SetRawValue call below reads and writes through.
		/// </summary>
		public plScaleDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext)
		{
		}
		
		/// <summary>
		/// Получить / задать значение ID
		/// </summary>
		public string ID
		{
			get
			{
				return GetRawValue<string>("plID");
			}
			set
			{
				// The first argument is the storage column, with its "pl" prefix; the second is
				// the property name the base class reports the change under.
				SetRawValueString("plID", "ID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение ScdeID
		/// </summary>
		public string ScdeID
		{
			get
			{
				return GetRawValue<string>("plScdeID");
			}
			set
			{
				SetRawValueString("plScdeID", "ScdeID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение Description
		/// </summary>
		public string Description
		{
			get
			{
				return GetRawValue<string>("plDescription");
			}
			set
			{
				SetRawValueString("plDescription", "Description", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение ValidFrom
		/// </summary>
		public DateTime? ValidFrom
		{
			get
			{
				return GetRawValue<DateTime?>("plValidFrom");
			}
			set
			{
				// A null value is passed through as a missing date, and CheckNull_ValidFrom then
				// fails on save.
				SetRawValueNullable<DateTime>("plValidFrom", "ValidFrom", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение ValidTo
		/// </summary>
		public DateTime? ValidTo
		{
			get
			{
				return GetRawValue<DateTime?>("plValidTo");
			}
			set
			{
				SetRawValueNullable<DateTime>("plValidTo", "ValidTo", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение KnownFrom
		/// </summary>
		public DateTime? KnownFrom
		{
			get
			{
				return GetRawValue<DateTime?>("plKnownFrom");
			}
			set
			{
				SetRawValueNullable<DateTime>("plKnownFrom", "KnownFrom", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение KnownTo
		/// </summary>
		public DateTime? KnownTo
		{
			get
			{
				return GetRawValue<DateTime?>("plKnownTo");
			}
			set
			{
				SetRawValueNullable<DateTime>("plKnownTo", "KnownTo", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение Comment
		/// </summary>
		public string Comment
		{
			get
			{
				return GetRawValue<string>("plComment");
			}
			set
			{
				SetRawValueString("plComment", "Comment", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение RevNum
		/// </summary>
		public Int32? RevNum
		{
			get
			{
				return GetRawValue<Int32?>("plRevNum");
			}
			set
			{
				SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение UserID
		/// </summary>
		public string UserID
		{
			get
			{
				return GetRawValue<string>("plUserID");
			}
			set
			{
				SetRawValueString("plUserID", "UserID", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение Reserved
		/// </summary>
		public Int16? Reserved
		{
			get
			{
				return GetRawValue<Int16?>("plReserved");
			}
			set
			{
				SetRawValueNullable<Int16>("plReserved", "Reserved", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение Copied
		/// </summary>
		public Int16? Copied
		{
			get
			{
				return GetRawValue<Int16?>("plCopied");
			}
			set
			{
				SetRawValueNullable<Int16>("plCopied", "Copied", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение PrevValidFrom
		/// </summary>
		public DateTime? PrevValidFrom
		{
			get
			{
				return GetRawValue<DateTime?>("plPrevValidFrom");
			}
			set
			{
				SetRawValueNullable<DateTime>("plPrevValidFrom", "PrevValidFrom", value);
			}		
		}
		
		/// <summary>
		/// Получить / задать значение PrevKnownFrom
		/// </summary>
		public DateTime? PrevKnownFrom
		{
			get
			{
				return GetRawValue<DateTime?>("plPrevKnownFrom");
			}
			set
			{
				SetRawValueNullable<DateTime>("plPrevKnownFrom", "PrevKnownFrom", value);
			}		
		}
		
		/// <summary>
		/// The attribute names the element type, so the collection holds plScaleResultDataObject
		/// records.
		/// </summary>
		[slTypedCollection(typeof(plScaleResultDataObject))]
		public plScaleResultCollection Results
		{
			get
			{
				if (_Results == null)
				{
					// The collection is created once and cached, so later reads return the same
					// instance and keep any changes made to it.
					_Results = new plScaleResultCollection();
					_Results.ParentObject = this;
					// Links each result to this scale through its plScalID column; the name must
					// match a relation defined in the data context, or the children will not be
					// resolved.
					_Results.RelationName = "plScaleplIDToplScaleResultplScalIDRel";
					// The context is copied from this record, so children created through the
					// collection share its context.
					_Results.DataObjectContext = this.DataObjectContext;
				}
				return _Results;
			}
		}
		
		[slTypedCollection(typeof(plScaleDefDimDataObject))]
		public plScaleDefDimCollection DefDimensions
		{
			get
			{
				if (_DefDimensions == null)
				{
					_DefDimensions = new plScaleDefDimCollection();
					_DefDimensions.ParentObject = this;
					// Same lazy pattern as Results, but child dimensions are joined through their
					// plScalID column.
					_DefDimensions.RelationName = "plScaleplIDToplScaleDefDimplScalIDRel";
					_DefDimensions.DataObjectContext = this.DataObjectContext;
				}
				return _DefDimensions;
			}
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля ID
		/// </summary>
		private bool CheckNull_ID()
		{
			return ID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля ScdeID
		/// </summary>
		private bool CheckNull_ScdeID()
		{
			return ScdeID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля ValidFrom
		/// </summary>
		private bool CheckNull_ValidFrom()
		{
			return ValidFrom.HasValue; 
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля RevNum
		/// </summary>
		private bool CheckNull_RevNum()
		{
			return RevNum.HasValue; 
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля UserID
		/// </summary>
		private bool CheckNull_UserID()
		{
			return UserID != null;
		}
		
		/// <summary>
		/// Проверка на отсутствие значения для поля Reserved
		/// </summary>
		private bool CheckNull_Reserved()
		{
			// Casting to int? only widens the value, so a stored Reserved of 0 still counts as
			// present.
			return ((int?)Reserved) != null;
		}
		
		/// <summary>
		/// Если значение <see cref="Description"/> отлично от нуля, проверяет его длину на совместимость с определением в хранилище
		/// </summary>
		private bool CheckSize_Description()
		{
			// Null passes here; whether the field is required is a separate rule, and Description
			// has none.
			if (Description == null)
			{
				return true;
			}
			// The limit is counted in characters, so a 100-character description passes and 101
			// fails.
			return Description.Length <= 100;
		}
		
		/// <summary>
		/// Если значение <see cref="Comment"/> отлично от нуля, проверяет его длину на совместимость с определением в хранилище
		/// </summary>
		private bool CheckSize_Comment()
		{
			if (Comment == null)
			{
				return true;
			}
			// Comment may be null, or at most 150 characters.
			return Comment.Length <= 150;
		}

		/// <summary>
		/// The base rules come first, and these are added after them; ID, ScdeID, ValidFrom,
		/// RevNum, UserID and Reserved are required, and text lengths are checked.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("ScdeID", "Scale definition cannot be null", CheckNull_ScdeID));
			rules.Add(new SimpleRule("ValidFrom", "Valid from date cannot be null", CheckNull_ValidFrom));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));
			rules.Add(new SimpleRule("UserID", "User cannot be null", CheckNull_UserID));
			rules.Add(new SimpleRule("Reserved", "Reserved cannot be null", CheckNull_Reserved));
			rules.Add(new SimpleRule("Description", "Description exceeds the maximum length assigned", CheckSize_Description));
			rules.Add(new SimpleRule("Comment", "Comment exceeds the maximum length assigned", CheckSize_Comment));
			return rules;
		}

		/// <summary>
		/// ScdeID, ValidFrom and UserID get no default, so a new record fails validation until the
		/// caller sets them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			// A new scale starts at revision 1 with Reserved and Copied at 0, which satisfies the
			// Reserved rule.
			RevNum = 1;
			Reserved = 0;
			Copied = 0;
		}

		/// <summary>
		/// Virtual so a subclass can supply its own identifier; by default a new GUID is turned
		/// into a string.
		/// </summary>
		public virtual string NewGuid()
		{
			return DalreTix.Base.slSys.NewGuid().ToString();
		}
	}
}
