/*
 * Pushes records from local DataSets and DataRows to a remote session held in
 * Connection.SasSession, reads user rows back, and records any failure in an SQL table. Each
 * Entities operation runs the same cycle: connect if the session is inactive, create a server
 * object by name, load its metadata packet into a kbm, insert and fill a record, call
 * ISenDataBroker_ApplyUpdates, then set the session inactive. CreateCustomer chains two such
 * cycles and feeds the keys returned by the first into the second. Failures in Entities and
 * SenUserLogin go through SetError.NewError, which writes one row per failure through
 * Connection.MobileConnection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.VisualBasic.CompilerServices;
using SasClient;

namespace SelreRa
{
    /// <summary>
    /// Results from the server are read back by position from the array that
    /// ISenDataBroker_ApplyUpdates returns. Element 1 is the success flag, and element 2 is the
    /// applied packet that holds the stored keys.
    /// </summary>
    public class Entities
    {
        /// <summary>
        /// Set at the start of each operation and cleared after its try/catch. While it is true,
        /// each public method skips all work and returns its default result, false or 0.
        /// </summary>
        private bool Busy;

        public Entities()
        {
        }

        /// <summary>
        /// Inserts one stock item code record built from the ItemID, BarCode and Items columns of
        /// the row. Returns true only when element 1 of the ApplyUpdates result equals true. A busy
        /// instance, an exception or a false flag all return false.
        /// </summary>
        public bool SendBarcode(DataRow Barcode, string Username, string Password)
        {
            bool flag = false;

            if (!this.Busy)
            {
                this.Busy = true;
                // Reset at the start of every attempt, so a message from an earlier call does not
                // carry over into this one.
                Connection.ErrorMessage = string.Empty;
                try
                {
                    // Connects with the caller's credentials only when the shared session is
                    // inactive. An already active session is reused as it is.
                    if (!Connection.SasSession.active)
                    {
                        Connection.ConnectSAS(Username, Password);
                    }
                    SacObjectX sacObjectX = ((ISacSession)Connection.SasSession).CreateObject("TStockItemCodeSrv", false);
                    // Element 0 of the GetMetaData result is taken as the packet that describes
                    // the record layout, and the new record is inserted into that packet.
                    object objectValue = NewLateBinding.LateIndexGet(sacObjectX.Call("ISenDataBroker_GetMetaData", new object[] { "", "", 0 }), new object[] { 0 }, null);
                    kbm kbm = new kbm
                    {
                        DataPacket = objectValue
                    };
                    kbm.Insert();
                    kbm["MCIID"].Value = Barcode["ItemID"].ToString();
                    kbm["CODCODE"].Value = Barcode["BarCode"].ToString();
                    Console.WriteLine("STCQTY:" + Barcode["Items"].ToString());
                    kbm["STCQTY"].Value = Barcode["Items"].ToString();
                    // As in the create methods, element 1 of the ApplyUpdates result is the success flag.
                    object objectValue1 = sacObjectX.Call("ISenDataBroker_ApplyUpdates", new object[] { kbm.DataPacket, "", false, true, "" });
                    // The session is set inactive before the result is inspected, so the next call
                    // has to reconnect. The flag is read afterwards from the array that was
                    // already returned.
                    if (Connection.SasSession.active)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine("1" + Conversions.ToString(Connection.SasSession.active));
                    }
                    flag = Operators.ConditionalCompareObjectEqual(NewLateBinding.LateIndexGet(objectValue1, new object[] { 1 }, null), true, false);
                }
                catch (Exception exception)
                {
                    SetError.NewError("Send Barcodes", "Username:" + Username + ", " + exception.ToString(), exception.Message);
                    Console.WriteLine(exception);

                    // The catch repeats the session shutdown, so a failed call also leaves the
                    // session inactive for the next call.
                    if (Connection.SasSession.active)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine("1" + Conversions.ToString(Connection.SasSession.active));
                    }
                    flag = false;
                }
                this.Busy = false;
            }
            // Logged on every path, including when the work was skipped because Busy was set.
            Console.WriteLine("Barcode Finished");
            return flag;
        }

        /// <summary>
        /// Creates one stock item from row 0 of the table named Item and returns the MCIID the
        /// server assigned. It returns 0 when busy, on an exception, or when ApplyUpdates reports
        /// false. A missing or empty Item table throws inside the try and is logged as a Create
        /// Item error.
        /// </summary>
        public long CreateItem(DataSet Item, string Username, string Password)
        {
            long mciId = 0;

            if (!this.Busy)
            {
                this.Busy = true;
                Connection.ErrorMessage = string.Empty;
                try
                {
                    if (!Connection.SasSession.active)
                    {
                        Connection.ConnectSAS(Username, Password);
                    }
                    SacObjectX sacObjectX = ((ISacSession)Connection.SasSession).CreateObject("TStockItemSrv", false);
                    object objectValue = NewLateBinding.LateIndexGet(sacObjectX.Call("ISenDataBroker_GetMetaData", new object[] { "", "", 0 }), new object[] { 0 }, null);
                    kbm kbm = new kbm
                    {
                        DataPacket = objectValue
                    };
                    kbm.Insert();
                    // This is a placeholder key, replaced by the server-assigned MCIID that is
                    // read back below.
                    kbm["MCIID"].Value = -1001;
                    kbm["CODCODE"].Value = Item.Tables["Item"].Rows[0]["Codecode"].ToString();
                    kbm["ITMNAME"].Value = Item.Tables["Item"].Rows[0]["Description"].ToString();
                    kbm["ACACODESALES"].Value = Item.Tables["Item"].Rows[0]["ACACODESALES"].ToString();
                    kbm["ITPGROSSPRICE"].Value = Item.Tables["Item"].Rows[0]["Price"].ToString();
                    kbm["VATID"].Value = Item.Tables["Item"].Rows[0]["VATID"].ToString();
                    // Every created item is marked active, whatever the input holds.
                    kbm["ITMACTIVE"].Value = 1;
                    kbm["UNIIDA"].Value = Item.Tables["Item"].Rows[0]["UNIIDA"].ToString();
                    // kbm1 is filled only from element 2 of a successful result, so the MCIID read
                    // from it is the stored key and not the -1001 placeholder.
                    kbm kbm1 = new kbm();
                    object objectValue1 = sacObjectX.Call("ISenDataBroker_ApplyUpdates", new object[] { kbm.DataPacket, "", true });
                    // Element 1 of the ApplyUpdates result is compared with true, and element 2
                    // holds the applied packet with the real keys. If element 1 is not true, mciId
                    // stays 0 and 0 is returned without an error record.
                    if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateIndexGet(objectValue1, new object[] { 1 }, null), true, false))
                    {
                        kbm1.DataPacket = NewLateBinding.LateIndexGet(objectValue1, new object[] { 2 }, null);
                        // If the value cannot be converted, Conversions.ToLong throws. The catch
                        // then handles it, and the method still returns 0.
                        mciId = Conversions.ToLong(kbm1["MCIID"].Value);
                    }
                    Console.WriteLine("MCIID:" + Conversions.ToString(mciId));
                    if (Connection.SasSession.active)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine("1" + Conversions.ToString(Connection.SasSession.active));
                    }
                    // Flag records only that no exception occurred. It is set to true even when
                    // mciId stayed 0 because the server reported false.
                    Connection.Flag = true;
                }
                catch (Exception exception)
                {
                    SetError.NewError("Create Item", "Username:" + Username + ", " + exception.ToString(), exception.Message);
                    Console.WriteLine(exception);
                    if (Connection.SasSession.active)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine("1" + Conversions.ToString(Connection.SasSession.active));
                    }
                    Connection.Flag = false;
                }
                this.Busy = false;
            }
            Console.WriteLine("Create Item Finished");
            return mciId;
        }

        /// <summary>
        /// Creates a legal entity with its addresses, then a customer linked to it, and returns the
        /// customer's TRAID. The customer step runs only if the entity's ApplyUpdates reports true.
        /// So 0 comes back when busy, on an exception, or when either apply reports false; in the
        /// last case the entity's packet has already been sent.
        /// </summary>
        public long CreateCustomer(DataSet Customer, string Username, string Password, string CurID)
        {
            long leeId = 0;
            long mainAddressId = 0;
            long traId = 0;
            if (!this.Busy)
            {
                this.Busy = true;
                Connection.ErrorMessage = string.Empty;
                try
                {
                    if (!Connection.SasSession.active)
                    {
                        Connection.ConnectSAS(Username, Password);
                    }
                    SacObjectX sacObjectX = ((ISacSession)Connection.SasSession).CreateObject("TLegalEntitySrv", false);
                    object objectValue = NewLateBinding.LateIndexGet(sacObjectX.Call("ISenDataBroker_GetMetaData", new object[] { "", "", 0 }), new object[] { 0 }, null);
                    kbm kbm = new kbm
                    {
                        DataPacket = objectValue
                    };
                    kbm.Insert();
                    // -1001 marks the entity as a new record. Its real LEEID is read from the
                    // returned packet further down.
                    kbm["LEEID"].Value = -1001;
                    kbm["LEENAME"].Value = Customer.Tables["Customer"].Rows[0]["NAME"].ToString();
                    // CODE1 is used when it is non-empty, otherwise CODE. The chosen value is also
                    // reused as TRACODE below, so the entity and the customer share one code.
                    object entityCode = (Customer.Tables["Customer"].Rows[0]["CODE1"].ToString().Length <= 0) ? Customer.Tables["Customer"].Rows[0]["CODE"].ToString() : Customer.Tables["Customer"].Rows[0]["CODE1"].ToString();
                    kbm["LEECODE"].Value = entityCode;
                    kbm["LEEAFM"].Value = Customer.Tables["Customer"].Rows[0]["TAXCODE"].ToString();
                    kbm["LEEMEMO"].Value = Customer.Tables["Customer"].Rows[0]["NOTES"].ToString();
                    // TXOCODE and PRFID are set only when the source text is not blank. Blank
                    // input leaves the packet's value for those fields untouched.
                    if (!string.IsNullOrWhiteSpace(Customer.Tables["Customer"].Rows[0]["TXOCODE"].ToString()))
                    {
                        kbm["TXOCODE"].Value = Customer.Tables["Customer"].Rows[0]["TXOCODE"].ToString();
                    }
                    if (!string.IsNullOrWhiteSpace(Customer.Tables["Customer"].Rows[0]["PRFID"].ToString()))
                    {
                        kbm["PRFID"].Value = Customer.Tables["Customer"].Rows[0]["PRFID"].ToString();
                    }
                    // Address rows are walked with a 1-based counter i. Each pass reads row i - 1
                    // and gives that address the placeholder -1000 - i, so two rows get -1001 and
                    // -1002. The checked arithmetic throws OverflowException instead of wrapping,
                    // and the catch below handles it.
                    int count = Customer.Tables["Address"].Rows.Count;
                    for (int i = 1; i <= count; i = checked(i + 1))
                    {
                        kbm.Detail("AddressSrv").Insert();
                        // ADRIDMAIN is overwritten on each pass, so the last address becomes the
                        // main one: with three rows it ends at -1003. With no Address rows it is
                        // never set.
                        kbm["ADRIDMAIN"].Value = checked(-1000 - i);
                        kbm.Detail("AddressSrv")["ADRID"].Value = checked(-1000 - i);
                        kbm.Detail("AddressSrv")["ADRCODE"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["CODE"].ToString();
                        kbm.Detail("AddressSrv")["ISOFFICE"].Value = 1;
                        kbm.Detail("AddressSrv")["ADRSTREET"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["ADDRESS"].ToString();
                        // An empty NOTES value, including DBNull, which converts to an empty
                        // string, is replaced with "-".
                        if (Customer.Tables["Address"].Rows[checked(i - 1)]["NOTES"].ToString().Length <= 0)
                        {
                            kbm.Detail("AddressSrv")["ADRDESCRIPTION"].Value = "-";
                        }
                        else
                        {
                            kbm.Detail("AddressSrv")["ADRDESCRIPTION"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["NOTES"].ToString();
                        }
                        kbm.Detail("AddressSrv")["ADRZIPCODE"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["ZIP"].ToString();
                        kbm.Detail("AddressSrv")["ADRDISTRICT"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["AREA"].ToString();
                        kbm.Detail("AddressSrv")["ADRNUMBER"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["STREETNUMBER"].ToString();
                        kbm.Detail("AddressSrv")["ADREBOOKNO"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["BranchNumber"].ToString();
                        kbm.Detail("AddressSrv")["ADRCITY"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["CITY"].ToString();
                        kbm.Detail("AddressSrv")["ADRPHONE1"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["TEL"].ToString();
                        kbm.Detail("AddressSrv")["ADRPHONE2"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["TEL1"].ToString();
                        kbm.Detail("AddressSrv")["ADRFAX"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["FAX"].ToString();
                        kbm.Detail("AddressSrv")["ADREMAIL"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["EMAIL"].ToString();
                        // The WEB column is stored in the ADRTELEX field.
                        kbm.Detail("AddressSrv")["ADRTELEX"].Value = Customer.Tables["Address"].Rows[checked(i - 1)]["WEB"].ToString();
                    }
                    object objectValue2 = sacObjectX.Call("ISenDataBroker_ApplyUpdates", new object[] { kbm.DataPacket, "", true });
                    // kbm1 receives element 2 of the entity result. Both the entity key and the
                    // resolved main address key are read from it.
                    kbm kbm1 = new kbm();
                    if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateIndexGet(objectValue2, new object[] { 1 }, null), true, false))
                    {
                        kbm1.DataPacket = NewLateBinding.LateIndexGet(objectValue2, new object[] { 2 }, null);
                        leeId = Conversions.ToLong(kbm1["LEEID"].Value);
                        // This is the server-assigned main address key that replaced the negative
                        // placeholder. It is copied to the customer below.
                        mainAddressId = Conversions.ToLong(kbm1["ADRIDMAIN"].Value);
                        // A second server object is created on the same session, which is still
                        // active at this point.
                        SacObjectX sacObjectX1 = ((ISacSession)Connection.SasSession).CreateObject("TCustomerSrv", false);
                        object objectValue3 = NewLateBinding.LateIndexGet(sacObjectX1.Call("ISenDataBroker_GetMetaData", new object[] { "", "", 0 }), new object[] { 0 }, null);
                        kbm kbm2 = new kbm
                        {
                            DataPacket = objectValue3
                        };
                        kbm2.Insert();
                        kbm2["TRAID"].Value = -1001;
                        kbm2["CURID"].Value = CurID;
                        kbm2["LEEID"].Value = leeId;
                        // TRACODE reuses the code picked for LEECODE above, so the entity and the
                        // customer carry the same code.
                        kbm2["TRACODE"].Value = entityCode;
                        kbm2["TRAACTIVE"].Value = 1;
                        kbm2["ADRIDMAIN"].Value = mainAddressId;
                        // TAXLEVEL is assigned as the raw column value and not as text, unlike the
                        // other fields.
                        kbm2["CUSVATSTATUS"].Value = Customer.Tables["Customer"].Rows[0]["TAXLEVEL"];
                        // Only the exact string 3 sets VELID to -1. Values such as " 3" or "03"
                        // fail the ordinal comparison and leave VELID unset.
                        if (string.CompareOrdinal(Customer.Tables["Customer"].Rows[0]["TAXLEVEL"].ToString(), "3") == 0)
                        {
                            kbm2["VELID"].Value = -1;
                        }
                        // Post completes the inserted customer record in the packet before the
                        // packet is sent. The entity packet above is sent without this call.
                        kbm2.Post();
                        kbm kbm3 = new kbm();
                        object objectValue4 = sacObjectX1.Call("ISenDataBroker_ApplyUpdates", new object[] { kbm2.DataPacket, "", true });
                        if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateIndexGet(objectValue4, new object[] { 1 }, null), true, false))
                        {
                            kbm3.DataPacket = NewLateBinding.LateIndexGet(objectValue4, new object[] { 2 }, null);
                            traId = Conversions.ToLong(kbm3["TRAID"].Value);
                        }
                    }
                    Console.WriteLine("TraID:" + Conversions.ToString(traId));
                    if (Connection.SasSession.active)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine("1" + Conversions.ToString(Connection.SasSession.active));
                    }
                    // As in CreateItem, a true Flag only means that no exception was thrown.
                    Connection.Flag = true;
                }
                catch (Exception exception)
                {
                    SetError.NewError("Create Customer", "Username:" + Username + ", " + exception.ToString(), exception.Message);
                    Console.WriteLine(exception);
                    if (Connection.SasSession.active)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine("1" + Conversions.ToString(Connection.SasSession.active));
                    }
                    Connection.Flag = false;
                }
                this.Busy = false;
            }
            Console.WriteLine("Create Customer Finished");
            return traId;
        }
    }

    public class SenUserLogin
    {
        public SenUserLogin()
        {
        }

        /// <summary>
        /// Reads the user rows whose Name equals Username into a new DataSet and returns it, or
        /// returns null if anything throws. The session is opened with Connection.LogInSAS rather
        /// than with the passed credentials. It is set inactive afterwards on both paths.
        /// </summary>
        public DataSet UserLogIn(string Username, string Password)
        {
            DataSet dataSet;

            try
            {
                if (!Connection.SasSession.active)
                {
                    Connection.LogInSAS();
                }
                ADODB.Recordset adodb_Recordset = new ADODB.Recordset();
                OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter();
                DataSet dataSet1 = new DataSet();
                SacObjectX sacObjectX = ((ISacSession)Connection.SasSession).CreateObject("TUserSrv", false);
                // Single quotes in the name are doubled so the value stays inside the quoted Name
                // filter. A null Username becomes an empty string.
                object objectValue = NewLateBinding.LateIndexGet(sacObjectX.Call("ISenDataBroker_GetData", new object[] { "Name='" + (Username ?? "").Replace("'", "''") + "'", "", 0 }), new object[] { 0 }, null);
                kbm kbm = new kbm
                {
                    DataPacket = objectValue
                };
                // The packet is turned into an ADODB recordset because OleDbDataAdapter.Fill has
                // an overload that copies one into a DataTable. Here that table is named after
                // kbm.Name.
                adodb_Recordset = (ADODB.Recordset)((IKbm)kbm).AsRecordset(0);
                oleDbDataAdapter.Fill(dataSet1, adodb_Recordset, kbm.Name);
                oleDbDataAdapter = null;
                adodb_Recordset = null;
                // The 0, 1 and 2 prefixes log the session's active state before, during and after
                // the shutdown.
                Console.WriteLine("0" + Conversions.ToString(Connection.SasSession.active));
                if (Connection.SasSession.active)
                {
                    Connection.SasSession.active = false;
                    Console.WriteLine("1" + Conversions.ToString(Connection.SasSession.active));
                }
                Console.WriteLine("2" + Conversions.ToString(Connection.SasSession.active));
                dataSet = dataSet1;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                // Login errors are logged under this fixed type label, without the username that
                // the Entities methods include.
                SetError.NewError("AΣυνδεδεμένο", exception.ToString() ?? "", exception.Message);
                if (Connection.SasSession.active)
                {
                    Connection.SasSession.active = false;
                    Console.WriteLine("1" + Conversions.ToString(Connection.SasSession.active));
                }
                dataSet = null;
            }
            return dataSet;
        }
    }

    public class SetError
    {
        public SetError()
        {
        }

        /// <summary>
        /// Writes one row to MBSyncError holding a new GUID, the current date, the current time cut
        /// to whole seconds, then Type, the full error text and the short message. The VALUES list
        /// names no columns, so the table must have exactly six columns in that order.
        /// </summary>
        public static void NewError(string Type, string newError, string newErrorMessage)
        {
            SqlConnection MobileConn = new SqlConnection();
            MobileConn = Connection.MobileConnection();

            DataTable dtUser = new DataTable();
            // The using block disposes the connection returned by Connection.MobileConnection,
            // including when Open or Fill throws.
            using (MobileConn)
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = MobileConn;
                    cmd.CommandText = "Insert Into MBSyncError Values (NEWID(), CONVERT(DATE,GETDATE(),101) , CONVERT(TIME(0),GETDATE()), @Type, @Error,@Message);";
                    cmd.Parameters.Add(new SqlParameter("@Type", Type));
                    cmd.Parameters.Add(new SqlParameter("@Error", newError));
                    cmd.Parameters.Add(new SqlParameter("@Message", newErrorMessage));
                    MobileConn.Open();
                    using (SqlDataAdapter adap = new SqlDataAdapter(cmd))
                    {
                        // Fill is used here only to execute the INSERT. dtUser receives no rows
                        // and is discarded.
                        adap.Fill(dtUser);
                    }
                    MobileConn.Close();
                }
            }
        }
    }
}
