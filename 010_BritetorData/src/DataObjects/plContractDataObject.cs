using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// The plContractDataObject represents a data object for the plContract table.
	/// </summary>
	public class plContractDataObject : slDataObject
	{
		# region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="row">The value of the corresponding DataRow.</param>
		/// <param name="dataObjectContext">The data object context that this object belongs to.</param>
		public plContractDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
		{
		}

		# endregion

		# region Object Properties

		/// <summary>
		/// Reads or writes the value of the <c>plID</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public string ID
		{
			get { return GetRawValue<string>( "plID" ); }
			set { SetRawValueString( "plID", "ID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plRevNum</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public Int32? RevNum
		{
			get { return GetRawValue<Int32?>( "plRevNum" ); }
			set { SetRawValueNullable<Int32>( "plRevNum", "RevNum", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plCode</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public string Code
		{
			get { return GetRawValue<string>( "plCode" ); }
			set { SetRawValueString( "plCode", "Code", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plDescription</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public string Description
		{
			get { return GetRawValue<string>( "plDescription" ); }
			set { SetRawValueString( "plDescription", "Description", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plComment</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public string Comment
		{
			get { return GetRawValue<string>( "plComment" ); }
			set { SetRawValueString( "plComment", "Comment", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plReserved</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public Int16? Reserved
		{
			get { return GetRawValue<Int16?>( "plReserved" ); }
			set { SetRawValueNullable<Int16>( "plReserved", "Reserved", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plPakiID</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public string PakiID
		{
			get { return GetRawValue<string>( "plPakiID" ); }
			set { SetRawValueString( "plPakiID", "PakiID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plAggrID</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public string AggrID
		{
			get { return GetRawValue<string>( "plAggrID" ); }
			set { SetRawValueString( "plAggrID", "AggrID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plAgspID</c> field of the Data Provider Layer's plContract Data Table.
		/// </summary>
		public string AgspID
		{
			get { return GetRawValue<string>( "plAgspID" ); }
			set { SetRawValueString( "plAgspID", "AgspID", value ); }
		}
		
		/// <summary>
		/// Built on first read and then reused, so every caller sees the same collection instance
		/// for this contract.
		/// </summary>
		private plContractSetOfRuleCollection _SetOfRules = null;
		
		/// <summary>
		/// Reads the collection of SetOfRules data objects related to this object.
		/// </summary>
		[slTypedCollection( typeof( plContractSetOfRuleDataObject ) )]
		public plContractSetOfRuleCollection SetOfRules
		{
			get
			{
				if( _SetOfRules == null )
				{
					_SetOfRules = new plContractSetOfRuleCollection();
					// Parent, relation and context must be set before the collection is handed
					// out; the relation name links this contract's plID to plCoctID on the
					// rule-set rows.
					_SetOfRules.ParentObject = this;
					// This string must match the relation name exactly, since it is the only link
					// between the two tables kept here.
					_SetOfRules.RelationName = "plContractplIDToplContractSetOfRuleplCoctIDRel";
					_SetOfRules.DataObjectContext = this.DataObjectContext;
				}

				return _SetOfRules;
			}
		}
		/// <summary>
		/// Built on first read and then reused, so all callers share one history collection per
		/// contract.
		/// </summary>
		private plHistoricCollection _HistoricData = null;
		
		/// <summary>
		/// Reads the collection of HistoricData data objects related to this object.
		/// </summary>
		[slTypedCollection( typeof( plHistoricDataObject ) )]
		public plHistoricCollection HistoricData
		{
			get
			{
				if( _HistoricData == null )
				{
					_HistoricData = new plHistoricCollection();
					_HistoricData.ParentObject = this;
					// Links this contract's plID to plEntityID on the history rows; renaming
					// either side needs this string changed too.
					_HistoricData.RelationName = "plContractplIDToplHistoricplEntityIDRel";
					_HistoricData.DataObjectContext = this.DataObjectContext;
				}

				return _HistoricData;
			}
		}
		
		# endregion

		# region Validation Rules

		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_RevNum()
		{
			return RevNum != null;
		}

		private bool CheckNull_Code()
		{
			return Code != null;
		}

		private bool CheckNull_Comment()
		{
			return Comment != null;
		}

		/// <summary>
		/// The Int16? is widened to int? only for the null test; the result is the same as testing
		/// Reserved directly.
		/// </summary>
		private bool CheckNull_Reserved()
		{
			return (int?)Reserved != null;
		}

		/// <summary>
		/// A null Code passes this size check; the separate null rule is what reports a missing
		/// Code, so each failure gives its own message.
		/// </summary>
		private bool CheckSize_Code()
		{
			return Code == null || Code.Length <= 50;
		}

		private bool CheckSize_Description()
		{
			// Description has a length limit but no null rule, so an empty or missing description
			// is accepted.
			return Description == null || Description.Length <= 255;
		}

		private bool CheckSize_Comment()
		{
			// Comment must be present yet may be at most 255 characters, so an empty string passes
			// both rules.
			return Comment == null || Comment.Length <= 255;
		}


		/// <summary>
		/// Implementation of the validation scheme for plContract.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			rules.Add( new SimpleRule( "ID", "ID cannot be null", CheckNull_ID ) );
			rules.Add( new SimpleRule( "RevNum", "Revision number cannot be null", CheckNull_RevNum ) );
			rules.Add( new SimpleRule( "Code", "Code cannot be null", CheckNull_Code ) );
			// Comment has no default value, so a contract created through code fails this rule
			// until a comment is set.
			rules.Add( new SimpleRule( "Comment", "Comment cannot be null", CheckNull_Comment ) );
			rules.Add( new SimpleRule( "Reserved", "Reserved cannot be null", CheckNull_Reserved ) );
			// Code has two rules on the same property: one for null and one for length, up to 50
			// characters.
			rules.Add( new SimpleRule( "Code", "Code exceeds the maximum length assigned", CheckSize_Code ) );
			rules.Add( new SimpleRule( "Description", "Description exceeds the maximum length assigned", CheckSize_Description ) );
			rules.Add( new SimpleRule( "Comment", "Comment exceeds the maximum length assigned", CheckSize_Comment ) );
			return rules;
		}
		# endregion

		# region Default Values

		/// <summary>
		/// Sets the values assigned by default when an object is created through code.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			// New contracts start at revision 1 and Reserved at 0, which satisfies both of their
			// null rules.
			RevNum = 1;
			Reserved = 0;
		}
		# endregion

		# region Methods

		/// <summary>
		/// This method is called when the <c>ID</c> property is null and a value is required for the <c>ID</c> property.
		/// It creates a new string with the value of a new Guid. You can override this method to provide a new custom
		/// value for the <c>ID</c> property.
		/// </summary>
		public virtual string NewGuid()
		{
			// Each call returns a fresh value, so two objects created in a row never share an ID
			// through this default.
			return slSys.NewGuid().ToString();
		}

		# endregion

	}
}
