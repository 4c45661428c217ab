/*
 * Logs a shared SAS session into the "SEN" application server using settings read from XML, and
 * builds a SQL Server connection for a mobile database. The three login methods share the static
 * SasSession and Flag. Each one resets Flag and ErrorMessage and reads connection values. It then
 * sets the session's host, port, user, password and timeout, creates a remote TSenApplication
 * object, calls its login method, and makes four SetVariable calls. It returns false if any step
 * inside its try block throws. MobileConnection reads a separate table from the same XML file and
 * returns an unopened SqlConnection, or null on any failure.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Windows.Forms;

namespace SelreRa
{
	/// <summary>Module Connection</summary>
	internal static class Connection
	{
		/// <summary>
		/// Result of the most recent login attempt, shared by all three login methods; each sets it
		/// true on entry and false in its catch before returning it.
		/// </summary>
		internal static bool Flag;
		// ' True if Connection succeeds

		internal static bool Busy;
		// ' True if Connection needs time to load

		internal static SasClient.SacSessionX SasSession = new SasClient.SacSessionX();
		// SAS Session

		internal static string ConnectionSettingsFile = Application.StartupPath + @"/Xmls/SenConnection.xml";
		internal static string SettingsFile = Application.StartupPath + @"/Settings.xml";
		/// <summary>Connection String</summary>
		internal static System.Data.DataSet DataCS = new System.Data.DataSet();
		/// <summary>Data String</summary>
		internal static System.Data.DataSet DataDS = new System.Data.DataSet();
		/// <summary>
		/// Cleared at the start of each login method.
		/// </summary>
		internal static string ErrorMessage = string.Empty;

		// Function to log in SAS
		internal static bool LogInSAS()
		{
			// Reset first so a failure from an earlier call does not carry over into this one.
			Flag = true;
			ErrorMessage = string.Empty;
			// The file is opened and parsed before the try block, so a missing or malformed
			// Connection.xml throws to the caller instead of returning false.
			var Reader = System.Xml.XmlReader.Create(Application.StartupPath + @"\Xmls\Connection.xml", new System.Xml.XmlReaderSettings());
			var ConnetionCredentials = new System.Data.DataSet();
			ConnetionCredentials.ReadXml(Reader);
			var ConnectionTable = new System.Data.DataTable();
			// If the XML has no SENConnection element, the table is null; the first Rows access
			// below then throws inside the try, and the method returns false. An empty table fails
			// the same way at Rows[0].
			ConnectionTable = ConnetionCredentials.Tables["SENConnection"];
			try
			{
				SasSession.Host = Conversions.ToString(ConnectionTable.Rows[0]["Host"]);
				// A value of "8080" converts to 8080; a non-numeric value throws and is caught,
				// which makes the method return false.
				SasSession.Port = Conversions.ToInteger(ConnectionTable.Rows[0]["Port"]);
				SasSession.Application = "SEN";
				SasSession.LoadBalanced = false;
				SasSession.User = Conversions.ToString(ConnectionTable.Rows[0]["Username"]);
				SasSession.Pass = Conversions.ToString(ConnectionTable.Rows[0]["Password"]);
				SasSession.Timeout = 900;
				SasSession.active = true;
				SasClient.SacObjectX ApplicationObject;
				var KbmObject = (SasClient.kbm)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("0FDD136F-9827-4531-9AEA-511EF5502E36")));
				// Login arguments in order: user, password, the row's Alias, and two empty
				// strings.
				object[] TSenApplication = new object[] { SasSession.User, SasSession.Pass, ConnectionTable.Rows[0]["Alias"], "", "" };
				// Each SetVariable argument is a two-element array holding the variable name and
				// then its value.
				string[] CompanyCode = new string[] { "CMPCODE", Conversions.ToString(ConnectionTable.Rows[0]["Company"]) };
				// FIYDATE and WORKINGDATE both take the local time at the moment these arrays are
				// built, not the time of the calls.
				object[] FiyDate = new object[] { "FIYDATE", DateAndTime.Now };
				string[] WarehouseID = new string[] { "WRHID", Conversions.ToString(ConnectionTable.Rows[0]["Warehouse"]) };
				object[] WorkDate = new object[] { "WORKINGDATE", DateAndTime.Now };
				ApplicationObject = SasSession.CreateObject("TSenApplication", false);
				// Login runs before the SetVariable calls; they follow in the order company,
				// fiscal date, warehouse, working date.
				ApplicationObject.Call("ISenApplication_Login", TSenApplication);
				ApplicationObject.Call("ISenApplication_SetVariable", CompanyCode);
				ApplicationObject.Call("ISenApplication_SetVariable", FiyDate);
				ApplicationObject.Call("ISenApplication_SetVariable", WarehouseID);
				ApplicationObject.Call("ISenApplication_SetVariable", WorkDate);
				Console.WriteLine("Συνδεδεμένο");
				Reader.Dispose();
			}
			catch (Exception ex)
			{
				Exception Ex = ex;
				Console.WriteLine(Ex);
				Console.WriteLine("--------------------------------------");
				Console.WriteLine(Ex);
				Console.WriteLine("--------------------------------------");
				Flag = false;
				// Of the login methods, only this one also records the failure through SetError,
				// passing a label, the full exception text and the message.
				SetError.NewError("AΣυνδεδεμένο", Ex.ToString() ?? "", Ex.Message);
				Reader.Dispose();
			}

			return Flag;
		}

		/// <summary>Connects To SAS Application Server</summary>
		internal static bool ConnectSAS(string Username, string Password)
		{
			Flag = true;
			ErrorMessage = string.Empty;
			var Reader = System.Xml.XmlReader.Create(Application.StartupPath + @"\Xmls\Connection.xml", new System.Xml.XmlReaderSettings());
			var ConnetionCredentials = new System.Data.DataSet();
			ConnetionCredentials.ReadXml(Reader);
			var ConnectionTable = new System.Data.DataTable();
			ConnectionTable = ConnetionCredentials.Tables["SENConnection"];
			try
			{
				SasSession.Host = Conversions.ToString(ConnectionTable.Rows[0]["Host"]);
				SasSession.Port = Conversions.ToInteger(ConnectionTable.Rows[0]["Port"]);
				SasSession.Application = "SEN";
				SasSession.LoadBalanced = false;
				SasSession.User = Conversions.ToString(ConnectionTable.Rows[0]["Username"]);
				SasSession.Pass = Conversions.ToString(ConnectionTable.Rows[0]["Password"]);
				SasSession.Timeout = 900;
				SasSession.active = true;
				SasClient.SacObjectX ApplicationObject;
				object[] TSenApplication = new object[] { SasSession.User, SasSession.Pass, ConnectionTable.Rows[0]["Alias"], "", "" };
				string[] CompanyCode = new string[] { "CMPCODE", Conversions.ToString(ConnectionTable.Rows[0]["Company"]) };
				object[] FiyDate = new object[] { "FIYDATE", DateAndTime.Now };
				string[] WarehouseID = new string[] { "WRHID", Conversions.ToString(ConnectionTable.Rows[0]["Warehouse"]) };
				object[] WorkDate = new object[] { "WORKINGDATE", DateAndTime.Now };
				ApplicationObject = SasSession.CreateObject("TSenApplication", false);
				ApplicationObject.Call("ISenApplication_Login", TSenApplication);
				ApplicationObject.Call("ISenApplication_SetVariable", CompanyCode);
				ApplicationObject.Call("ISenApplication_SetVariable", FiyDate);
				ApplicationObject.Call("ISenApplication_SetVariable", WarehouseID);
				ApplicationObject.Call("ISenApplication_SetVariable", WorkDate);
				Console.WriteLine("Συνδεδεμένο");
				Reader.Dispose();
			}
			catch (Exception ex)
			{
				Exception Ex = ex;
				// Carriage returns are stripped from the message before printing, so "A\r\nB"
				// prints as "A\nB".
				Console.WriteLine(Strings.Replace(Ex.Message, "\r", string.Empty));
				Console.WriteLine("--------------------------------------");
				Console.WriteLine(Ex);
				Console.WriteLine("--------------------------------------");
				Flag = false;
				Reader.Dispose();
			}

			return Flag;
		}

		/// <summary>Connects To SAS Application Server 2</summary>
		internal static bool ConnectSAS2(string Username, string Password)
		{
			Flag = true;
			ErrorMessage = string.Empty;
			var conSenData = new System.Data.DataTable();
			// Reads the settings file into a table; this also runs outside the try, so read
			// failures reach the caller.
			conSenData.ReadXml(ConnectionSettingsFile);
			try
			{
				SasSession.Host = Conversions.ToString(conSenData.Rows[0]["Host"]);
				SasSession.Port = Conversions.ToInteger(conSenData.Rows[0]["Port"]);
				SasSession.Application = "SEN";
				SasSession.LoadBalanced = false;
				// Unlike the other two methods, the credentials come from the caller rather than
				// from the XML.
				SasSession.User = Username;
				SasSession.Pass = Password;
				SasSession.Timeout = 900;
				SasSession.active = true;
				SasClient.SacObjectX ApplicationObject;
				object[] TSenApplication = new object[] { SasSession.User, SasSession.Pass, conSenData.Rows[0]["Alias"], "", "" };
				// Company and warehouse are fixed at "002" and "1" here instead of being read from
				// settings.
				string[] CompanyCode = new string[] { "CMPCODE", "002" };
				object[] FiyDate = new object[] { "FIYDATE", DateAndTime.Now };
				string[] WarehouseID = new string[] { "WRHID", "1" };
				object[] WorkDate = new object[] { "WORKINGDATE", DateAndTime.Now };
				ApplicationObject = SasSession.CreateObject("TSenApplication", false);
				ApplicationObject.Call("ISenApplication_Login", TSenApplication);
				ApplicationObject.Call("ISenApplication_SetVariable", CompanyCode);
				ApplicationObject.Call("ISenApplication_SetVariable", FiyDate);
				ApplicationObject.Call("ISenApplication_SetVariable", WarehouseID);
				ApplicationObject.Call("ISenApplication_SetVariable", WorkDate);
				// The Reader-based file handling of the other methods is absent here; the
				// DataTable reads the file directly.
				Console.WriteLine("Συνδεδεμένο");
			}
			catch (Exception ex)
			{
				Exception Ex = ex;
				Console.WriteLine(Strings.Replace(Ex.Message, "\r", string.Empty));
				Console.WriteLine("--------------------------------------");
				Console.WriteLine(Ex);
				Console.WriteLine("--------------------------------------");
				Flag = false;
			}

			return Flag;
		}

		/// <summary>Connection to the mobile database server.</summary>
		internal static System.Data.SqlClient.SqlConnection MobileConnection()
		{
			System.Data.SqlClient.SqlConnection MobileConn = null;
			try
			{
				// Everything, including the file read, sits inside the try, so any failure yields
				// a null return rather than an exception.
				var Reader = System.Xml.XmlReader.Create(Application.StartupPath + @"\Xmls\Connection.xml", new System.Xml.XmlReaderSettings());
				var ConnetionCredentials = new System.Data.DataSet();
				ConnetionCredentials.ReadXml(Reader);
				var ConnectionTable = new System.Data.DataTable();
				ConnectionTable = ConnetionCredentials.Tables["MobileConnection"];
				var r = ConnectionTable.Rows[0];
				// Logs the connection target with the password masked, so the password itself is
				// not printed.
				Console.WriteLine("Data Source=" + r["DataSource"].ToString() + ";Initial Catalog=" + r["InitialCatalog"].ToString() + ";User ID=" + r["UserID"].ToString() + ";Password=****;");
				// The connection is only constructed, not opened; the caller must open it and
				// dispose of it.
				MobileConn = new System.Data.SqlClient.SqlConnection("Data Source=" + r["DataSource"].ToString() + ";Initial Catalog=" + r["InitialCatalog"].ToString() + ";User ID=" + r["UserID"].ToString() + ";Password=" + r["Password"].ToString() + ";");
			}
			catch (Exception ex)
			{
				Exception Ex = ex;
				Console.WriteLine("--------------------------------------");
				Console.WriteLine(Ex);
				Console.WriteLine("--------------------------------------");
				MobileConn = null;
			}

			// Null signals failure, so callers must check for it before use.
			return MobileConn;
		}
	}
}
