/*
 * Maps one row of the plFieldDefinition table onto typed properties, each routed through the base
 * getters and setters with its pl-prefixed column name and its property name; enum properties are
 * converted through GetRawValueEnum. Two child collections, EnumDefinition and
 * AppEntFieldDefinition, are built on first access and tied to this object by relation name and
 * context. CreateRules adds null checks and length limits to the base rule list. With the base
 * NewGuid, InitDefaultValues fills ID, RevNum, Reserved and the four Has/Is short columns. That
 * leaves Code, Description, DataType and FieldType as null-checked values a caller must still
 * supply.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	// ****************************************************************
	// Data object class for table plFieldDefinition
	// ****************************************************************
    public class plFieldDefinitionDataObject : slDataObject
    {
        /// <summary>
        /// Backing fields for the two child collections; each stays null until its getter first
        /// runs.
        /// </summary>
        private plFieldDefEnumCollection _EnumDefinition;
        private plAppEntFieldDefCollection _AppEntFieldDefinition;
		
		public plFieldDefinitionDataObject
			(DataRow row, slDataObjectContext dataObjectContext)
			: base (row, dataObjectContext)
		{
		}
		
		public string ID
		{
			get
			{
				return GetRawValue<string>("plID");
			}
			set
			{
				SetRawValueString("plID", "ID", value);
			}
		}
		
		public int? RevNum
		{
			get
			{
				return GetRawValue<int?>("plRevNum");
			}
			set
			{
				SetRawValueNullable<int>("plRevNum", "RevNum", value);
			}
		}
		
		public string Code
		{
			get
			{
				return GetRawValue<string>("plCode");
			}
			set
			{
				SetRawValueString("plCode", "Code", value);
			}
		}
		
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
		/// Numbering here starts at 0, so Fixed is the member with value 0. DataType still has no
		/// default and must be set explicitly to pass CheckNull_DataType.
		/// </summary>
		public enum DataTypeEnum
		{
			Fixed	=	0,
			Historic	=	1,
			Periodic	=	2,
		}
		
		public DataTypeEnum? DataType
		{
			get
			{
				return GetRawValueEnum<DataTypeEnum?>(typeof(DataTypeEnum), "plDataType");
			}
			set
			{
				SetRawValueNullable<DataTypeEnum>("plDataType", "DataType", value);
			}
		}
		
		/// <summary>
		/// Values run from 0 to 8 and then jump to 10 for Lookup, so no member has the value 9.
		/// FieldType has no default, so a new definition fails CheckNull_FieldType until one is
		/// assigned.
		/// </summary>
		public enum FieldTypeEnum
		{
			Integer	=	0,
			Real	=	1,
			Money	=	2,
			Boolean	=	3,
			Enum	=	4,
			Date	=	5,
			Time	=	6,
			String	=	7,
			Duration	=	8,
			Lookup	=	10,
		}
		
		public FieldTypeEnum? FieldType
		{
			get
			{
				return GetRawValueEnum<FieldTypeEnum?>(typeof(FieldTypeEnum), "plFieldType");
			}
			set
			{
				SetRawValueNullable<FieldTypeEnum>("plFieldType", "FieldType", value);
			}
		}
		
		public short? Reserved
		{
			get
			{
				return GetRawValue<short?>("plReserved");
			}
			set
			{
				SetRawValueNullable<short>("plReserved", "Reserved", value);
			}
		}
		
		public string AppTableName
		{
			get
			{
				return GetRawValue<string>("plAppTableName");
			}
			set
			{
				SetRawValueString("plAppTableName", "AppTableName", value);
			}
		}
		
		public string AppFieldName
		{
			get
			{
				return GetRawValue<string>("plAppFieldName");
			}
			set
			{
				SetRawValueString("plAppFieldName", "AppFieldName", value);
			}
		}
		
		public string AppCode
		{
			get
			{
				return GetRawValue<string>("plAppCode");
			}
			set
			{
				SetRawValueString("plAppCode", "AppCode", value);
			}
		}
		
		public string AppDescr
		{
			get
			{
				return GetRawValue<string>("plAppDescr");
			}
			set
			{
				SetRawValueString("plAppDescr", "AppDescr", value);
			}
		}
		
		/// <summary>
		/// Stored as a nullable short; InitDefaultValues sets 0 and the null rule requires some
		/// value, but no rule checks which numbers it holds.
		/// </summary>
		public short? HasDefaultValue
		{
			get
			{
				return GetRawValue<short?>("plHasDefaultValue");
			}
			set
			{
				SetRawValueNullable<short>("plHasDefaultValue", "HasDefaultValue", value);
			}
		}
		
		/// <summary>
		/// The four Default* columns (float, string, GUID, date-time) have no null rules and no
		/// defaults. No rule links them to HasDefaultValue or FieldType, and only
		/// DefaultStringValue has a length limit, of 255.
		/// </summary>
		public Decimal? DefaultFloatValue
		{
			get
			{
				return GetRawValue<Decimal?>("plDefaultFloatValue");
			}
			set
			{
				SetRawValueNullable<decimal>("plDefaultFloatValue", "DefaultFloatValue", value);
			}
		}
		
		public string DefaultStringValue
		{
			get
			{
				return GetRawValue<string>("plDefaultStringValue");
			}
			set
			{
				SetRawValueString("plDefaultStringValue", "DefaultStringValue", value);
			}
		}
		
		/// <summary>
		/// Held as a string; unlike ID, it is not filled by NewGuid and has no length rule.
		/// </summary>
		public string DefaultGuidValue
		{
			get
			{
				return GetRawValue<string>("plDefaultGuidValue");
			}
			set
			{
				SetRawValueString("plDefaultGuidValue", "DefaultGuidValue", value);
			}
		}
		
		public DateTime? DefaultDateTimeVal
		{
			get
			{
				return GetRawValue<DateTime?>("plDefaultDateTimeVal");
			}
			set
			{
				SetRawValueNullable<DateTime>("plDefaultDateTimeVal", "DefaultDateTimeVal", value);
			}
		}
		
		/// <summary>
		/// CurrID has neither a null rule nor a length rule, so any string or null passes
		/// validation.
		/// </summary>
		public string CurrID
		{
			get
			{
				return GetRawValue<string>("plCurrID");
			}
			set
			{
				SetRawValueString("plCurrID", "CurrID", value);
			}
		}
		
		public enum RealFieldDefDecsEnum
		{
			Days	=	1,
			Hours	=	2,
			Factor	=	3,
		}
		
		/// <summary>
		/// Nullable with no rule and no default, so it reads as null until assigned.
		/// </summary>
		public RealFieldDefDecsEnum? RealFieldDefDecs
		{
			get
			{
				return GetRawValueEnum<RealFieldDefDecsEnum?>(typeof(RealFieldDefDecsEnum), "plRealFieldDefDecs");
			}
			set
			{
				SetRawValueNullable<RealFieldDefDecsEnum>("plRealFieldDefDecs", "RealFieldDefDecs", value);
			}
		}
		
		/// <summary>
		/// Like HasFilteringEvent and IsPersonalData, this short column is set to 0 by
		/// InitDefaultValues and must be non-null under its rule.
		/// </summary>
		public short? HasOnChangedEvent
		{
			get
			{
				return GetRawValue<short?>("plHasOnChangedEvent");
			}
			set
			{
				SetRawValueNullable<short>("plHasOnChangedEvent", "HasOnChangedEvent", value);
			}
		}
		
		public short? HasFilteringEvent
		{
			get
			{
				return GetRawValue<short?>("plHasFilteringEvent");
			}
			set
			{
				SetRawValueNullable<short>("plHasFilteringEvent", "HasFilteringEvent", value);
			}
		}
		
		public string ServerOperation
		{
			get
			{
				return GetRawValue<string>("plServerOperation");
			}
			set
			{
				SetRawValueString("plServerOperation", "ServerOperation", value);
			}
		}
		
		public short? IsPersonalData
		{
			get
			{
				return GetRawValue<short?>("plIsPersonalData");
			}
			set
			{
				SetRawValueNullable<short>("plIsPersonalData", "IsPersonalData", value);
			}
		}
		
        
        /// <summary>
        /// Created on the first get with its parent, relation name and the context current at that
        /// moment. Later gets return the same instance, and this getter does not reassign the
        /// context afterwards.
        /// </summary>
        [slTypedCollection(typeof(plFieldDefEnumDataObject))]
		public plFieldDefEnumCollection EnumDefinition
		{
			get
			{
				if (this._EnumDefinition == null)
				{
					this._EnumDefinition = new plFieldDefEnumCollection();
					this._EnumDefinition.ParentObject = this;
					this._EnumDefinition.RelationName = "plFieldDefinitionplIDToplFieldDefEnumplFideIDRel";
					this._EnumDefinition.DataObjectContext = this.DataObjectContext;
				}
				return this._EnumDefinition;
			}
		}
        
        /// <summary>
        /// Built the same way as EnumDefinition, but over plAppEntFieldDefDataObject children and
        /// under its own relation name; each collection is cached in its own field.
        /// </summary>
        [slTypedCollection(typeof(plAppEntFieldDefDataObject))]
		public plAppEntFieldDefCollection AppEntFieldDefinition
		{
			get
			{
				if (this._AppEntFieldDefinition == null)
				{
					this._AppEntFieldDefinition = new plAppEntFieldDefCollection();
					this._AppEntFieldDefinition.ParentObject = this;
					this._AppEntFieldDefinition.RelationName = "plFieldDefinitionplIDToplAppEntFieldDefplFideIDRel";
					this._AppEntFieldDefinition.DataObjectContext = this.DataObjectContext;
				}
				return this._AppEntFieldDefinition;
			}
		}
		
		#region Rule Implementations
		
        private bool CheckNull_ID()
        {
            return (this.ID != null);
        }
		
        private bool CheckNull_RevNum()
        {
            return this.RevNum.HasValue;
        }
		
        private bool CheckNull_Code()
        {
            return (this.Code != null);
        }
		
        private bool CheckNull_Description()
        {
            return (this.Description != null);
        }
		
        private bool CheckNull_DataType()
        {
            return this.DataType.HasValue;
        }
		
        private bool CheckNull_FieldType()
        {
            return this.FieldType.HasValue;
        }
		
        private bool CheckNull_Reserved()
        {
            return this.Reserved.HasValue;
        }
		
        private bool CheckNull_HasDefaultValue()
        {
            return this.HasDefaultValue.HasValue;
        }
		
        private bool CheckNull_HasOnChangedEvent()
        {
            return this.HasOnChangedEvent.HasValue;
        }
		
        private bool CheckNull_HasFilteringEvent()
        {
            return this.HasFilteringEvent.HasValue;
        }
		
        private bool CheckNull_IsPersonalData()
        {
            return this.IsPersonalData.HasValue;
        }
		
        /// <summary>
        /// Null passes, so a missing Code is reported once, by CheckNull_Code; a 50-character code
        /// passes and a 51-character code fails.
        /// </summary>
        private bool CheckSize_Code()
        {
            return (this.Code == null || this.Code.Length <= 50);
        }
		
        private bool CheckSize_Description()
        {
            return (this.Description == null || this.Description.Length <= 100);
        }
		
        /// <summary>
        /// AppTableName, AppFieldName, AppCode and AppDescr have length limits (100, 50, 50 and 50)
        /// but no null rules, so null passes every check on them.
        /// </summary>
        private bool CheckSize_AppTableName()
        {
            return (this.AppTableName == null || this.AppTableName.Length <= 100);
        }
		
        private bool CheckSize_AppFieldName()
        {
            return (this.AppFieldName == null || this.AppFieldName.Length <= 50);
        }
		
        private bool CheckSize_AppCode()
        {
            return (this.AppCode == null || this.AppCode.Length <= 50);
        }
		
        private bool CheckSize_AppDescr()
        {
            return (this.AppDescr == null || this.AppDescr.Length <= 50);
        }
		
        private bool CheckSize_DefaultStringValue()
        {
            return (this.DefaultStringValue == null || this.DefaultStringValue.Length <= 255);
        }
		
        /// <summary>
        /// Limit of 100 characters; ServerOperation has no null rule, so it may be left unset.
        /// </summary>
        private bool CheckSize_ServerOperation()
        {
            return (this.ServerOperation == null || this.ServerOperation.Length <= 100);
        }

        /// <summary>
        /// Extends the base list. Null rules come first and size rules after, and Code and
        /// Description each appear twice so that a null value and an over-long value give different
        /// messages. Columns not listed here, such as CurrID, DefaultGuidValue, DefaultFloatValue
        /// and RealFieldDefDecs, get no rule from this class.
        /// </summary>
        protected override List<slRule> CreateRules()
        {
            List<slRule> rules = base.CreateRules();
		
			rules.Add(new SimpleRule("ID",
				"ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));
		
			rules.Add(new SimpleRule("RevNum",
				"Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));
		
			rules.Add(new SimpleRule("Code",
				"Code cannot be null", new SimpleRuleDelegate(CheckNull_Code)));
		
			rules.Add(new SimpleRule("Description",
				"Description cannot be null", new SimpleRuleDelegate(CheckNull_Description)));
		
			rules.Add(new SimpleRule("DataType",
				"Data type cannot be null", new SimpleRuleDelegate(CheckNull_DataType)));
		
			rules.Add(new SimpleRule("FieldType",
				"Field type cannot be null", new SimpleRuleDelegate(CheckNull_FieldType)));
		
			rules.Add(new SimpleRule("Reserved",
				"Reserved cannot be null", new SimpleRuleDelegate(CheckNull_Reserved)));
		
			rules.Add(new SimpleRule("HasDefaultValue",
				"Has default value cannot be null", new SimpleRuleDelegate(CheckNull_HasDefaultValue)));
		
			rules.Add(new SimpleRule("HasOnChangedEvent",
				"Has on change event cannot be null", new SimpleRuleDelegate(CheckNull_HasOnChangedEvent)));
		
			rules.Add(new SimpleRule("HasFilteringEvent",
				"Has filtering event cannot be null", new SimpleRuleDelegate(CheckNull_HasFilteringEvent)));
		
			rules.Add(new SimpleRule("IsPersonalData",
				"Is personal data cannot be null", new SimpleRuleDelegate(CheckNull_IsPersonalData)));
		
			rules.Add(new SimpleRule("Code",
				"Code exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Code)));
		
			rules.Add(new SimpleRule("Description",
				"Description exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_Description)));
		
			rules.Add(new SimpleRule("AppTableName",
				"AppTableName exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AppTableName)));
		
			rules.Add(new SimpleRule("AppFieldName",
				"AppFieldName exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AppFieldName)));
		
			rules.Add(new SimpleRule("AppCode",
				"AppCode exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AppCode)));
		
			rules.Add(new SimpleRule("AppDescr",
				"AppDescr exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_AppDescr)));
		
			rules.Add(new SimpleRule("DefaultStringValue",
				"DefaultStringValue exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_DefaultStringValue)));
		
			rules.Add(new SimpleRule("ServerOperation",
				"ServerOperation exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_ServerOperation)));		
		
			return rules;
		}
		
		/// <summary>
		/// ID comes from the virtual NewGuid, so an override changes how new IDs are formed. RevNum
		/// starts at 1 and each short column starts at 0, which satisfies their null rules.
		/// </summary>
		public override void InitDefaultValues()
		{
			this.ID = this.NewGuid();
			this.RevNum = 1;
			this.Reserved = 0;
			this.HasDefaultValue = 0;
			this.HasOnChangedEvent = 0;
			this.HasFilteringEvent = 0;
			this.IsPersonalData = 0;
		}
		
		/// <summary>
		/// The base form returns a new value from slSys.NewGuid as a string; overriding it lets
		/// InitDefaultValues assign IDs another way.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
		
	#endregion
	}
}
