/*
 * Builds the column schema of a wide DataTable with one row per string ID. Its column groups cover
 * period fields, three payroll code/description/number groups, person and employment data, two
 * company groups prefixed CMPS and CMPSPR, company columns, two currency groups, and trailing ID,
 * counters and comments. The parameterless constructor runs InitMetaData once. That method adds
 * every column in a fixed order and then makes ID the primary key. The serialization constructor
 * skips InitMetaData and takes its schema from the base. Only ID is enforced as required and
 * unique by ADO.NET itself; the other NotNull flags are extended-property metadata only.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	[Serializable()]
	public class vlPrintPayrollEntryDataTable : slDataTable{
		
		
		/// <summary>
		/// Builds the full schema at construction, so a table made this way already has every
		/// column and the ID key before any row is added.
		/// </summary>
		public vlPrintPayrollEntryDataTable() {
			this.InitMetaData();
		}

		/// <summary>
		/// Leaves InitMetaData uncalled, so the schema comes only from the base constructor's
		/// handling of the serialized info. Adding columns here as well would throw
		/// DuplicateNameException for any name the base already restored.
		/// </summary>
		public vlPrintPayrollEntryDataTable(SerializationInfo info, StreamingContext context):base(info,context){
			
		}
		
		/// <summary>
		/// Protected and non-virtual, so a subclass can call it but not replace it. Calling it a
		/// second time on the same instance throws DuplicateNameException at the first Columns.Add.
		/// </summary>
		protected void InitMetaData() {
			// A DataSet finds this table by this name, so lookups by that string stop working if
			// it changes.
			this.TableName = "vlPrintPayrollEntry";
#region Row Mapping Fields 
			// Columns are added in a fixed order, so each column's ordinal equals its position
			// below. For example, PERIODMONTH is ordinal 0 and PERIODYEAR is 1, and code that
			// reads by index depends on that order.
			DataColumn column;

			// PERIODMONTH and PERIODYEAR carry no NotNull flag and may be DBNull. The month is
			// Int16 and the year Int32, so assigning 40000 to the month fails conversion while the
			// year accepts it.
			column = new DataColumn("PERIODMONTH", typeof(Int16));
			this.Columns.Add(column);

			column = new DataColumn("PERIODYEAR", typeof(Int32));
			this.Columns.Add(column);

			// Unspecified mode serializes the DateTime without a time zone offset. The value is
			// therefore not shifted when the table is read back on a machine in another time zone.
			column = new DataColumn("PERIODDATEFROM", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			// The NotNull flag is an extended property for the dalretix layer; AllowDBNull stays
			// true, so ADO.NET itself still accepts a null here.
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// No expression or constraint relates the two period dates, so their order is not
			// checked by the schema.
			column = new DataColumn("PERIODDATETO", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// MaxLength 15 caps the string: assigning a 16-character code raises ArgumentException
			// instead of truncating it.
			column = new DataColumn("PAYROLLTYPECODE", typeof(System.String));
			column.MaxLength = 15;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// Descriptions are capped at 100 characters and, unlike the code before them, carry no
			// NotNull flag. A code with a DBNull description is therefore accepted.
			column = new DataColumn("PAYROLLTYPEDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			// Each of the three payroll code/description groups ends in a flagged Int16 column:
			// PAYROLLTYPEPTYPE here, then PAYROLLPROCESSPPROCESS and PAYROLLLEVELPLEVEL.
			column = new DataColumn("PAYROLLTYPEPTYPE", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PAYROLLPROCESSCODE", typeof(System.String));
			column.MaxLength = 15;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PAYROLLPROCESSDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("PAYROLLPROCESSPPROCESS", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PAYROLLLEVELCODE", typeof(System.String));
			column.MaxLength = 15;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PAYROLLLEVELDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("PAYROLLLEVELPLEVEL", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("ATTEMPT", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// PAYMENTDATE is one of three date columns with the NotNull flag, along with
			// PERIODDATEFROM and PERIODDATETO. The person and employment dates further down have
			// no flag.
			column = new DataColumn("PAYMENTDATE", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// CONTACTCODE allows 50 characters, more than the 15 used for the payroll codes above.
			// CONTRACTDESCR after it allows 255 and is optional.
			column = new DataColumn("CONTACTCODE", typeof(System.String));
			column.MaxLength = 50;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CONTRACTDESCR", typeof(System.String));
			column.MaxLength = 255;
			this.Columns.Add(column);

			// PERSONCODE, PERSONNAME and PERSONSURNAME are the only flagged PERSON columns. Every
			// later PERSON column, including the dates, may be DBNull.
			column = new DataColumn("PERSONCODE", typeof(System.String));
			column.MaxLength = 50;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PERSONNAME", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PERSONSURNAME", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PERSONTIN", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			// The four descriptions from COUNTRYDESCR to TAXOFFICEDESCR are optional 100-character
			// strings with no code columns beside them.
			column = new DataColumn("COUNTRYDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("PREFDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("REGIONDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("TAXOFFICEDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("PERSONIDENTITYCARD", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONIDENTITYISSUEAUTH", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("PERSONIDENTITYISSUEDATE", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(column);

			// These name columns are limited to 25 characters, tighter than the 100 used for
			// PERSONNAME and PERSONSURNAME. A 26-character value here is rejected with
			// ArgumentException.
			column = new DataColumn("PERSONFATHERSNAME", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONSPOUSENAME", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONMAIDENNAME", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONBIRTHPLACE", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("PERSONBIRTHDAY", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(column);

			column = new DataColumn("PERSONMOTHERNAME", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONPASSPORT", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONPASSPORTISSUEAUTH", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("PERSONPASSPORTISSUEDATE", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(column);

			column = new DataColumn("PERSONSTREET", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("PERSONSTREETNUMBER", typeof(System.String));
			column.MaxLength = 15;
			this.Columns.Add(column);

			column = new DataColumn("PERSONPOSTALCODE", typeof(System.String));
			column.MaxLength = 15;
			this.Columns.Add(column);

			// Phone, cell phone and fax fields take 25 characters and the email takes 50. They are
			// plain strings, so no format is checked by the schema.
			column = new DataColumn("PERSONPHONE1", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONPHONE2", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONCELLPHONE", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("PERSONEMAIL", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("PERSONFAX", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			// PERSONGENDER and PERSONMARITALSTATUS are nullable Int16 values, and the schema does
			// not limit them to any set of numbers.
			column = new DataColumn("PERSONGENDER", typeof(Int16));
			this.Columns.Add(column);

			column = new DataColumn("NATIONALITYDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CITIZENSHIPDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("PERSONMARITALSTATUS", typeof(Int16));
			this.Columns.Add(column);

			// EMPLCODE is flagged NotNull, but HIREDATE and EMPLENDDATE below are not, so a row
			// may leave either date as DBNull.
			column = new DataColumn("EMPLCODE", typeof(System.String));
			column.MaxLength = 50;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("EMPLDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("HIREDATE", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(column);

			column = new DataColumn("EMPLENDDATE", typeof(System.DateTime));
			column.DateTimeMode = DataSetDateTime.Unspecified;
			this.Columns.Add(column);

			column = new DataColumn("PLDESCRIPTION", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			// EMPLACTIVE and PARALLELEMPL are flagged Int16 columns rather than Boolean, so they
			// accept any value from -32768 to 32767, not just 0 and 1.
			column = new DataColumn("EMPLACTIVE", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("PARALLELEMPL", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("POSITIONDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("PAYMENTTERMDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			// EMPLSALARY is the only Decimal column in this table and has no NotNull flag, so
			// readers must test for DBNull before casting.
			column = new DataColumn("EMPLSALARY", typeof(System.Decimal));
			this.Columns.Add(column);

			column = new DataColumn("EMPLOYMENTMODELDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("PAYMENTKINDTYPE", typeof(Int16));
			this.Columns.Add(column);

			column = new DataColumn("PAYMENTKINDDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("BANKDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			// CMPSID and CMPSCOMPID, like COMPID, ID and ORGSTRCT further down, are strings with
			// no MaxLength set. MaxLength stays -1 for them, so their length is not limited.
			column = new DataColumn("CMPSID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CMPSCOMPID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRIMARY", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// CMPSCODE to CMPSCTRNDESCR form one group of code, description, contact and address
			// columns. Only the code and description in the group are flagged; the rest are
			// optional.
			column = new DataColumn("CMPSCODE", typeof(System.String));
			column.MaxLength = 15;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CMPSDESCR", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPHONE1", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPHONE2", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("CMPSFAX", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("CMPSEMAIL", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("CMPSURL", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("CMPSSTREET", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("CMPSSTRTNMBR", typeof(System.String));
			column.MaxLength = 15;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPOSTALCODE", typeof(System.String));
			column.MaxLength = 15;
			this.Columns.Add(column);

			column = new DataColumn("CMPSTAXODESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPROFDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CMPSREGNDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPREFDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CMPSCTRNDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			// COMPID, COMPANYCODE and COMPANYTITLE are flagged, while COMPDISTVTITLE, COMPTIN and
			// the two COMP descriptions are optional.
			column = new DataColumn("COMPID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("COMPANYCODE", typeof(System.String));
			column.MaxLength = 50;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("COMPANYTITLE", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("COMPDISTVTITLE", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("COMPTIN", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("COMPTAXODESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("COMPPROFDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			// The CMPSPR group mirrors CMPSCODE to CMPSCTRNDESCR column for column, with the same
			// lengths and the same flags.
			column = new DataColumn("CMPSPRCODE", typeof(System.String));
			column.MaxLength = 15;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRDESCR", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRPHONE1", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRPHONE2", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRFAX", typeof(System.String));
			column.MaxLength = 25;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPREMAIL", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRURL", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRSTREET", typeof(System.String));
			column.MaxLength = 50;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRSTRTNMBR", typeof(System.String));
			column.MaxLength = 15;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRPOSTALCODE", typeof(System.String));
			column.MaxLength = 15;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRTAXODESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRPROFDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRREGNDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRPREFDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("CMPSPRCTRNDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			// TRANSCURRSYMBOL allows only 5 characters, so a 6-character symbol raises
			// ArgumentException.
			column = new DataColumn("TRANSCURRSYMBOL", typeof(System.String));
			column.MaxLength = 5;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("TRANSCURRDESCR", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// These decimal-place counts are stored as Int16 only. The table's Decimal column
			// keeps whatever scale is assigned, regardless of these values.
			column = new DataColumn("TRANSCURRVALUEDECS", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("TRANSCURRPRICEDECS", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("BOOKCURRSYMBOL", typeof(System.String));
			column.MaxLength = 5;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("BOOKCURRDESCR", typeof(System.String));
			column.MaxLength = 100;
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("BOOKCURRVALUEDECS", typeof(Int16));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			// BOOKCURRPRICEDECS is the one column of the two currency groups without the NotNull
			// flag, while TRANSCURRPRICEDECS has it.
			column = new DataColumn("BOOKCURRPRICEDECS", typeof(Int16));
			this.Columns.Add(column);

			// ID is added after the currency columns, so the key is not at ordinal 0. Find it by
			// name or through PrimaryKey rather than by position.
			column = new DataColumn("ID", typeof(System.String));
			column.ExtendedProperties[slExtendedColumnProperties.Flags] = slExtendedColumnFlags.NotNull;
			this.Columns.Add(column);

			column = new DataColumn("SPECIALITYDESCR", typeof(System.String));
			column.MaxLength = 100;
			this.Columns.Add(column);

			column = new DataColumn("ROWNO", typeof(Int32));
			this.Columns.Add(column);

			column = new DataColumn("NUMOFROW", typeof(Int32));
			this.Columns.Add(column);

			// COMMENTS allows up to 1000 characters, the largest explicit limit in this table;
			// SEPECOMMENTS allows 255.
			column = new DataColumn("COMMENTS", typeof(System.String));
			column.MaxLength = 1000;
			this.Columns.Add(column);

			column = new DataColumn("SEPECOMMENTS", typeof(System.String));
			column.MaxLength = 255;
			this.Columns.Add(column);

			column = new DataColumn("ORGSTRCT", typeof(System.String));
			this.Columns.Add(column);

#endregion
#region Primary Key Mapping Fields

			// Making ID the primary key sets Unique and AllowDBNull false on it. Unlike the
			// flagged columns, a null or repeated ID is rejected by ADO.NET itself, with
			// NoNullAllowedException or ConstraintException.
			this.PrimaryKey = new DataColumn[] { 
							this.Columns["ID"] 
										};


#endregion

		}
	}

}
