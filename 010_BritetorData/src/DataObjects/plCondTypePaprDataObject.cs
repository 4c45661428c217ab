using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// The plCondTypePaprDataObject represents a data object for the plCondTypePapr table.
	/// </summary>
	public class plCondTypePaprDataObject : slDataObject
	{
		# region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="row">The value of the corresponding DataRow.</param>
		/// <param name="dataObjectContext">The data object context that this object belongs to.</param>
		public plCondTypePaprDataObject( DataRow row, slDataObjectContext dataObjectContext ) : base( row, dataObjectContext )
		{
		}

		# endregion

		# region Object Properties

		/// <summary>
		/// Reads or writes the value of the <c>plID</c> field of the Data Provider Layer's plCondTypePapr Data Table.
		/// </summary>
		public string ID
		{
			get { return GetRawValue<string>( "plID" ); }
			set { SetRawValueString( "plID", "ID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plPacnID</c> field of the Data Provider Layer's plCondTypePapr Data Table.
		/// </summary>
		public string PacnID
		{
			get { return GetRawValue<string>( "plPacnID" ); }
			set { SetRawValueString( "plPacnID", "PacnID", value ); }
		}
		
		/// <summary>
		/// Reads or writes the value of the <c>plPaprID</c> field of the Data Provider Layer's plCondTypePapr Data Table.
		/// </summary>
		public string PaprID
		{
			get { return GetRawValue<string>( "plPaprID" ); }
			set { SetRawValueString( "plPaprID", "PaprID", value ); }
		}
		
		# endregion

		# region Validation Rules

		/// <summary>
		/// Each link row needs all three keys, so every key has its own null check below.
		/// </summary>
		private bool CheckNull_ID()
		{
			return ID != null;
		}

		private bool CheckNull_PacnID()
		{
			return PacnID != null;
		}

		private bool CheckNull_PaprID()
		{
			return PaprID != null;
		}


		/// <summary>
		/// Implementation of the validation scheme for plCondTypePapr.
		/// </summary>
		protected override List<slRule> CreateRules()
		{
			List<slRule> rules = base.CreateRules();
			// Rules are added after the base rules, so base validation stays in force and these
			// only extend it.
			rules.Add( new SimpleRule( "ID", "ID cannot be null", CheckNull_ID ) );
			rules.Add( new SimpleRule( "PacnID", "Payroll condition cannot be null", CheckNull_PacnID ) );
			// The link joins a payroll condition to a payroll process; a row missing either side
			// fails validation.
			rules.Add( new SimpleRule( "PaprID", "Payroll process cannot be null", CheckNull_PaprID ) );
			return rules;
		}
		# endregion

		# region Default Values

		/// <summary>
		/// Sets the values assigned by default when an object is created through code.
		/// </summary>
		public override void InitDefaultValues()
		{
			// Only the ID gets a default; PacnID and PaprID stay null until the caller sets them,
			// so a new link fails validation until both are filled.
			ID = NewGuid();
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
