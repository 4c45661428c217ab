/*
 * Builds business documents on a remote SasClient session from ADO.NET DataSets and submits them:
 * sales documents, an order variant, financial documents, purchase documents and item documents.
 * Each send method follows the same order of calls. It connects if the shared session is inactive,
 * creates a server object and loads its packet from ISenDataBroker_GetMetaData. It then inserts a
 * header record and its detail records, calls Post, and sends the packet with
 * ISenDataBroker_ApplyUpdates. The instance-level Busy flag stops a second send on the same
 * instance while one is running, and both the success path and the catch block of every method set
 * Connection.SasSession.active to false. Four of the five methods return the new DOCID from the
 * reply, or 0 when busy, rejected or failing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace SelreRa
{
    /// <summary>
    /// Holds no session of its own: every method works through Connection.SasSession and
    /// Connection.ErrorMessage, which are reached through the type name, while the Busy guard
    /// belongs to each instance, so two instances do not block each other.
    /// </summary>
    public class Documents
    {
        /// <summary>
        /// Set to true at the start of a send and back to false after its try/catch, whether it
        /// succeeded or the exception was caught; while true, any send method on this instance
        /// skips all work and returns 0 or false.
        /// </summary>
        bool Busy;
        public Documents()
        {

        }
        /// <summary>
        /// Sends a sales document to TSalesDocumentSrv, with the header from row 0 of DOC, stock
        /// lines from DOD and surcharge lines from SurCharge. Returns the DOCID from the
        /// ApplyUpdates reply when its success flag is true. Returns 0 when the instance is busy,
        /// when the server reports failure, or when any step throws; a thrown exception is logged
        /// through SetError.NewError and the console.
        /// </summary>
        public Int64 SendDocuments(DataSet Document, string Username, string Password)
        {
            bool Retb = false;

            // Stays 0 unless ApplyUpdates reports success and the reply's DOCID is read, so 0
            // tells the caller that no document ID was obtained.
            Int64 Retn = 0;
            if (Busy == false)
            {
                Busy = true;
                // Clears any text left in ErrorMessage before this attempt; nothing later in this
                // method writes it again.
                Connection.ErrorMessage = string.Empty;
                try
                {
                    // The connect call only happens when the session is inactive. Because every
                    // send method sets active to false when it ends, each later call goes through
                    // this check again.
                    if (Connection.SasSession.active == false)
                        Connection.ConnectSAS(Username, Password);
                    SasClient.kbm GetMetaDataPacket = new SasClient.kbm();
                    // Argument array for GetMetaData: two empty strings and 0. The same
                    // three-element form is used for every server object in this class.
                    object[] arr = new object[] { "", "", 0 };
                    SasClient.SacObjectX Doc = Connection.SasSession.CreateObject("TSalesDocumentSrv", false);
                    // GetMetaData returns an object array, and element 0 is loaded into the packet
                    // so that its named fields (DOCID, WRHID and the rest) can be indexed below.
                    // Insert is called before any field is set.
                    GetMetaDataPacket.DataPacket = ((object[])Doc.Call("ISenDataBroker_GetMetaData", arr))[0];
                    GetMetaDataPacket.Insert();
                    // The header's DOCID is set to -1001. The ID returned to the caller is read
                    // from the ApplyUpdates reply, not from this field.
                    GetMetaDataPacket["DOCID"].Value = -1001;
                    // All header values come from row 0 of DOC, and later rows are ignored. Most
                    // are passed through ToString, so a DBNull cell arrives as an empty string
                    // rather than as DBNull.
                    GetMetaDataPacket["WRHID"].Value = Document.Tables["DOC"].Rows[0]["WARBOID"].ToString();
                    GetMetaDataPacket["BRAID"].Value = Document.Tables["DOC"].Rows[0]["BRABOID"].ToString();
                    GetMetaDataPacket["DOTID"].Value = Document.Tables["DOC"].Rows[0]["DOTBOID"].ToString();
                    GetMetaDataPacket["DOSID"].Value = Document.Tables["DOC"].Rows[0]["DOSBOID"].ToString();
                    GetMetaDataPacket["SLMID"].Value = Document.Tables["DOC"].Rows[0]["SLMBOID"].ToString();
                    GetMetaDataPacket["TRAID"].Value = Document.Tables["DOC"].Rows[0]["CUSBOID"].ToString();
                    GetMetaDataPacket["PPSDESCR"].Value = Document.Tables["DOC"].Rows[0]["TRPURPOSEDESCR"].ToString();
                    GetMetaDataPacket["TDOOTHERNUMBER"].Value = Document.Tables["DOC"].Rows[0]["DOCOTHERNUMBER"].ToString();
                    // A non-blank ADRBOID fills both address fields with the same value; when it
                    // is blank, neither field is assigned.
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["ADRBOID"].ToString()))
                    {
                        GetMetaDataPacket["ADRIDPROORISMOU"].Value = Document.Tables["DOC"].Rows[0]["ADRBOID"].ToString();
                        GetMetaDataPacket["ADRIDBRANCH"].Value = Document.Tables["DOC"].Rows[0]["ADRBOID"].ToString();
                    }
                    // Unlike the fields above, the discount percentage is passed as the raw cell
                    // value without ToString, so DBNull stays DBNull.
                    GetMetaDataPacket["tdotraderdiscpcnt"].Value = Document.Tables["DOC"].Rows[0]["MBDiscountPercentage"];

                    GetMetaDataPacket["PMTIDPAYMENT"].Value = Document.Tables["DOC"].Rows[0]["PAYBOID"].ToString();
                    // The shipping, notes and DMIID fields follow one rule: they are assigned only
                    // when the source text is non-blank, otherwise the packet's own value is left
                    // in place.
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["SHIPPINGBOID"].ToString()))
                        GetMetaDataPacket["SHVID"].Value = Document.Tables["DOC"].Rows[0]["SHIPPINGBOID"].ToString();
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["NOTES"].ToString()))
                        GetMetaDataPacket["DOCCOMMENT"].Value = Document.Tables["DOC"].Rows[0]["NOTES"].ToString();
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["DMIID"].ToString()))
                        GetMetaDataPacket["DMIID"].Value = Document.Tables["DOC"].Rows[0]["DMIID"].ToString();
                    GetMetaDataPacket["DOCEKDOSISDATE"].Value = Document.Tables["DOC"].Rows[0]["CDATE"].ToString();
                    // Formatting today as yyyy-MM-dd and parsing it back drops the time of day, so
                    // a send at 14:30 stores today's date at 00:00:00. The same expression is used
                    // for every "today" value in this class.
                    GetMetaDataPacket["DOCKATAHORISISDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));

                    // When BOOL2 is true, DOCENIMEROSISDATE gets today's date. A non-blank BDATE
                    // below is assigned later and overwrites it. For example, with BOOL2 true and
                    // BDATE filled, the BDATE text is what gets sent. Convert.ToBoolean accepts a
                    // boolean, a number or text such as "True"; other text throws and ends in the
                    // catch block.
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["BOOL2"].ToString()))
                        if (Convert.ToBoolean(Document.Tables["DOC"].Rows[0]["BOOL2"]))
                            GetMetaDataPacket["DOCENIMEROSISDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));

                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["BDATE"].ToString()))
                        GetMetaDataPacket["DOCENIMEROSISDATE"].Value = Document.Tables["DOC"].Rows[0]["BDATE"].ToString();

                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["SHIPMENTDATE"].ToString()))
                        GetMetaDataPacket["TDOEKTELESISDATE"].Value = Document.Tables["DOC"].Rows[0]["SHIPMENTDATE"].ToString();

                    // TDOSUSPENDVAT is set to 0 for any source text other than "-1". A blank cell
                    // gives "", which differs from "-1", so it also yields 0, while "-1" leaves
                    // the field unassigned.
                    if (Document.Tables["DOC"].Rows[0]["TDOSUSPENDVAT"].ToString() != "-1")
                        GetMetaDataPacket["TDOSUSPENDVAT"].Value = 0;
                    // Numbers the stock lines from 1 in DOD row order. A kit record uses the same
                    // number as the line it belongs to.
                    int i = 1;
                    foreach (System.Data.DataRow dr in Document.Tables["DOD"].Rows)
                    {
                        // Each DOD row appends a new detail record, and the assignments that
                        // follow fill it. Detail is looked up by name on every access.
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv").Insert();
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["LINENO"].Value = i;
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["MCIID"].Value = dr["MCIID"].ToString();
                        // The line warehouse is always the header's WARBOID, not a per-row value.
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["WRHID"].Value = Document.Tables["DOC"].Rows[0]["WARBOID"].ToString();
                        // Quantity, unit price and discount are passed as raw cells without
                        // ToString.
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["STDQTYA"].Value = dr["ITEMS"];
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["SSDUNITPRICEBC"].Value = dr["PRICE"];
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["SSDITEMDISCPCNT"].Value = dr["DISCOUNT"];

                        // STDCOMMENT gets the full note here. The BOOL2 block below may replace it
                        // with a shortened copy.
                        if (!string.IsNullOrWhiteSpace(dr["NOTES"].ToString()))
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["STDCOMMENT"].Value = dr["NOTES"].ToString();
                        if (!string.IsNullOrWhiteSpace(dr["LOTBOID"].ToString()))
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["LOTID"].Value = dr["LOTBOID"].ToString();
                        // A blank CONID is written as DBNull explicitly rather than left
                        // unassigned.
                        if (!string.IsNullOrWhiteSpace(dr["CONID"].ToString()))
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["CONID"].Value = dr["CONID"].ToString();
                        else
                        {
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["CONID"].Value = DBNull.Value;
                        }
                        // A non-blank KITCODE adds one kit record nested under the current line's
                        // detail. Its ID comes from the row's UDTKITNEXTVAL column, and its LINENO
                        // equals i, the parent line's number.
                        if (!string.IsNullOrWhiteSpace(dr["KITCODE"].ToString()))
                        {
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv").Detail("UserDefinedClassSrv_UDT_SSD_KIT").Insert();
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv").Detail("UserDefinedClassSrv_UDT_SSD_KIT")["UDT_SSD_KITID"].Value = dr["UDTKITNEXTVAL"];
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv").Detail("UserDefinedClassSrv_UDT_SSD_KIT")["LINENO"].Value = i;
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv").Detail("UserDefinedClassSrv_UDT_SSD_KIT")["CODE"].Value = dr["KITCODE"].ToString();
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv").Detail("UserDefinedClassSrv_UDT_SSD_KIT")["COUNTER"].Value = dr["KITCOUNTER"];
                        }
                        // The else below pairs with the Convert.ToBoolean test, which gives three
                        // cases. When BOOL2 is blank, nothing more happens and STDCOMMENT keeps
                        // the full note. When BOOL2 is true, a non-blank note is also written to
                        // SSDEXECDATE. When BOOL2 is false, STDCOMMENT is overwritten with at most
                        // 50 characters of the note.
                        if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["BOOL2"].ToString()))
                            if (Convert.ToBoolean(Document.Tables["DOC"].Rows[0]["BOOL2"]))
                                if (string.IsNullOrWhiteSpace(dr["NOTES"].ToString()))
                                { }
                                else
                                {
                                    GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["SSDEXECDATE"].Value = dr["NOTES"].ToString();
                                }
                            else
                            {
                                // A 70-character note is cut to characters 0 to 49; a note of 50
                                // characters or fewer is written unchanged.
                                if (dr["NOTES"].ToString().Length > 50)
                                    GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["STDCOMMENT"].Value = dr["NOTES"].ToString().Substring(0, 50);
                                else
                                {
                                    GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["STDCOMMENT"].Value = dr["NOTES"].ToString();
                                }
                            }
                        i++;
                    }
                    // Resetting i numbers the surcharge lines from 1 on their own, separately from
                    // the stock lines.
                    i = 1;
                    foreach (System.Data.DataRow dr in Document.Tables["SurCharge"].Rows)
                    {
                        GetMetaDataPacket.Detail("SalesSurChargeDocDetailSrv").Insert();
                        GetMetaDataPacket.Detail("SalesSurChargeDocDetailSrv")["LINENO"].Value = i;
                        GetMetaDataPacket.Detail("SalesSurChargeDocDetailSrv")["SCHID"].Value = dr["SURCHARGEID"].ToString();
                        GetMetaDataPacket.Detail("SalesSurChargeDocDetailSrv")["SDONETVALUEBC"].Value = dr["VALUE"];
                        i++;
                    }
                    // Post is called once, after the header and every detail record are filled and
                    // before the packet's DataPacket is handed to ApplyUpdates.
                    GetMetaDataPacket.Post();

                    // ApplyUpdates gets the packet data, an empty string and true. In its reply
                    // array, element 1 is the success flag and element 2 is the returned packet
                    // data.
                    object[] applyArgs = new object[] { GetMetaDataPacket.DataPacket, "", true };
                    SasClient.kbm replyPacket = new SasClient.kbm();
                    object applyReply = Doc.Call("ISenDataBroker_ApplyUpdates", applyArgs);
                    // A reply that is not an object array, or whose element 1 is not a bool, makes
                    // these casts throw, and the catch block then returns 0.
                    if ((bool)(((object[])(applyReply))[1]) == true)
                    {
                        replyPacket.DataPacket = ((object[])(applyReply))[2];
                        // The DOCID field of the returned packet is converted to Int64 and becomes
                        // the method's result.
                        Retn = Convert.ToInt64(replyPacket["DOCID"].Value);
                    }
                    // Marking the session inactive after each document makes the next send call
                    // connect again at its start.
                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }

                    Retb = true;
                }
                catch (Exception ex)
                {
                    // The logged detail holds the username, the ID column of DOC row 0 and the
                    // full exception text, and ex.Message is passed separately.
                    SetError.NewError("Send Com Documents", $"Username:{Username}, DOCID: {Document.Tables["DOC"].Rows[0]["ID"].ToString()} {ex.ToString()}", ex.Message);
                    Console.WriteLine("--------------------------------------");
                    Console.WriteLine(ex);
                    Console.WriteLine("--------------------------------------");
                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }
                    Retb = false;
                }
                Busy = false;
            }
            // Printed on every call, including calls skipped because the instance was busy.
            Console.WriteLine("Document Finished");
            return Retn;
        }

        /// <summary>
        /// Posts an order on TSalesDocumentSrv using a different set of DOC column names than
        /// SendDocuments. It reports the server's success flag from the ApplyUpdates result.
        /// </summary>
        public bool SendAsosOrder(DataSet Document, string Username, string Password)
        {
            bool Retb = false;

            if (Busy == false)
            {
                Busy = true;
                Connection.ErrorMessage = string.Empty;
                try
                {
                    if (Connection.SasSession.active == false)
                        Connection.ConnectSAS(Username, Password);
                    SasClient.kbm GetMetaDataPacket = new SasClient.kbm();
                    object[] arr = new object[] { "", "", 0 };
                    SasClient.SacObjectX Doc = Connection.SasSession.CreateObject("TSalesDocumentSrv", false);
                    GetMetaDataPacket.DataPacket = ((object[])Doc.Call("ISenDataBroker_GetMetaData", arr))[0];
                    GetMetaDataPacket.Insert();
                    // This variant reads differently named DOC columns (WrhID, BraID, DOT, DOS,
                    // CUS, ADR, PAY, Notes, OTHERNUMBER) and assigns them without blank checks;
                    // blank or DBNull cells arrive as empty strings.
                    GetMetaDataPacket["DOCID"].Value = -1001;
                    GetMetaDataPacket["WRHID"].Value = Document.Tables["DOC"].Rows[0]["WrhID"].ToString();
                    GetMetaDataPacket["BRAID"].Value = Document.Tables["DOC"].Rows[0]["BraID"].ToString();
                    GetMetaDataPacket["DOTID"].Value = Document.Tables["DOC"].Rows[0]["DOT"].ToString();
                    GetMetaDataPacket["DOSID"].Value = Document.Tables["DOC"].Rows[0]["DOS"].ToString();
                    GetMetaDataPacket["TRAID"].Value = Document.Tables["DOC"].Rows[0]["CUS"].ToString();
                    GetMetaDataPacket["ADRIDBRANCH"].Value = Document.Tables["DOC"].Rows[0]["ADR"].ToString();
                    GetMetaDataPacket["PMTIDPAYMENT"].Value = Document.Tables["DOC"].Rows[0]["PAY"].ToString();
                    GetMetaDataPacket["DOCCOMMENT"].Value = Document.Tables["DOC"].Rows[0]["Notes"].ToString();
                    GetMetaDataPacket["TDOOTHERNUMBER"].Value = Document.Tables["DOC"].Rows[0]["OTHERNUMBER"].ToString();
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["ExeDate"].ToString()))
                        GetMetaDataPacket["TDOEKTELESISDATE"].Value = Document.Tables["DOC"].Rows[0]["ExeDate"].ToString();
                    GetMetaDataPacket["DOCEKDOSISDATE"].Value = Document.Tables["DOC"].Rows[0]["Date"].ToString();
                    GetMetaDataPacket["DOCKATAHORISISDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    Console.WriteLine("ISISSUED:" + Document.Tables["DOC"].Rows[0]["ISISSUED"].ToString());
                    // When ISISSUED is true, DOCENIMEROSISDATE takes the document's Date column,
                    // where the other senders use today or BDATE. Text that Convert.ToBoolean
                    // cannot read throws, and the method returns false.
                    if (Convert.ToBoolean(Document.Tables["DOC"].Rows[0]["ISISSUED"]))
                    {
                        Console.WriteLine("Issued");
                        GetMetaDataPacket["DOCENIMEROSISDATE"].Value = Document.Tables["DOC"].Rows[0]["Date"].ToString();
                    }
                    else
                    {
                        Console.WriteLine("Not Issued");
                    }
                    int i = 1;
                    foreach (System.Data.DataRow dr in Document.Tables["DOD"].Rows)
                    {
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv").Insert();

                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["LINENO"].Value = i;
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["MCIID"].Value = dr["MCIID"].ToString();
                        // A blank or non-numeric SLMID makes int.Parse throw, which fails the
                        // whole order. Only values above 0 are copied to the line; for example, 0
                        // or -3 leave SLMID unset.
                        if (int.Parse(dr["SLMID"].ToString()) > 0)
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["SLMID"].Value = dr["SLMID"].ToString();
                        if (!string.IsNullOrWhiteSpace(dr["PrintDescr"].ToString()))
                            GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["STDITMNAME"].Value = dr["PrintDescr"].ToString();
                        // As in the sales sender, every line uses the header warehouse.
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["WRHID"].Value = Document.Tables["DOC"].Rows[0]["WrhID"].ToString();
                        GetMetaDataPacket.Detail("SalesStockItemDocDetailSrv")["STDQTYA"].Value = dr["Quantity"];
                        i++;
                    }

                    GetMetaDataPacket.Post();

                    // This ApplyUpdates call passes five arguments, unlike the three-argument form
                    // used for the other documents; element 1 of its result is the success flag.
                    object[] applyArgs = new object[] { GetMetaDataPacket.DataPacket, "", false, true, "" };
                    object applyReply = Doc.Call("ISenDataBroker_ApplyUpdates", applyArgs);
                    // The session is marked inactive before the success flag is read, so it is
                    // cleared even when the cast on the reply then throws.
                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }

                    // The result is the server's success flag itself; no DOCID is read from this
                    // reply.
                    Retb = (bool)(((object[])(applyReply))[1]);
                }
                catch (Exception ex)
                {
                    // Unlike the other senders, this catch only writes to the console and does not
                    // call SetError.NewError.
                    Console.WriteLine("--------------------------------------");
                    Console.WriteLine(ex);
                    Console.WriteLine("--------------------------------------");
                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }
                    Retb = false;
                }
                Busy = false;
            }
            Console.WriteLine("Document Finished");
            return Retb;
        }
        /// <summary>
        /// Sends a financial document to TFinancialDocumentSrv. Header values come from the first
        /// table and from HDOC; each HDOD row becomes an account line when TYPE is 0 and a cheque
        /// line otherwise, and a cheque is first created through TCheckSrv when the row has no
        /// CHKID. Returns the DOCID from a successful reply, or 0 when busy, rejected or failing.
        /// </summary>
        public Int64 SendFinDocuments(DataSet FinDocument, string Username, string Password)
        {
            bool Retb = false;

            Int64 Retn = 0;
            if (Busy == false)
            {
                Busy = true;
                Connection.ErrorMessage = string.Empty;
                try
                {
                    // SenCompany picks the connect call. Text containing "001" uses ConnectSAS,
                    // checked first, so "001002" also goes there; text containing "002" uses
                    // ConnectSAS2. With neither, no connect call is made and the calls below run
                    // on the session as it stands.
                    if (Connection.SasSession.active == false)
                        if (FinDocument.Tables["HDOC"].Rows[0]["SenCompany"].ToString().Contains("001"))
                            Connection.ConnectSAS(Username, Password);
                        else if (FinDocument.Tables["HDOC"].Rows[0]["SenCompany"].ToString().Contains("002"))
                            Connection.ConnectSAS2(Username, Password);
                    SasClient.kbm GetMetaDataPacket = new SasClient.kbm();
                    object[] arr = new object[] { "", "", 0 };
                    SasClient.SacObjectX Doc = Connection.SasSession.CreateObject("TFinancialDocumentSrv", false);
                    GetMetaDataPacket.DataPacket = ((object[])Doc.Call("ISenDataBroker_GetMetaData", arr))[0];
                    GetMetaDataPacket.Insert();
                    GetMetaDataPacket["DOCID"].Value = -1001;
                    // Most header values come from Tables[0], while SenCompany, ISISSUED, DATE,
                    // DOCCANCELSTATUS and DOCIDAKIROMENO are read from the table named HDOC.
                    GetMetaDataPacket["DOTID"].Value = FinDocument.Tables[0].Rows[0]["HDOTID"].ToString();
                    GetMetaDataPacket["DOSID"].Value = FinDocument.Tables[0].Rows[0]["DOSID"].ToString();
                    GetMetaDataPacket["FIDOTHERNUMBER"].Value = FinDocument.Tables[0].Rows[0]["FIDOTHERNUMBER"].ToString();
                    GetMetaDataPacket["DOCCOMMENT"].Value = FinDocument.Tables[0].Rows[0]["NOTES"].ToString();
                    // CUSID and SUPID are checked separately, so both trader fields are set when
                    // both are non-blank.
                    if (!string.IsNullOrWhiteSpace(FinDocument.Tables[0].Rows[0]["CUSID"].ToString()))
                        GetMetaDataPacket["TRAIDCUSTOMER"].Value = FinDocument.Tables[0].Rows[0]["CUSID"].ToString();
                    if (!string.IsNullOrWhiteSpace(FinDocument.Tables[0].Rows[0]["SUPID"].ToString()))
                        GetMetaDataPacket["TRAIDSUPPLIER"].Value = FinDocument.Tables[0].Rows[0]["SUPID"].ToString();
                    // FIYID is built from the current four-digit year followed by "01001", taken
                    // from the clock at send time rather than from the document's DATE. Each
                    // account line repeats the same formula.
                    GetMetaDataPacket["FIYID"].Value = DateTime.Now.ToString("yyyy") + "01001";
                    GetMetaDataPacket["BRAID"].Value = FinDocument.Tables[0].Rows[0]["BRAID"].ToString();
                    // These header values, and the equivalence fields further down, are constants
                    // that are identical for every financial document sent.
                    GetMetaDataPacket["SUBSYSID"].Value = 16;
                    GetMetaDataPacket["CURID"].Value = 22;
                    GetMetaDataPacket["FIDEQVTYPE"].Value = "F";
                    GetMetaDataPacket["FIDEQUIVALENCE"].Value = 1;
                    GetMetaDataPacket["PERID"].Value = 208;
                    GetMetaDataPacket["DOCKATAHORISISDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    // A true ISISSUED sets DOCENIMEROSISDATE to today at 00:00, while
                    // DOCEKDOSISDATE below always takes HDOC's DATE text.
                    if (Convert.ToBoolean(FinDocument.Tables["HDOC"].Rows[0]["ISISSUED"]))
                        GetMetaDataPacket["DOCENIMEROSISDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    GetMetaDataPacket["DOCEKDOSISDATE"].Value = FinDocument.Tables["HDOC"].Rows[0]["DATE"].ToString();
                    GetMetaDataPacket["DOCCANENIM"].Value = 1;
                    GetMetaDataPacket["DOCCANCANCEL"].Value = 1;
                    // A blank DOCCANCELSTATUS is sent as "N"; any other text is passed through
                    // unchanged.
                    GetMetaDataPacket["DOCCANCELSTATUS"].Value = string.IsNullOrWhiteSpace(FinDocument.Tables["HDOC"].Rows[0]["DOCCANCELSTATUS"].ToString()) ? "N" : FinDocument.Tables["HDOC"].Rows[0]["DOCCANCELSTATUS"].ToString();
                    // The (object) cast gives both branches of the conditional a common type, so a
                    // blank value is sent as DBNull and a filled one as its text.
                    GetMetaDataPacket["DOCIDAKIROMENO"].Value = !string.IsNullOrWhiteSpace(FinDocument.Tables["HDOC"].Rows[0]["DOCIDAKIROMENO"].ToString()) ? (object)FinDocument.Tables["HDOC"].Rows[0]["DOCIDAKIROMENO"].ToString() : DBNull.Value;
                    // TVALUE's text fills both the value and the BC value fields.
                    GetMetaDataPacket["FIDVALUE"].Value = FinDocument.Tables[0].Rows[0]["TVALUE"].ToString();
                    GetMetaDataPacket["FIDVALUEBC"].Value = FinDocument.Tables[0].Rows[0]["TVALUE"].ToString();
                    GetMetaDataPacket["FIDAUDITEQUIVALENCE"].Value = 1;
                    GetMetaDataPacket["FIDAUDITEQVONEBASED"].Value = 0;
                    GetMetaDataPacket["FIDREFEQUIVALENCE"].Value = 1;
                    GetMetaDataPacket["FIDREFEQVTYPE"].Value = "F";
                    GetMetaDataPacket["FIDAUDITREFEQUIVALENCE"].Value = 1;
                    GetMetaDataPacket["FIDREFEQVONEBASED"].Value = 0;
                    GetMetaDataPacket["FIDVALUERC"].Value = 0;
                    int i = 1, j = 1;
                    foreach (System.Data.DataRow dr in FinDocument.Tables["HDOD"].Rows)
                    {
                        // Int16.Parse throws on blank or non-numeric TYPE. Any non-zero value,
                        // negative ones included, goes to the cheque branch.
                        if (Int16.Parse(dr["TYPE"].ToString()) == 0)
                        {
                            Console.WriteLine("METRITA");
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv").Insert();
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["LINENO"].Value = i;
                            // Account code and value are raw cells, and the same VALUE is written
                            // to both ACDNETVALUE and FADKEPYOVALUEBC.
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["ACACODE"].Value = dr["ACCOUNT"];
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["ACDNETVALUE"].Value = dr["VALUE"];
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["FIYID"].Value = DateTime.Now.ToString("yyyy") + "01001";
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["CURID"].Value = 22;
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["FADEQVTYPE"].Value = "F";
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["FADEQUIVALENCE"].Value = 1;
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["FADEQVONEBASED"].Value = 0;
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["FADKEPYOVALUEBC"].Value = dr["VALUE"];
                            GetMetaDataPacket.Detail("FinAccountDocDetailSrv")["FADAUDITEQUIVALENCE"].Value = 1;
                            i++;
                        }
                        else
                        {
                            Console.WriteLine("EPITAGES");
                            string num;
                            // CheckFin is filled and sent to create the cheque. Check receives the
                            // reply packet, whose CHKID is used for the detail line below.
                            SasClient.kbm Check = new SasClient.kbm();
                            SasClient.kbm CheckFin = new SasClient.kbm();
                            object[] arrFin = new object[] { "", "", 0 };
                            // A new cheque is created on the server only when the row has no
                            // CHKID. When CHKID is present, the row's own CHKID is used for the
                            // detail line below.
                            if (string.IsNullOrWhiteSpace(Convert.ToString(dr["CHKID"])))
                            {
                                #region Check Comp
                                // A DBNull NUMBER, or a cell equal to the string "", gets a
                                // generated number. For example, the 5th of the month at 3:07:09
                                // gives "Mob-05030709", with hh as the 12-hour clock.
                                if ((dr["NUMBER"] == DBNull.Value || dr["NUMBER"].Equals("")))
                                    num = "Mob-" + DateTime.Now.ToString("ddhhmmss");
                                else
                                {
                                    num = Convert.ToString(dr["NUMBER"]);
                                }
                                // The cheque follows the same GetMetaData, Insert, Post and
                                // ApplyUpdates sequence as the document, on the same session,
                                // before the document itself is sent.
                                SasClient.SacObjectX CheckCom = Connection.SasSession.CreateObject("TCheckSrv", false);
                                CheckFin.DataPacket = ((object[])CheckCom.Call("ISenDataBroker_GetMetaData", arrFin))[0];
                                CheckFin.Insert();
                                CheckFin["CHKID"].Value = -1001;
                                CheckFin["CHKNUMBER"].Value = num;
                                // CKTID is 2 when the header has a customer and 5 when it has a
                                // supplier. When both are filled, the later assignment leaves 5.
                                if (!string.IsNullOrWhiteSpace(FinDocument.Tables[0].Rows[0]["CUSID"].ToString()))
                                    CheckFin["CKTID"].Value = 2;
                                if (!string.IsNullOrWhiteSpace(FinDocument.Tables[0].Rows[0]["SUPID"].ToString()))
                                    CheckFin["CKTID"].Value = 5;
                                CheckFin["CHKISSUEDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                                CheckFin["CHKTYPE"].Value = 1;
                                CheckFin["CURID"].Value = 22;
                                CheckFin["CHKPUBLISHERTYPE"].Value = 1;
                                CheckFin["CHKPAYEETYPE"].Value = 2;
                                CheckFin["BRAID"].Value = FinDocument.Tables[0].Rows[0]["BRAID"].ToString();
                                CheckFin["CURRENTBRAID"].Value = -1;
                                CheckFin["CHKVALUE"].Value = dr["VALUE"];
                                CheckFin["BNKID"].Value = dr["BANKID"];
                                // EXDATE is parsed from its text. A DBNull cell becomes "",
                                // DateTime.Parse throws, and the whole financial document fails
                                // with 0. The detail line below parses EXDATE the same way.
                                CheckFin["CHKEXPIRATIONDATE"].Value = DateTime.Parse(Convert.ToString(dr["EXDATE"]));
                                CheckFin.Post();

                                object[] arefc = new object[] { CheckFin.DataPacket, "", true, true, "" };
                                // This ApplyUpdates call uses the five-argument form, and element
                                // 2 of its reply is loaded into Check.
                                object[] reserC = (object[])(CheckCom.Call("ISenDataBroker_ApplyUpdates", arefc));
                                Check.DataPacket = reserC[2];
                                #endregion
                            }
                            GetMetaDataPacket.Detail("CheckDocDetailSrv").Insert();
                            GetMetaDataPacket.Detail("CheckDocDetailSrv")["LINENO"].Value = j;
                            // A blank CHKID takes the ID from the newly created cheque's reply;
                            // otherwise the row's own CHKID is sent. The (object) cast lets both
                            // branches share one type.
                            GetMetaDataPacket.Detail("CheckDocDetailSrv")["CHKID"].Value = string.IsNullOrWhiteSpace(Convert.ToString(dr["CHKID"])) ? (object)Check["CHKID"].Value : dr["CHKID"];
                            // CTTID is 5 for a customer header and 1 for a supplier header. When
                            // both are filled, the later assignment leaves 1.
                            if (!string.IsNullOrWhiteSpace(FinDocument.Tables[0].Rows[0]["CUSID"].ToString()))
                                GetMetaDataPacket.Detail("CheckDocDetailSrv")["CTTID"].Value = 5;
                            if (!string.IsNullOrWhiteSpace(FinDocument.Tables[0].Rows[0]["SUPID"].ToString()))
                                GetMetaDataPacket.Detail("CheckDocDetailSrv")["CTTID"].Value = 1;
                            GetMetaDataPacket.Detail("CheckDocDetailSrv")["CDDEXPIRATIONDATE"].Value = DateTime.Parse(Convert.ToString(dr["EXDATE"]));
                            GetMetaDataPacket.Detail("CheckDocDetailSrv")["CURID"].Value = 22;
                            GetMetaDataPacket.Detail("CheckDocDetailSrv")["CDDEQVTYPE"].Value = "F";
                            GetMetaDataPacket.Detail("CheckDocDetailSrv")["CDDEQUIVALENCE"].Value = 1;
                            GetMetaDataPacket.Detail("CheckDocDetailSrv")["CDDAUDITEQUIVALENCE"].Value = 1;
                            GetMetaDataPacket.Detail("CheckDocDetailSrv")["CDDVALUEBC"].Value = dr["VALUE"];
                            j++;
                        }
                    }
                    // After all account and cheque lines are filled, the packet is posted and sent
                    // with the three-argument ApplyUpdates, read the same way as in the sales
                    // sender.
                    GetMetaDataPacket.Post();
                    object[] applyArgs = new object[] { GetMetaDataPacket.DataPacket, "", true };
                    SasClient.kbm replyPacket = new SasClient.kbm();
                    object applyReply = Doc.Call("ISenDataBroker_ApplyUpdates", applyArgs);
                    if ((bool)(((object[])(applyReply))[1]) == true)
                    {
                        replyPacket.DataPacket = ((object[])(applyReply))[2];
                        Retn = Convert.ToInt64(replyPacket["DOCID"].Value);
                    }
                    Console.WriteLine("DONE");
                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }

                    Retb = true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("--------------------------------------");
                    Console.WriteLine(ex);
                    Console.WriteLine("--------------------------------------");
                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }
                    // Logged after the console output and the session reset, with the username and
                    // exception text but no document ID.
                    SetError.NewError("Send Fin Documents", $"Username:{Username}, {ex.ToString()}", ex.Message);
                    Retb = false;
                }
                Busy = false;
            }
            Console.WriteLine("FinDocument Finished");
            return Retn;
        }
        /// <summary>
        /// Sends a purchase document to TPurchaseDocumentSrv from DOC row 0 and the DOD lines, with
        /// the supplier in SUPBOID as the trader. Returns the DOCID from a successful reply, or 0
        /// when busy, rejected or failing; a failure is logged with the DOC row's ID.
        /// </summary>
        public Int64 SendPurchase(DataSet Document, string Username, string Password)
        {
            bool Retb = false;

            Int64 Retn = 0;
            if (Busy == false)
            {
                Busy = true;
                Connection.ErrorMessage = string.Empty;
                try
                {
                    if (Connection.SasSession.active == false)
                        Connection.ConnectSAS(Username, Password);
                    SasClient.kbm GetMetaDataPacket = new SasClient.kbm();
                    object[] arr = new object[] { "", "", 0 };
                    SasClient.SacObjectX PDoc = Connection.SasSession.CreateObject("TPurchaseDocumentSrv", false);
                    GetMetaDataPacket.DataPacket = ((object[])PDoc.Call("ISenDataBroker_GetMetaData", arr))[0];
                    GetMetaDataPacket.Insert();
                    GetMetaDataPacket["DOCID"].Value = -1001;
                    GetMetaDataPacket["WRHID"].Value = Document.Tables["DOC"].Rows[0]["WARBOID"].ToString();
                    GetMetaDataPacket["BRAID"].Value = Document.Tables["DOC"].Rows[0]["BRABOID"].ToString();
                    GetMetaDataPacket["DOTID"].Value = Document.Tables["DOC"].Rows[0]["DOTBOID"].ToString();
                    GetMetaDataPacket["DOSID"].Value = Document.Tables["DOC"].Rows[0]["DOSBOID"].ToString();
                    GetMetaDataPacket["TRAID"].Value = Document.Tables["DOC"].Rows[0]["SUPBOID"].ToString();
                    GetMetaDataPacket["TDOOTHERNUMBER"].Value = Document.Tables["DOC"].Rows[0]["DOCOTHERNUMBER"].ToString();
                    // Payment and salesman IDs are optional here and are assigned only when
                    // non-blank.
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["PAYBOID"].ToString()))
                        GetMetaDataPacket["PMTIDPAYMENT"].Value = Document.Tables["DOC"].Rows[0]["PAYBOID"].ToString();
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["SLMBOID"].ToString()))
                        GetMetaDataPacket["SLMID"].Value = Document.Tables["DOC"].Rows[0]["SLMBOID"].ToString();
                    GetMetaDataPacket["DOCCOMMENT"].Value = Document.Tables["DOC"].Rows[0]["NOTES"].ToString();
                    // DOCENIMEROSISDATE is always today's date in this method, with no flag or
                    // source column deciding it.
                    GetMetaDataPacket["DOCENIMEROSISDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    GetMetaDataPacket["DOCEKDOSISDATE"].Value = Document.Tables["DOC"].Rows[0]["CDATE"].ToString();
                    GetMetaDataPacket["DOCKATAHORISISDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    GetMetaDataPacket["PPSDESCR"].Value = Document.Tables["DOC"].Rows[0]["TRPURPOSEDESCR"].ToString();
                    int i = 1;
                    foreach (System.Data.DataRow dr in Document.Tables["DOD"].Rows)
                    {
                        GetMetaDataPacket.Detail("PurchaseStockItemDocDetailSrv").Insert();
                        GetMetaDataPacket.Detail("PurchaseStockItemDocDetailSrv")["LINENO"].Value = i;
                        // The item ID comes from the row's BOID column, not MCIID. Notes and
                        // SKUCODE are always written as text, and LOTID only when LOTBOID is
                        // non-blank.
                        GetMetaDataPacket.Detail("PurchaseStockItemDocDetailSrv")["MCIID"].Value = dr["BOID"].ToString();
                        GetMetaDataPacket.Detail("PurchaseStockItemDocDetailSrv")["STDQTYA"].Value = dr["ITEMS"];
                        GetMetaDataPacket.Detail("PurchaseStockItemDocDetailSrv")["PSDUNITPRICEBC"].Value = dr["PRICE"];
                        GetMetaDataPacket.Detail("PurchaseStockItemDocDetailSrv")["STDCOMMENT"].Value = dr["NOTES"].ToString();
                        GetMetaDataPacket.Detail("PurchaseStockItemDocDetailSrv")["SKUCODE"].Value = dr["SKUCODE"].ToString();
                        if (!string.IsNullOrWhiteSpace(dr["LOTBOID"].ToString()))
                            GetMetaDataPacket.Detail("PurchaseStockItemDocDetailSrv")["LOTID"].Value = dr["LOTBOID"].ToString();
                        i++;
                    }
                    GetMetaDataPacket.Post();
                    object[] applyArgs = new object[] { GetMetaDataPacket.DataPacket, "", true };
                    SasClient.kbm replyPacket = new SasClient.kbm();
                    object applyReply = PDoc.Call("ISenDataBroker_ApplyUpdates", applyArgs);
                    if ((bool)(((object[])(applyReply))[1]) == true)
                    {
                        replyPacket.DataPacket = ((object[])(applyReply))[2];
                        Retn = Convert.ToInt64(replyPacket["DOCID"].Value);
                    }

                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }
                    Retb = true;
                }
                catch (Exception ex)
                {
                    SetError.NewError("Send Pur Documents", $"Username:{Username}, DOCID: {Document.Tables["DOC"].Rows[0]["ID"].ToString()} {ex.ToString()}", ex.Message);
                    Console.WriteLine(ex);
                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }
                    Retb = false;
                }
                Busy = false;
            }
            Console.WriteLine("Document Finished");
            return Retn;
        }
        /// <summary>
        /// Sends an item document to TItemDocumentSrv. The source warehouse comes from WARBOID, the
        /// target from WARBOID2 when given, and each DOD row becomes a line in the source
        /// warehouse. Returns the DOCID from a successful reply, or 0 when busy, rejected or
        /// failing.
        /// </summary>
        public Int64 SendItemDocuments(DataSet Document, string Username, string Password)
        {
            bool Retb = false;

            Int64 Retn = 0;
            if (Busy == false)
            {
                Busy = true;
                Connection.ErrorMessage = string.Empty;
                try
                {
                    if (Connection.SasSession.active == false)
                        Connection.ConnectSAS(Username, Password);
                    SasClient.kbm GetMetaDataPacket = new SasClient.kbm();
                    object[] arr = new object[] { "", "", 0 };
                    SasClient.SacObjectX IDoc = Connection.SasSession.CreateObject("TItemDocumentSrv", false);
                    GetMetaDataPacket.DataPacket = ((object[])IDoc.Call("ISenDataBroker_GetMetaData", arr))[0];
                    GetMetaDataPacket.Insert();
                    GetMetaDataPacket["DOCID"].Value = -1001;
                    GetMetaDataPacket["WRHIDFROM"].Value = Document.Tables["DOC"].Rows[0]["WARBOID"].ToString();
                    // BRABOID is only written to the console; this method assigns no BRAID to the
                    // packet.
                    Console.WriteLine($"BRAID:{Document.Tables["DOC"].Rows[0]["BRABOID"].ToString()}");
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["WARBOID2"].ToString()))
                        GetMetaDataPacket["WRHIDTO"].Value = Document.Tables["DOC"].Rows[0]["WARBOID2"].ToString();
                    GetMetaDataPacket["DOTID"].Value = Document.Tables["DOC"].Rows[0]["DOTBOID"].ToString();
                    GetMetaDataPacket["DOSID"].Value = Document.Tables["DOC"].Rows[0]["DOSBOID"].ToString();
                    // This server object takes the other-number value in DOCOTHERNUMBER, where the
                    // sales and purchase packets use TDOOTHERNUMBER.
                    GetMetaDataPacket["DOCOTHERNUMBER"].Value = Document.Tables["DOC"].Rows[0]["DOCOTHERNUMBER"].ToString();
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["CUSBOID"].ToString()))
                        GetMetaDataPacket["TRAID"].Value = Document.Tables["DOC"].Rows[0]["CUSBOID"].ToString();
                    // Each of the three dates is assigned only when its column is non-blank;
                    // DOCKATAHORISISDATE is the one date always set, to today.
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["ENIMEROSIDATE"].ToString()))
                        GetMetaDataPacket["DOCENIMEROSISDATE"].Value = Document.Tables["DOC"].Rows[0]["ENIMEROSIDATE"].ToString();
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["EKDOSIDATE"].ToString()))
                        GetMetaDataPacket["DOCEKDOSISDATE"].Value = Document.Tables["DOC"].Rows[0]["EKDOSIDATE"].ToString();
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["EKTELESISDATE"].ToString()))
                        GetMetaDataPacket["XIDEKTELESISDATE"].Value = Document.Tables["DOC"].Rows[0]["EKTELESISDATE"].ToString();
                    GetMetaDataPacket["DOCCOMMENT"].Value = Document.Tables["DOC"].Rows[0]["NOTES"].ToString();
                    GetMetaDataPacket["DOCKATAHORISISDATE"].Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    GetMetaDataPacket["XIDTRANSPPURPOSE"].Value = Document.Tables["DOC"].Rows[0]["TRPURPOSEDESCR"].ToString();
                    int i = 1;
                    foreach (System.Data.DataRow dr in Document.Tables["DOD"].Rows)
                    {
                        GetMetaDataPacket.Detail("ItemDocDetailSrv").Insert();
                        GetMetaDataPacket.Detail("ItemDocDetailSrv")["LINENO"].Value = i;
                        GetMetaDataPacket.Detail("ItemDocDetailSrv")["MCIID"].Value = dr["BOID"].ToString();
                        GetMetaDataPacket.Detail("ItemDocDetailSrv")["WRHID"].Value = Document.Tables["DOC"].Rows[0]["WARBOID"].ToString();
                        GetMetaDataPacket.Detail("ItemDocDetailSrv")["STDQTYA"].Value = dr["ITEMS"];
                        GetMetaDataPacket.Detail("ItemDocDetailSrv")["STDNETUNITPRICEBC"].Value = dr["PRICE"];
                        GetMetaDataPacket.Detail("ItemDocDetailSrv")["STDCOMMENT"].Value = dr["NOTES"].ToString();
                        // A line's execution date is optional and is written only when EXECDATE is
                        // non-blank.
                        if (!string.IsNullOrWhiteSpace(dr["EXECDATE"].ToString()))
                            GetMetaDataPacket.Detail("ItemDocDetailSrv")["XDDEXECDATE"].Value = dr["EXECDATE"].ToString();


                        i++;
                    }

                    // A non-blank NUMBER1 adds a single UDT_XID_MOBILE record at header level, not
                    // per line, with ID -1001 and NUMBER1's raw cell as PACKAGES.
                    if (!string.IsNullOrWhiteSpace(Document.Tables["DOC"].Rows[0]["NUMBER1"].ToString()))
                    {
                        GetMetaDataPacket.Detail("UserDefinedClassSrv_UDT_XID_MOBILE").Insert();
                        GetMetaDataPacket.Detail("UserDefinedClassSrv_UDT_XID_MOBILE")["UDT_XID_MOBILEID"].Value = -1001;
                        GetMetaDataPacket.Detail("UserDefinedClassSrv_UDT_XID_MOBILE")["PACKAGES"].Value = Document.Tables["DOC"].Rows[0]["NUMBER1"];
                    }

                    GetMetaDataPacket.Post();

                    object[] applyArgs = new object[] { GetMetaDataPacket.DataPacket, "", true };
                    SasClient.kbm replyPacket = new SasClient.kbm();
                    object applyReply = IDoc.Call("ISenDataBroker_ApplyUpdates", applyArgs);
                    if ((bool)(((object[])(applyReply))[1]) == true)
                    {
                        replyPacket.DataPacket = ((object[])(applyReply))[2];
                        Retn = Convert.ToInt64(replyPacket["DOCID"].Value);
                    }

                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }
                    Retb = true;
                }
                catch (Exception ex)
                {
                    // The logged detail holds the username, the ID column of DOC row 0 and the
                    // full exception text.
                    SetError.NewError("Send Item Documents", $"Username:{Username}, DOCID: {Document.Tables["DOC"].Rows[0]["ID"].ToString()} {ex.ToString()}", ex.Message);
                    Console.WriteLine(ex);
                    if (Connection.SasSession.active == true)
                    {
                        Connection.SasSession.active = false;
                        Console.WriteLine($"1{Connection.SasSession.active}");
                    }
                    Retb = false;
                }
                Busy = false;
            }
            Console.WriteLine("Document Finished");
            return Retn;
        }
    }
}
