/*
 * Posts the commercial documents queued in the mobile database's SYSTEM_DOC_TO_SEND (types 0, 3
 * and 4) to the back office as commercial entries, one document at a time, and writes the outcome
 * back to both databases. For each document, lines come from SYSTEM_DOD_TO_SEND, and trader, site,
 * item and lot identifiers are resolved against back-office tables. The results fill the empty
 * CommercialEntry DataSet from DbNewMaster, which goes through FixDefaultValues and then PostSales
 * or PostPurchase on the remote service. Kit lines are first replaced by their components. After a
 * successful post, a tax-authority reply is copied to the back office, the mobile DOC row is
 * marked sent, a linked picking order gets the picked quantities, and the entry may be printed.
 * The static isComInvoiceBusy flag keeps runs from overlapping, and each document has its own
 * try/catch, so one failure is logged and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Data.OleDb;
using CrystalDecisions.Shared;
using System.Data.Sql;
using System.IO.Ports;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using DalreTix.Sand.RemoteExt;
using TalriRel.Connections;
using System.Net.Mail;
using QuariVik;
using System.Data.Common;
using MoreLinq;
using TalriRel.Settings;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
        /// <summary>
        /// Being async void, the method hands control back to its caller at the await, once the
        /// work is queued on the thread pool, and the caller cannot await or observe its end.
        /// Failures show up as SetError entries and console output rather than as exceptions to the
        /// caller.
        /// </summary>
        public static async void SyncComInvoice()
        {
            try
            {
                // A call made while a run is in progress returns without doing anything, so
                // documents queued in the meantime wait for a later call.
                if (!GalaxySynchronisation.isComInvoiceBusy)
                {
                    // Set before the await so that calls arriving while documents are being posted
                    // see the run as busy; it is cleared after the task ends or in the outer
                    // catch.
                    GalaxySynchronisation.isComInvoiceBusy = true;
                    // Task.Run moves the database and remote calls, including the Thread.Sleep
                    // waits further down, off the calling thread.
                    await System.Threading.Tasks.Task.Run(() => 
                    {
                        try
                        {
                            // Only Rows[0]["SalesUserID"] of this table is read, as the salesman
                            // fallback when a document carries none.
                            DataTable Galaxy = ReadXml.Galaxy;                            
                            DataTable Docs = new DataTable();
                            Console.WriteLine("isComInvoiceBusy");
                            // Each query opens its own connection and disposes it at the end of
                            // its using block. No connection or transaction is shared between
                            // steps, so a failure midway leaves the writes already made in place.
                            using (SqlConnection MobileConn = new Connection().MobileConnection())
                            {
                                using (SqlCommand MobileCmd = new SqlCommand())
                                {

                                    MobileCmd.Connection = MobileConn;
                                    // The whole queue is loaded into memory before any posting
                                    // starts, so rows queued during the run are not seen by this
                                    // run.
                                    MobileCmd.CommandText = @"select * from SYSTEM_DOC_TO_SEND where type in (0,3,4)";

                                    using (SqlDataAdapter MobileAdp = new SqlDataAdapter(MobileCmd))
                                    {
                                        // Fill opens and closes the connection itself, which is
                                        // why the adapter queries never call Open, while the
                                        // ExecuteScalar and ExecuteNonQuery calls open and close
                                        // explicitly.
                                        MobileAdp.Fill(Docs);
                                    }
                                }
                            }                          
                            // Each queued document is handled on its own. The catch at the end of
                            // this body logs a failure with the document ID and moves on to the
                            // next one, and that document's DOC row is not marked sent.
                            foreach (DataRow Doc in Docs.Rows)
                            {
                                try
                                {
                                    Console.WriteLine();
                                    DataTable docd = new DataTable();
                                    using (SqlConnection MobileConn = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand MobileCmd = new SqlCommand())
                                        {

                                            MobileCmd.Connection = MobileConn;
                                            // The document's lines. Their ID column is used later
                                            // to number expanded kit components, so the last row's
                                            // ID must parse as an int.
                                            MobileCmd.CommandText = @"select * from SYSTEM_DOD_TO_SEND where DOCID=@DOCID";
                                            MobileCmd.Parameters.Add(new SqlParameter("@DOCID", Doc["ID"]));
                                            using (SqlDataAdapter MobileAdp = new SqlDataAdapter(MobileCmd))
                                            {
                                                docd.TableName = "DOD";
                                                MobileAdp.Fill(docd);
                                            }
                                        }
                                    }
                                    // A single remote connection serves one document. Every
                                    // DbGetMasterByID, DbNewMaster and ExecuteOperation call for
                                    // the document goes through it, it is checked before first
                                    // use, and it is disposed when the document finishes or fails.
                                    using (lormetroClient oConn = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                    {
                                        oConn.Check();
  
                                        // DOCGUID becomes the commercial entry's gxID and later
                                        // DOC.BOID in the mobile database. TentID becomes the gxID
                                        // of the linked trade entry. Header, lines, discounts,
                                        // taxes and lot rows all point back to one or both of
                                        // them.
                                        var DOCGUID = Guid.NewGuid().ToString();
                                        var TentID = Guid.NewGuid().ToString();
                                        // lell first holds the back-office trader ID of the
                                        // customer or supplier. After posting, it is reused for
                                        // the error text the post returns.
                                        string lell = string.Empty;
                                        DataTable Forms = ReadXml.Settings.Tables["FormTypes"];                                        
                                        // With BOID as the primary key,
                                        // Forms.Rows.Contains(Doc["DotBOID"]) can look the
                                        // document type up by key when choosing the email table
                                        // layout. The key is set again for every document.
                                        Forms.PrimaryKey = new DataColumn[] { Forms.Columns["BOID"] }; //primary Keys for querys                                       
                                        DataSet dsEntry = new DataSet();
                                        DataSet dsType = new DataSet();
                                        DataSet dsMaster = new DataSet();
                                        DataSet dsLotsMaster = new DataSet();
                                        string emailstringhead = string.Empty;

                                        // A document with a CustBOID is treated as a sale and
                                        // resolved through GXCUSTOMER. Any other document is
                                        // treated as a purchase and resolved through GXSUPPLIER
                                        // using SuppBOID. The same CustBOID test later decides
                                        // gxCustID and the choice between PostSales and
                                        // PostPurchase.
                                        if (!string.IsNullOrEmpty(Doc["CustBOID"].ToString()))
                                        {
                                            using (SqlConnection BOConn = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand BOCmd = new SqlCommand())
                                                {
                                                    BOCmd.Connection = BOConn;
                                                    BOCmd.CommandText = @"select GXTRDRID from GXCUSTOMER where gxid=@gxid;";
                                                    BOCmd.Parameters.Add(new SqlParameter("@gxid", Doc["CustBOID"].ToString().ToUpper()));
                                                    BOConn.Open();
                                                    // ExecuteScalar returns null when no customer
                                                    // matches, so ToString throws and the document ends
                                                    // in the per-document catch. The trader ID is
                                                    // upper-cased for the master lookup below.
                                                    lell = BOCmd.ExecuteScalar().ToString().ToUpper();
                                                    BOConn.Close();
                                                }

                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection BOConn = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand BOCmd = new SqlCommand())
                                                {
                                                    BOCmd.Connection = BOConn;
                                                    BOCmd.CommandText = @"select GXTRDRID from GXSUPPLIER where gxid=@gxid;";
                                                    BOCmd.Parameters.Add(new SqlParameter("@gxid", Doc["SuppBOID"].ToString().ToUpper()));
                                                    BOConn.Open();
                                                    lell = BOCmd.ExecuteScalar().ToString().ToUpper();
                                                    BOConn.Close();
                                                }

                                            }

                                        }

                                        // Both flags come from MBDevGenSettings.Value1 and stay
                                        // false when the setting row is absent. A present value
                                        // must be text that bool.Parse accepts, such as "True" or
                                        // "false"; anything else throws and fails the document.
                                        bool hasDelcComp = false;
                                        bool ShipLookUp = false;
                                        object hasDelcCompobj;
                                        using (SqlConnection mobConn = new SqlConnection(Connection.MobileConnectionString))
                                        {
                                            SqlCommand MobileCmd = new SqlCommand();
                                            MobileCmd.Connection = mobConn;
                                            MobileCmd.CommandText = @"Select Value1 From MBDevGenSettings where Name=@name;";
                                            MobileCmd.Parameters.Add(new SqlParameter("@name", "HasDeliveryCompanySite"));
                                            mobConn.Open();
                                            hasDelcCompobj = MobileCmd.ExecuteScalar();
                                            mobConn.Close();
                                            if (hasDelcCompobj != null)
                                            {
                                                hasDelcComp = bool.Parse(hasDelcCompobj.ToString());
                                            }

                                        }
                                        object ShipLookUpobj;
                                        using (SqlConnection mobConn = new SqlConnection(Connection.MobileConnectionString))
                                        {
                                            SqlCommand MobileCmd = new SqlCommand();
                                            MobileCmd.Connection = mobConn;
                                            MobileCmd.CommandText = @"Select Value1 From MBDevGenSettings where Name=@name;";
                                            // This setting decides whether Doc["ShippingBOID"] is
                                            // copied into GXLOOKUPFIELD1 of the trade entry.
                                            MobileCmd.Parameters.Add(new SqlParameter("@name", "ShippingToLookUpField"));
                                            mobConn.Open();
                                            ShipLookUpobj = MobileCmd.ExecuteScalar();
                                            mobConn.Close();
                                            if (ShipLookUpobj != null)
                                            {

                                                ShipLookUp = bool.Parse(ShipLookUpobj.ToString());
                                            }

                                        }

                                        string gxdid = null;
                                        Guid TestDelvComp;
                                        // The delivery company is resolved only when the setting
                                        // is on and String0 parses as a GUID. The value getBOID
                                        // returns for "BRA" is matched against
                                        // GXUFLDLOOKUP.GXDESCRIPTION2, and the matching GXID goes
                                        // to GXLOOKUPFIELD2. With no match, gxdid stays null and
                                        // that field becomes DBNull.
                                        if (hasDelcComp && !string.IsNullOrWhiteSpace(Doc["String0"].ToString()) && Guid.TryParse(Doc["String0"].ToString(), out TestDelvComp))
                                        {
                                            object testboid;
                                            testboid = getBOID("BRA", Doc["String0"].ToString());
                                            using (SqlConnection BackOffice = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand BackOfficeCmd = new SqlCommand())
                                                {

                                                    BackOfficeCmd.Connection = BackOffice;
                                                    BackOfficeCmd.CommandText = @"select GXID from GXUFLDLOOKUP where GXDESCRIPTION2=@GXDESCRIPTION2;";
                                                    BackOfficeCmd.Parameters.Add(new SqlParameter("@GXDESCRIPTION2", testboid.ToString()));
                                                    BackOffice.Open();
                                                    object boc = BackOfficeCmd.ExecuteScalar();
                                                    BackOffice.Close();
                                                    if (boc != null)
                                                    {
                                                        gxdid = boc.ToString().ToUpper();
                                                    }
                                                }

                                            }



                                        }



                                        // The trader master supplies the gxTrader table, plus
                                        // gxCustomer for a sale or gxSupplier for a purchase, and
                                        // Rows[0] of each is read below. The COMMENTRYTYPE master
                                        // for the document type supplies gxCommentrytype for the
                                        // header and gxCoetCompProperties for lot tracking.
                                        // DbNewMaster returns the empty CommercialEntry structure
                                        // whose tables are filled from here on.
                                        dsMaster = oConn.DbGetMasterByID("Galaxy.Trader", lell);
                                        dsLotsMaster = oConn.DbGetMasterByID("Galaxy.COMMENTRYTYPE", Doc["DotBOID"].ToString().ToUpper());
                                        dsEntry = oConn.DbNewMaster("Galaxy.CommercialEntry");

                                        // Tables[0] is the commercial entry header. It is added
                                        // before the trade entry row, and is fetched again as
                                        // Tables[0].Rows[0] when a picking order's address is
                                        // copied onto it. IDs are written in lower case
                                        // throughout, while the SQL lookups above use upper case.
                                        DataRow EntryH = dsEntry.Tables[0].NewRow();
                                        EntryH["gxID"] = DOCGUID;
                                        EntryH["gxTentID"] = TentID;
                                        // The header's document type is the gxID of the
                                        // COMMENTRYTYPE master row loaded for DotBOID.
                                        EntryH["gxCoetID"] = dsLotsMaster.Tables["gxCommentrytype"].Rows[0]["gxID"].ToString().ToLower();
                                        if (!string.IsNullOrEmpty(Doc["CustBOID"].ToString()))
                                        {

                                            EntryH["gxCustID"] = dsMaster.Tables["gxCustomer"].Rows[0]["gxID"].ToString().ToLower();


                                        }
                                        // TransportPurposeBOID, PayBOID, BraBOID and WarBOID are
                                        // written straight from the queued document, with
                                        // lower-casing as the only change.
                                        if (!string.IsNullOrEmpty(Doc["TransportPurposeBOID"].ToString()))
                                        {
                                            EntryH["gxTrpuID"] = Doc["TransportPurposeBOID"].ToString().ToLower();

                                        }

                                        // gxTrdrID is set for sales and purchases alike, from the
                                        // gxTrader table of the same master.
                                        EntryH["gxTrdrID"] = dsMaster.Tables["gxTrader"].Rows[0]["gxID"].ToString().ToLower();

                                        EntryH["gxPytmID"] = Doc["PayBOID"].ToString().ToLower();

                                        string addressboid = null;
                                        string trdsboid = null;


                                        // ADRID is the mobile address ID. ADR maps it to an
                                        // address BOID, which is the customer site's GXID
                                        // (gxCussID), and that site's GXTRDSID gives the trader
                                        // site (gxTRDSID). If either lookup finds nothing,
                                        // ToString throws and the document fails.
                                        if (!string.IsNullOrWhiteSpace(Doc["ADRID"].ToString()))
                                        {
                                            using (SqlConnection Mobile = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand MobileCmd = new SqlCommand())
                                                {
                                                    MobileCmd.Connection = Mobile;
                                                    MobileCmd.CommandText = @"select BOID from ADR where ID=@addid;";
                                                    MobileCmd.Parameters.Add(new SqlParameter("@addid", Doc["ADRID"].ToString().ToUpper()));
                                                    Mobile.Open();
                                                    addressboid = MobileCmd.ExecuteScalar().ToString().ToUpper();
                                                    Mobile.Close();
                                                }

                                            }


                                            using (SqlConnection BOConn = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand BOCmd = new SqlCommand())
                                                {
                                                    BOCmd.Connection = BOConn;
                                                    BOCmd.CommandText = @"select GXTRDSID from GXCUSTOMERSITE where GXID=@gxtrdsid;";
                                                    BOCmd.Parameters.Add(new SqlParameter("@gxtrdsid", addressboid.ToUpper()));
                                                    BOConn.Open();
                                                    trdsboid = BOCmd.ExecuteScalar().ToString().ToUpper();
                                                    BOConn.Close();
                                                }

                                            }

                                            EntryH["gxCussID"] = addressboid.ToLower();
                                            EntryH["gxTRDSID"] = trdsboid.ToLower();
                                        }

                                        // This test is separate from the CustBOID test above.
                                        // gxSuppID is read from the gxSupplier table of the trader
                                        // master loaded through lell.
                                        if (!string.IsNullOrEmpty(Doc["SuppBOID"].ToString()))
                                        {
                                            Console.WriteLine("traderID:" + dsMaster.Tables["gxSupplier"].Rows[0]["gxID"].ToString().ToLower());
                                            EntryH["gxSuppID"] = dsMaster.Tables["gxSupplier"].Rows[0]["gxID"].ToString().ToLower();
                                        }

                                        // The salesman is chosen in this order: the document's
                                        // SlmBOID in lower case, else SalesUserID from the
                                        // settings table as stored, else DBNull. For example, an
                                        // empty SlmBOID with SalesUserID "ABC" gives "ABC", and
                                        // both empty give DBNull.
                                        EntryH["gxMeroID"] = !string.IsNullOrWhiteSpace(Doc["SlmBOID"].ToString().ToLower()) ? (object)Doc["SlmBOID"].ToString().ToLower() : !string.IsNullOrWhiteSpace(Galaxy.Rows[0]["SalesUserID"].ToString()) ? (object)Galaxy.Rows[0]["SalesUserID"].ToString() : DBNull.Value;

                                        EntryH["GXCMPSID"] = Doc["BraBOID"].ToString().ToLower();
                                        EntryH["GXWRHSID"] = Doc["WarBOID"].ToString().ToLower();
                                        // A tanker plate sets the oil transport mean to 1 and
                                        // stores the plate text. Without a plate, both fields keep
                                        // whatever DbNewMaster gave them.
                                        if (!string.IsNullOrEmpty(Doc["TankerPlate"].ToString()))
                                        {
                                            //πινακίδα δεξαμενής
                                            EntryH["GXOILTRANSPORTMEAN"] = 1;

                                            //περιγραφή δεξαμενής
                                            EntryH["GXOILTRANSMEANDESCR"] = Doc["TankerPlate"].ToString();

                                        }
                                        // Blank text becomes DBNull rather than an empty string.
                                        // The dynamic cast only gives the two branches of the
                                        // conditional a common type, and most optional fields
                                        // below follow the same pattern.
                                        EntryH["GXELECTRCOMPPAYCODE"] = string.IsNullOrWhiteSpace(Doc["ELECTRPAYCODE"].ToString()) ? (dynamic)DBNull.Value : Doc["ELECTRPAYCODE"];
                                        EntryH["GXEXECUTIONDATE"] = string.IsNullOrWhiteSpace(Doc["SHIPMENTDATE"].ToString()) ? (dynamic)DBNull.Value : Doc["SHIPMENTDATE"];
                                        dsEntry.Tables[0].Rows.Add(EntryH);



                                        // The trade entry's gxID is TentID, matching gxTentID on
                                        // the header, which is what links the two rows.
                                        DataRow Entry = dsEntry.Tables["gxTradeEntry"].NewRow();
                                        Entry["gxID"] = TentID.ToLower();


                                        Entry["gxTradeDate"] = Doc["CDATE"];
                                        Entry["gxComments"] = string.IsNullOrEmpty(Doc["NOTES"].ToString()) ? (dynamic)DBNull.Value : Doc["NOTES"];

                                        // With a series, the mobile SERNUMBER is sent as the trade
                                        // number. Without one, GXDNUMID and GXTRADENUM are not set
                                        // here.
                                        if (!string.IsNullOrEmpty(Doc["SerBOID"].ToString()))
                                        {

                                            Entry["GXDNUMID"] = Doc["SerBOID"].ToString().ToLower();
                                            Entry["GXTRADENUM"] = Doc["SERNUMBER"];
                                        }

                                        // STRING0 to STRING2 map to gxStringField1 to
                                        // gxStringField3. STRING0 is the same value used above for
                                        // the delivery company, so a GUID there is stored as text
                                        // and, when resolved, also as GXLOOKUPFIELD2.
                                        Entry["gxStringField1"] = string.IsNullOrWhiteSpace(Doc["STRING0"].ToString()) ? (dynamic)DBNull.Value : Doc["STRING0"];
                                        Entry["gxStringField2"] = string.IsNullOrWhiteSpace(Doc["STRING1"].ToString()) ? (dynamic)DBNull.Value : Doc["STRING1"];
                                        Entry["gxStringField3"] = string.IsNullOrWhiteSpace(Doc["STRING2"].ToString()) ? (dynamic)DBNull.Value : Doc["STRING2"];
                                        // DESCRIPTION holds either a courier service ID or free
                                        // text. A value that parses as a GUID is passed through
                                        // getBOID with "MBCOURIERSERVICES" into GXLOOKUPFIELD3;
                                        // any other text goes to gxStringField4.
                                        if (!string.IsNullOrWhiteSpace(Doc["DESCRIPTION"].ToString()))
                                        {
                                            Guid CURIERGUID;
                                            if (Guid.TryParse(Doc["DESCRIPTION"].ToString(), out CURIERGUID))
                                            {
                                                Entry["GXLOOKUPFIELD3"] = getBOID("MBCOURIERSERVICES", Doc["DESCRIPTION"]);
                                            }
                                            else
                                            {
                                                Entry["gxStringField4"] = string.IsNullOrWhiteSpace(Doc["DESCRIPTION"].ToString()) ? (dynamic)DBNull.Value : Doc["DESCRIPTION"];
                                            }
                                            
                                        }
                                        // gxStringField7 records the mobile document ID and, when
                                        // NUMBER2 is set, that value as EP. For example, ID 812
                                        // with NUMBER2 450 gives "DOCID: 812,EP=450", and with
                                        // NUMBER2 empty just "DOCID: 812". NUMBER2 is also read
                                        // below as the picking order's mobile ID.
                                        if (string.IsNullOrEmpty(Doc["NUMBER2"].ToString()))
                                        {
                                            Entry["gxStringField7"] = "DOCID: " + Doc["ID"]?.ToString();
                                        }
                                        else
                                        {
                                            Entry["gxStringField7"] = "DOCID: " + Doc["ID"]?.ToString() + ",EP=" + Doc["NUMBER2"]?.ToString();
                                        }
                                                                                
                                        // NUMBER1 is copied as is, or as DBNull when blank.
                                        Entry["GXFLOATFIELD1"] = string.IsNullOrWhiteSpace(Doc["NUMBER1"].ToString()) ? (dynamic)DBNull.Value : Doc["NUMBER1"];

                                        Entry["GXLOOKUPFIELD2"] = !string.IsNullOrWhiteSpace(gxdid) ? (object)gxdid : DBNull.Value;
                                        // The shipping lookup is copied only when
                                        // ShippingToLookUpField is true and ShippingBOID is not
                                        // blank; otherwise GXLOOKUPFIELD1 is DBNull.
                                        Entry["GXLOOKUPFIELD1"] = ShipLookUp == true ? (string.IsNullOrWhiteSpace(Doc["ShippingBOID"].ToString()) ? (dynamic)DBNull.Value : Doc["ShippingBOID"]) : DBNull.Value;

                                        // DATE0 to DATE2 map to gxDateField1 to gxDateField3,
                                        // shifted by one index like STRING0 to STRING2 above.
                                        Entry["gxDateField1"] = string.IsNullOrWhiteSpace(Doc["DATE0"].ToString()) ? DBNull.Value : Doc["DATE0"];
                                        Entry["gxDateField2"] = string.IsNullOrWhiteSpace(Doc["DATE1"].ToString()) ? DBNull.Value : Doc["DATE1"];
                                        Entry["gxDateField3"] = string.IsNullOrWhiteSpace(Doc["DATE2"].ToString()) ? DBNull.Value : Doc["DATE2"];

                                        // The trade entry row is added after its header. Both stay
                                        // in dsEntry for the single post at the end.
                                        dsEntry.Tables["gxTradeEntry"].Rows.Add(Entry);

                                        // A header-level discount is added only when TOTALDISCOUNT
                                        // parses to more than zero. The percentage itself comes
                                        // from MBDiscountPercentage, which must then also parse.
                                        // GXCENLID is DBNull because the row belongs to the entry,
                                        // not to a line. For example, TOTALDISCOUNT 12.5 with
                                        // MBDiscountPercentage 5 adds one row with GXDISCPERC 5.
                                        if (!string.IsNullOrWhiteSpace(Doc["TOTALDISCOUNT"].ToString()) && double.Parse(Doc["TOTALDISCOUNT"].ToString()) > 0)
                                        {
                                            Entry = dsEntry.Tables["GXCOMMERCDISCLINES"].NewRow();
                                            Entry["gxID"] = Guid.NewGuid().ToString(); //DISCOUNT FOR HEAD LINE
                                            Entry["gxCentID"] = DOCGUID;
                                            Entry["GXCENLID"] = DBNull.Value;
                                            Entry["GXDISCPERC"] = double.Parse(Doc["MBDiscountPercentage"].ToString());
                                            Entry["GXDISCTYPE"] = 102;
                                            Entry["GXDISCKIND"] = 1;
                                            Entry["GXEXECORDER"] = 9999;
                                            Entry["GXDISCCALC"] = 1;
                                            dsEntry.Tables["GXCOMMERCDISCLINES"].Rows.Add(Entry);
                                        }

                                        // PickingComInvoices lists, separated by commas, the
                                        // DotIDs whose documents invoice a picking order.
                                        string pikingDOTs = "";

                                        using (SqlConnection Mobile = new SqlConnection(Connection.MobileConnectionString))
                                        {
                                            using (SqlCommand MobileCmd = new SqlCommand())
                                            {
                                                MobileCmd.Connection = Mobile;
                                                MobileCmd.CommandText = @"Select Value1 From MBDevGenSettings where Name=@name;";
                                                MobileCmd.Parameters.Add(new SqlParameter("@name", "PickingComInvoices"));
                                                Mobile.Open();
                                                object UIDNameobj;

                                                UIDNameobj = MobileCmd.ExecuteScalar();
                                                if (UIDNameobj != null)
                                                {

                                                    pikingDOTs = UIDNameobj.ToString();
                                                }

                                                Mobile.Close();
                                            }

                                        }
                                        // Entries are compared as exact strings with no trimming.
                                        // "4,9" matches DotID "9", but "4, 9" yields " 9" and does
                                        // not. An absent setting splits into a single empty entry.
                                        string[] PICKINGDOTIDs = pikingDOTs.Split(',');
                                        bool PICKING = false;
                                        for (int dotIndex = 0; dotIndex < PICKINGDOTIDs.Length; dotIndex++)
                                        {

                                            if (PICKINGDOTIDs[dotIndex] == Doc["DotID"].ToString())
                                            {
                                                PICKING = true;
                                                break;
                                            }

                                        }
                                        object bocode = null;
                                        int gnomonid = 0;
                                        // For a picking invoice, NUMBER2 holds the mobile ID of
                                        // the picking order. It is parsed as a double and
                                        // truncated, so "1042" and "1042.0" both give 1042, and a
                                        // blank value throws. The order's DOC.BOID, when present,
                                        // becomes bocode: the back-office commercial entry whose
                                        // taxes and address are copied onto the new entry.
                                        if (PICKING)
                                        {
                                            DataTable ddt = new DataTable();
                                            DataTable docint = new DataTable();
                                            using (SqlConnection MobileConn = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand MobileCmd = new SqlCommand())
                                                {
                                                    gnomonid = (int)double.Parse(Doc["Number2"].ToString());
                                                    MobileCmd.Connection = MobileConn;
                                                    MobileCmd.CommandText = @"select BOID from DOC where ID=@ID;";
                                                    MobileCmd.Parameters.Add(new SqlParameter("@ID", gnomonid));
                                                    MobileConn.Open();
                                                    bocode = MobileCmd.ExecuteScalar();
                                                    MobileConn.Close();
                                                }
                                            }
                                            if (bocode != null)
                                            {
                                                using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand cmdd = new SqlCommand())
                                                    {
                                                        cmdd.Connection = conn;
                                                        // Taxes are keyed by trade entry, while bocode is a
                                                        // commercial entry ID, so the subquery first maps
                                                        // bocode to its GXTENTID.
                                                        cmdd.CommandText = @"select * from GXTRADEENTRYTAXES where GXTENTID=(select GXTENTID from GXCOMMERCIALENTRY where GXID=@GXID)";
                                                        cmdd.Parameters.Add(new SqlParameter("@GXID", bocode));
                                                        using (SqlDataAdapter adp = new SqlDataAdapter(cmdd))
                                                        {
                                                            adp.Fill(ddt);
                                                        }
                                                    }
                                                }
                                                using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand cmdd = new SqlCommand())
                                                    {
                                                        cmdd.Connection = conn;
                                                        cmdd.CommandText = @"select gxAddressDescr,gxStreet,gxStreetNumber,gxRegnDescr,gxPrefDescr,gxPostalCode,gxCntrDescr,gxPhone,GXPHONE2,gxemail,gxVoucherCode from GXCOMMERCIALENTRY where GXID=@GXID";
                                                        cmdd.Parameters.Add(new SqlParameter("@GXID", bocode));
                                                        using (SqlDataAdapter adp = new SqlDataAdapter(cmdd))
                                                        {
                                                            adp.Fill(docint);
                                                        }
                                                    }
                                                }
                                                // Each tax row of the source trade entry is copied
                                                // by column position, so the back-office table and
                                                // the dataset table must list the same columns in
                                                // the same order. Every copy gets a fresh gxID and
                                                // points to the new TentID.
                                                foreach (DataRow lineDoc in ddt.Rows)
                                                {
                                                    Entry = dsEntry.Tables["GXTRADEENTRYTAXES"].NewRow();
                                                    Entry.ItemArray = lineDoc.ItemArray.Clone() as object[];
                                                    Entry["gxID"] = Guid.NewGuid().ToString();
                                                    Entry["gxTentID"] = TentID;
                                                    dsEntry.Tables["GXTRADEENTRYTAXES"].Rows.Add(Entry);
                                                }
                                                // The picking order's delivery address and contact
                                                // fields overwrite those on the new header, and
                                                // empty source values become DBNull. docint must
                                                // hold a row, so a bocode with no matching
                                                // commercial entry throws here.
                                                Entry = dsEntry.Tables[0].Rows[0];
                                                Entry["gxAddressDescr"] = !string.IsNullOrEmpty(docint.Rows[0]["gxAddressDescr"].ToString()) ? docint.Rows[0]["gxAddressDescr"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxStreet"] = !string.IsNullOrEmpty(docint.Rows[0]["gxStreet"].ToString()) ? docint.Rows[0]["gxStreet"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxStreetNumber"] = !string.IsNullOrEmpty(docint.Rows[0]["gxStreetNumber"].ToString()) ? docint.Rows[0]["gxStreetNumber"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxRegnDescr"] = !string.IsNullOrEmpty(docint.Rows[0]["gxRegnDescr"].ToString()) ? docint.Rows[0]["gxRegnDescr"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxPrefDescr"] = !string.IsNullOrEmpty(docint.Rows[0]["gxPrefDescr"].ToString()) ? docint.Rows[0]["gxPrefDescr"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxPostalCode"] = !string.IsNullOrEmpty(docint.Rows[0]["gxPostalCode"].ToString()) ? docint.Rows[0]["gxPostalCode"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxCntrDescr"] = !string.IsNullOrEmpty(docint.Rows[0]["gxCntrDescr"].ToString()) ? docint.Rows[0]["gxCntrDescr"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxPhone"] = !string.IsNullOrEmpty(docint.Rows[0]["gxPhone"].ToString()) ? docint.Rows[0]["gxPhone"].ToString() : (dynamic)DBNull.Value;
                                                Entry["GXPHONE2"] = !string.IsNullOrEmpty(docint.Rows[0]["GXPHONE2"].ToString()) ? docint.Rows[0]["GXPHONE2"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxemail"] = !string.IsNullOrEmpty(docint.Rows[0]["gxemail"].ToString()) ? docint.Rows[0]["gxemail"].ToString() : (dynamic)DBNull.Value;
                                                Entry["gxVoucherCode"] = !string.IsNullOrEmpty(docint.Rows[0]["gxVoucherCode"].ToString()) ? docint.Rows[0]["gxVoucherCode"].ToString() : (dynamic)DBNull.Value;
                                            }
                                        }

                                        // ISEMAIL is unboxed straight to bool, so a DBNull there
                                        // throws. Document types listed in FormTypes get a layout
                                        // whose two extra price columns are computed from STO
                                        // prices; all other types get value, discount and total
                                        // columns.
                                        if ((bool)Doc["ISEMAIL"])
                                        {
                                            if (Forms.Rows.Contains(Doc["DotBOID"]))
                                            {
                                                emailstringhead = "<p><table style=\"border: 1px solid\">" +
                                                                                   "<tr><th style=\"border-bottom: 1px solid\">Κωδικός</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Περιγραφή</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Ποσότητα</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Τιμή</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Τιμή Kiddo</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Τιμή Member</th></tr>";

                                            }
                                            else
                                            {
                                                emailstringhead = "<p><table style=\"border: 1px solid\">" +
                                                                                   "<tr><th style=\"border-bottom: 1px solid\">Κωδικός</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Περιγραφή</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Ποσότητα</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Αξία</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Έκπτωση</th>" +
                                                                                    "<th style=\"border-bottom: 1px solid\">Σύνολο</th>" +
                                                                                    "</tr>";

                                            }
                                        }
                                        Console.WriteLine(emailstringhead);

                                        // i counts the lines already written and alternates the
                                        // background colour of the email rows: the first line is
                                        // grey, the second white, and so on.
                                        int i = 0;
                                        // Each line with SETKIT "2" is replaced by one line per
                                        // component of its set, and the new lines are collected in
                                        // DodsKits, which has docd's columns but no rows. New
                                        // component IDs continue from the ID of the last line, so
                                        // an empty docd throws here.
                                        DataTable DodsKits = docd.Clone();
                                        int DodsKitsrows = int.Parse(docd.Rows[docd.Rows.Count-1]["ID"].ToString());
                                        foreach (DataRow dodd in docd.Rows)
                                        {
                                            if(!string.IsNullOrEmpty(dodd["SETKIT"].ToString()) && dodd["SETKIT"].ToString() == "2")
                                            {
                                                DataTable DodsKitsComps = new DataTable();
                                                using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand cmdd = new SqlCommand())
                                                    {
                                                        cmdd.Connection = conn;
                                                        // Components are read in GXCOMPOITEMAA order, which
                                                        // fixes their order among the appended lines.
                                                        cmdd.CommandText = @"select GXCOMPOITCPID,GXQTY from GXITEMSETCOMPONENT where GXITCPID=@GXITCPID order by GXCOMPOITEMAA";
                                                        cmdd.Parameters.Add(new SqlParameter("@GXITCPID", dodd["BOID"].ToString().ToUpper()));
                                                        using (SqlDataAdapter adp = new SqlDataAdapter(cmdd))
                                                        {
                                                            adp.Fill(DodsKitsComps);
                                                        }
                                                    }
                                                }

                                                // Each component's quantity is the kit quantity
                                                // times the component quantity; for example, 3 kits
                                                // of a set with GXQTY 2 give 6 items. Price and BOID
                                                // come from the component's GXITEMCOMPANYPROP row.
                                                // DOCID, WARID and both discounts are copied from
                                                // the kit line, while columns such as ITEMSB, NOTES,
                                                // STOID and LotID are left unset.
                                                foreach (DataRow line in DodsKitsComps.Rows)
                                                {
                                                    // If the last line's ID is 40, the first component
                                                    // becomes ID 41, the next 42, continuing across all
                                                    // kits of the document.
                                                    DodsKitsrows++;
                                                    DataTable composto = new DataTable();
                                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                    {
                                                        using (SqlCommand cmdd = new SqlCommand())
                                                        {
                                                            cmdd.Connection = conn;
                                                            // composto must hold a row for each component, or
                                                            // Rows[0] throws.
                                                            cmdd.CommandText = @"select GXWHOLESALEPRICE,GXID from GXITEMCOMPANYPROP where GXID=@GXCOMPOITCPID";
                                                            cmdd.Parameters.Add(new SqlParameter("@GXCOMPOITCPID", line["GXCOMPOITCPID"].ToString().ToUpper()));
                                                            using (SqlDataAdapter adp = new SqlDataAdapter(cmdd))
                                                            {
                                                                adp.Fill(composto);
                                                            }

                                                        }

                                                    }
                                                    DataRow dodnew = DodsKits.NewRow();
                                                    dodnew["DOCID"] = dodd["DOCID"].ToString();
                                                    dodnew["ITEMS"] = (double.Parse(dodd["ITEMS"].ToString()) * double.Parse(line["GXQTY"].ToString())).ToString();
                                                    dodnew["WARID"] = dodd["WARID"].ToString();
                                                    dodnew["PRICE"] = composto.Rows[0]["GXWHOLESALEPRICE"].ToString();
                                                    dodnew["DISCOUNT"] = dodd["DISCOUNT"].ToString();
                                                    dodnew["DISCOUNT_A"] = dodd["DISCOUNT_A"].ToString();
                                                    dodnew["BOID"] = composto.Rows[0]["GXID"].ToString();
                                                    // SETKIT "0" marks the component as a plain line, so
                                                    // it is not expanded or deleted, and it is written
                                                    // with GXLINETYPE 0.
                                                    dodnew["SETKIT"] = "0";
                                                    dodnew["ID"] = DodsKitsrows.ToString();
                                                    DodsKits.Rows.Add(dodnew);
                                                }
                                            }
 
                                        }
                                        // Kit lines are deleted walking backwards so that removing
                                        // a row never shifts the indexes still to be visited.
                                        // AcceptChanges then drops the deleted rows, so IndexOf
                                        // below counts only the remaining lines.
                                        for (int index = docd.Rows.Count - 1; index >= 0; index--)
                                        {
                                            DataRow row = docd.Rows[index];
                                            if (row["SETKIT"].ToString() == "2")
                                            {
                                                row.Delete();
                                            }
                                        }
                                        docd.AcceptChanges();
                                        // Components are appended after all remaining lines, not
                                        // in the kit's place. Lines A, kit K, B become A, B, then
                                        // K's components, and gxLineNum follows that order, for
                                        // example 1, 2, 3, 4.
                                        foreach(DataRow dodnews in DodsKits.Rows)
                                        {
                                            docd.ImportRow(dodnews);
                                        }
                                        foreach (DataRow drDoc in docd.Rows)// start for lines here,DOcID is the header of docs
                                            {
                                            string fontstr = "";
                                            // fontstr is picked before i is incremented, and rows
                                            // skipped by the DOCID test below do not advance the
                                            // colour.
                                            switch (i % 2)
                                            {
                                                case 0:
                                                    fontstr = "<td style=\"background: #c0c0c0\">";
                                                    break;
                                                case 1:
                                                    fontstr = "<td style=\"background: #fff\">";
                                                    break;
                                            }


                                            if (drDoc["DOCID"].Equals(Doc["ID"]))
                                            {
                                                i++;
                                                // The line's BOID is an item-company ID, and its
                                                // GXITEMID loads the Galaxy.Item master. That master
                                                // provides the gxItemCompanyProp and gxItem rows
                                                // used for the line, the email and the lot check. If
                                                // the BOID has no match, stocode stays empty and
                                                // Rows[0] throws.
                                                DataTable stocode = new DataTable();
                                                using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand cmdd = new SqlCommand())
                                                    {
                                                        cmdd.Connection = conn;
                                                        cmdd.CommandText = @"select GXITEMID from GXITEMCOMPANYPROP where gxid=@gxid;";
                                                        cmdd.Parameters.Add(new SqlParameter("@gxid", drDoc["BOID"].ToString().ToUpper()));
                                                        using (SqlDataAdapter adp = new SqlDataAdapter(cmdd))
                                                        {
                                                            adp.Fill(stocode);
                                                        }

                                                    }

                                                }
                                                dsType = oConn.DbGetMasterByID("Galaxy.Item", stocode.Rows[0][0].ToString().ToUpper());

                                                // docLineid links the line to its discount and lot
                                                // rows through GXCENLID.
                                                string docLineid = Guid.NewGuid().ToString();

                                                Entry = dsEntry.Tables["gxCommercEntryLines"].NewRow();
                                                Entry["gxID"] = docLineid;
                                                Entry["gxTentID"] = TentID;
                                                Entry["gxCentID"] = DOCGUID;
                                                Entry["gxItcpID"] = dsType.Tables["gxItemCompanyProp"].Rows[0]["gxid"].ToString().ToLower();
                                                Entry["gxItemID"] = dsType.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                // gxAQty is the line quantity as a double. gxBQty
                                                // takes ITEMSB unchanged, which is unset for
                                                // expanded components.
                                                Entry["gxAQty"] = double.Parse(drDoc["ITEMS"].ToString());
                                                Entry["gxBQty"] = drDoc["ITEMSB"];
                                                Entry["gxLineNum"] = docd.Rows.IndexOf(drDoc) + 1; // line number
                                                //For Sugar Regulations
                                                if (bool.Parse(String.IsNullOrWhiteSpace(drDoc["HASSPECIALUNIT"].ToString()) ? "false" : drDoc["HASSPECIALUNIT"].ToString()) && !string.IsNullOrEmpty(drDoc["ITEMSSPECIAL"].ToString()) && !string.IsNullOrEmpty(drDoc["SPECIALUNITRATIO"].ToString()))
                                                {
                                                    // Both special-unit values are written only when
                                                    // HASSPECIALUNIT parses as true (a blank flag counts
                                                    // as false) and both values are present.
                                                    Entry["gxFloatField1"] = double.Parse(drDoc["ITEMSSPECIAL"].ToString());
                                                    Entry["gxFloatField2"] = double.Parse(drDoc["SPECIALUNITRATIO"].ToString());
                                                }
                                                // The mobile price is sent as is, while the item
                                                // code and description come from the item master
                                                // rather than from the mobile line.
                                                Entry["gxPrice"] = double.Parse(drDoc["Price"].ToString());
                                                Entry["gxItemCode"] = dsType.Tables["gxItemCompanyProp"].Rows[0]["gxcode"].ToString();
                                                Entry["gxItemDescr"] = dsType.Tables["gxItemCompanyProp"].Rows[0]["gxDescription"].ToString();
                                                // Line notes longer than 255 characters are cut to
                                                // their first 255, so a 300-character note loses its
                                                // last 45.
                                                Entry["gxComments"] = !string.IsNullOrEmpty(drDoc["NOTES"].ToString()) ? (object)(drDoc["NOTES"].ToString().Length <= 255 ? drDoc["NOTES"].ToString() : drDoc["NOTES"].ToString().Substring(0, 255)) : DBNull.Value;

                                                if (!string.IsNullOrEmpty(drDoc["SETKIT"].ToString()))
                                                {
                                                    // SETKIT passes through as the line type; after kit
                                                    // expansion, components carry 0. An empty SETKIT
                                                    // leaves GXLINETYPE unset.
                                                    Entry["GXLINETYPE"] = int.Parse(drDoc["SETKIT"].ToString());
                                                }
                                                
                                                dsEntry.Tables["gxCommercEntryLines"].Rows.Add(Entry);


                                                // Each line gets up to two discount rows, both tied
                                                // to it through GXCENLID. DISCOUNT_A adds one with
                                                // type 2 and order 500 when present; DISCOUNT always
                                                // adds one with type 10 and order 900. DISCOUNT must
                                                // parse, so a blank value throws and fails the
                                                // document.
                                                if (!string.IsNullOrEmpty(drDoc["DISCOUNT_A"].ToString()))
                                                {
                                                    Entry = dsEntry.Tables["GXCOMMERCDISCLINES"].NewRow();
                                                    Entry["gxID"] = Guid.NewGuid().ToString();
                                                    Entry["gxCentID"] = DOCGUID;
                                                    Entry["GXCENLID"] = docLineid;
                                                    Entry["GXDISCPERC"] = double.Parse(drDoc["DISCOUNT_A"].ToString());
                                                    Entry["GXDISCTYPE"] = 2;
                                                    Entry["GXDISCKIND"] = 1;
                                                    Entry["GXEXECORDER"] = 500;
                                                    Entry["GXDISCCALC"] = 1;
                                                    dsEntry.Tables["GXCOMMERCDISCLINES"].Rows.Add(Entry);
                                                }
                                                Entry = dsEntry.Tables["GXCOMMERCDISCLINES"].NewRow();
                                                Entry["gxID"] = Guid.NewGuid().ToString();
                                                Entry["gxCentID"] = DOCGUID;
                                                Entry["GXCENLID"] = docLineid;
                                                Entry["GXDISCPERC"] = double.Parse(drDoc["DISCOUNT"].ToString());
                                                Entry["GXDISCTYPE"] = 10;
                                                Entry["GXDISCKIND"] = 1;
                                                Entry["GXEXECORDER"] = 900;
                                                Entry["GXDISCCALC"] = 1;
                                                dsEntry.Tables["GXCOMMERCDISCLINES"].Rows.Add(Entry);

                                                // Lot rows are written only for items whose
                                                // GXLOTMANAGE is 2 or 4, when the line has a LotID
                                                // and the document type's gxLotTracking is set and
                                                // not 1. The outer if has no braces, so the nested
                                                // if is its whole body.
                                                if (int.Parse(dsType.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 2 || int.Parse(dsType.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 4)
                                                    if (!string.IsNullOrEmpty(drDoc["LotID"].ToString()) && !string.IsNullOrEmpty(dsLotsMaster.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) && int.Parse(dsLotsMaster.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) != 1)
                                                    {
                                                        Entry = dsEntry.Tables["GXLOTSATTRTRADELINES"].NewRow();
                                                        Entry["gxID"] = Guid.NewGuid().ToString();
                                                        Entry["gxTentID"] = TentID;
                                                        Entry["gxCentID"] = DOCGUID;
                                                        Entry["GXCENLID"] = docLineid;
                                                        Entry["gxItemID"] = dsType.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                                                                                                                         
                                                        // The lot ID is the value getBOID returns for "Lot"
                                                        // and the line's LotID, in lower case, and GXAQTY
                                                        // repeats the line quantity.
                                                        Entry["gxLotnID"] = getBOID("Lot", drDoc["LotID"]).ToString().ToLower();
                                                        Entry["GXAQTY"] = double.Parse(drDoc["ITEMS"].ToString());
                                                        // The tracking value is stored as is, except that 4
                                                        // is stored as 3; for example, tracking 2 stays 2
                                                        // and 4 becomes 3.
                                                        Entry["GXLOTTRACKING"] = int.Parse(dsLotsMaster.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) == 4 ? 3 : int.Parse(dsLotsMaster.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString());

                                                        dsEntry.Tables["GXLOTSATTRTRADELINES"].Rows.Add(Entry);

                                                    }

                                                // Email rows take the item code and description from
                                                // the item master. Quantities go through Math.Round,
                                                // which rounds halves to even, so 2.5 shows as 2 and
                                                // 3.5 as 4.
                                                if ((bool)Doc["ISEMAIL"])
                                                {
                                                    if (Forms.Rows.Contains(Doc["DotBOID"]))
                                                    {
                                                        emailstringhead += "<tr>" + fontstr + dsType.Tables["gxItemCompanyProp"].Rows[0]["GXCODE"]?.ToString() + "</td>" + fontstr + dsType.Tables["gxItemCompanyProp"].Rows[0]["GXDESCRIPTION"]?.ToString() + "</td>";
                                                        emailstringhead += fontstr + Math.Round(double.Parse(drDoc["ITEMS"].ToString())).ToString() + "</td>" +
                                                            fontstr + Math.Round(double.Parse(drDoc["Price"].ToString()), 2).ToString() + "</td>";
                                                        // For listed document types, the two extra prices
                                                        // are the mobile STO price less DISCA percent and
                                                        // less DISCB percent. PRICE 10 with DISCA 20 shows
                                                        // 8, and with DISCB 5 shows 9.5. The STO row for the
                                                        // item must exist, or Rows[0] throws.
                                                        DataTable trdrPrices;
                                                        using (SqlConnection conn = new Connection().MobileConnection())
                                                        {
                                                            using (SqlCommand cmdd = new SqlCommand())
                                                            {
                                                                cmdd.Connection = conn;
                                                                cmdd.CommandText = @"select PRICE, DISCA, DISCB from STO where BOID = @BOID;";
                                                                cmdd.Parameters.Add(new SqlParameter("@BOID", drDoc["BOID"].ToString().ToUpper()));
                                                                using (SqlDataAdapter adp = new SqlDataAdapter(cmdd))
                                                                {
                                                                    trdrPrices = new DataTable();
                                                                    adp.Fill(trdrPrices);
                                                                }
                                                            }
                                                        }
                                                        emailstringhead += fontstr + Math.Round(double.Parse(trdrPrices.Rows[0]["PRICE"].ToString()) * (1 - double.Parse(trdrPrices.Rows[0]["DISCA"].ToString()) / 100), 2).ToString() + "</td>";
                                                        emailstringhead += fontstr + Math.Round(double.Parse(trdrPrices.Rows[0]["PRICE"].ToString()) * (1 - double.Parse(trdrPrices.Rows[0]["DISCB"].ToString()) / 100), 2).ToString() + "</td></tr>";

                                                    }
                                                    else
                                                    {
                                                        // Other types show the line total as quantity times
                                                        // price less the discount percent; 3 items at 10
                                                        // with DISCOUNT 10 give 27. A second row follows
                                                        // with the line notes, empty when there are none.
                                                        emailstringhead += "<tr>" + fontstr + dsType.Tables["gxItemCompanyProp"].Rows[0]["GXCODE"]?.ToString() + "</td>" + fontstr + dsType.Tables["gxItemCompanyProp"].Rows[0]["GXDESCRIPTION"]?.ToString() + "</td>";
                                                        emailstringhead += fontstr + Math.Round(double.Parse(drDoc["ITEMS"].ToString())).ToString() + "</td>" +
                                                            fontstr + Math.Round(double.Parse(drDoc["Price"].ToString()), 2).ToString() + "</td>";
                                                        emailstringhead += fontstr + Math.Round(double.Parse(drDoc["DISCOUNT"].ToString()), 2).ToString() + "</td>";
                                                        emailstringhead += fontstr + Math.Round(double.Parse(drDoc["ITEMS"].ToString()) * double.Parse(drDoc["Price"].ToString()) * (1 - double.Parse(drDoc["DISCOUNT"].ToString()) / 100), 2).ToString() + "</td></tr>";
                                                        emailstringhead += "<tr><td/>" + fontstr;
                                                        emailstringhead += string.IsNullOrEmpty(drDoc["NOTES"].ToString()) ? "" : drDoc["NOTES"].ToString();
                                                        emailstringhead += "</td></tr>";
                                                    }
                                                }
                                            }
                                        }

                                        Console.WriteLine(emailstringhead);
                                        // FixDefaultValues runs on the remote service and returns
                                        // a DataSet that replaces dsEntry, so the posting call
                                        // below sends the returned set, not the one built above.
                                        dsEntry = (DataSet)oConn.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { dsEntry});


                                        // typeIDs {0, 5} and the flag true are passed as they
                                        // stand. The choice between PostSales and PostPurchase
                                        // uses the same CustBOID test as the trader lookup.
                                        List<int> typeIDs = new List<int>();
                                        typeIDs.Add(0);
                                        typeIDs.Add(5);

                                        object[] result;
                                        if (!string.IsNullOrEmpty(Doc["CustBOID"].ToString()))
                                        {
                                           result = (object[])oConn.ExecuteOperation("Galaxy:RemoteExtConnectivity", "PostSales", new object[] { dsEntry, typeIDs, true});
                                        }
                                        else
                                        {
                                           
                                           result = (object[])oConn.ExecuteOperation("Galaxy:RemoteExtConnectivity", "PostPurchase", new object[] { dsEntry, typeIDs, true });
                                        }
                                        Console.WriteLine("hi3");
                                        // result[0] is the post's error text and result[1] a
                                        // DataSet kept in dsType. lell is reused for the text, so
                                        // its trader ID is no longer available below.
                                        lell = result[0].ToString();
                                        dsType = (DataSet)result[1];

                                        //Check for result errors
                                        Console.WriteLine("Τέλος ComInvoice");
                                        Console.WriteLine(lell.Length);
                                        // On error, the document is logged under SyncComInvoice1
                                        // and nothing is written back: DOC is not updated, and no
                                        // myDATA, picking or print step runs for it.
                                        if (lell.Length > 0) //result[0].ToString() contains the error desctiptions from Galaxy
                                        {
                                            Console.WriteLine(lell + "\nDOCID: " + Doc["ID"]?.ToString());
                                            SetError.NewError("SyncComInvoice1", lell + "\nDOCID: " + Doc["ID"]?.ToString(), lell + "\nDOCID: " + Doc["ID"]?.ToString());                                           
                                        }
                                        else
                                        {
                                            //-----------------------------------------------------------------
                                            //UPDATE MYDATA
                                            //-----------------------------------------------------------------
                                            try
                                            {
                                                // The reply copy has its own try, so a failure here
                                                // is logged as SyncComInvoiceMyDATA while the
                                                // document is still marked sent and the picking and
                                                // print steps still run.
                                                DataTable myData = new DataTable();
                                                using (SqlConnection MobileConn = new Connection().MobileConnection())
                                                {
                                                    using (SqlCommand MobileCmd = new SqlCommand())
                                                    {
                                                        MobileCmd.Connection = MobileConn;
                                                        // This takes the newest tax-authority reply recorded
                                                        // for the document's own tablet uid (TABLETID), as
                                                        // the SEN sync does.
                                                        MobileCmd.CommandText = @"select top(1)* from docaade where MobileUID=@MobileUID order by cdate desc";
                                                        MobileCmd.Parameters.Add(new SqlParameter("@MobileUID", Doc["TABLETID"]));
                                                        using (SqlDataAdapter MobileAdp = new SqlDataAdapter(MobileCmd))
                                                        {
                                                            MobileAdp.Fill(myData);
                                                        }
                                                    }
                                                }
                                                // Without a docaade row, nothing is updated here and
                                                // no wait happens.
                                                if (myData != null && myData.Rows.Count > 0)
                                                {
                                                    using (SqlConnection BOConn = new Connection().BackOfficeConnection())
                                                    {
                                                        // A document with a reply waits 5 seconds before
                                                        // each of the two updates, 10 seconds in all, on a
                                                        // thread-pool thread. Because the queue is handled
                                                        // one document at a time, these waits add up over a
                                                        // run.
                                                        int sleep = 5000;
                                                        //THREAD SLEEP SINCE TALLENO GENERATES SOMETIMES ANOTHER NEW COM ENTRY FOR THE NEW myDATA UPDATE
                                                        Thread.Sleep(sleep);
                                                        using (SqlCommand BOCmd = new SqlCommand())
                                                        {
                                                            BOCmd.Connection = BOConn;
                                                            // The reply's UID, mark and QR URL go to the sync
                                                            // header that GXMDSYNHEADREL links to the new trade
                                                            // entry (GXDOCUUID = TentID), and the status columns
                                                            // get the fixed values 3, 2 and 3. If no link row
                                                            // exists, the subquery yields NULL and no header is
                                                            // updated.
                                                            BOCmd.CommandText = @"UPDATE GXMDSYNHEADER SET GXSENDDATE=@CDate,GXMDUID=@AADEUID,GXMDMARK=@AADEMARK,GXMDSUBSTATUS=3,GXCLASSSTATE=2,GXMDCLASSUBSTATUS=3,GXQRURL=@AADEURL WHERE GXID=(select GXMDSHID from GXMDSYNHEADREL where GXDOCUUID=@TentID)";
                                                            BOCmd.Parameters.Add(new SqlParameter("@CDate", Doc["CDATE"]));
                                                            BOCmd.Parameters.Add(new SqlParameter("@AADEUID", myData.Rows[0]["AADEUID"]));
                                                            BOCmd.Parameters.Add(new SqlParameter("@AADEMARK", myData.Rows[0]["AADEMARK"]));
                                                            BOCmd.Parameters.Add(new SqlParameter("@AADEURL", myData.Rows[0]["AADEURL"]));
                                                            BOCmd.Parameters.Add(new SqlParameter("@TentID", TentID));
                                                            BOConn.Open();
                                                            BOCmd.ExecuteNonQuery();
                                                            BOConn.Close();
                                                        }
                                                        Thread.Sleep(sleep);
                                                        using (SqlCommand BOCmd = new SqlCommand())
                                                        {
                                                            BOCmd.Connection = BOConn;
                                                            // The same UID and mark are stored on the trade
                                                            // entry's extension row for TentID. Its three status
                                                            // columns are set to 3 and the last check date to
                                                            // the server's current time.
                                                            BOCmd.CommandText = @"UPDATE gxtradeentryext SET GXEBMARK=@GXEBMARK,GXEBUNIQUEID=@GXEBUNIQUEID,GXEBSTATUS=3,GXEBSUBSTATUS=3,GXEBCLASSUBSTATUS=3,GXEBLASTCHKDATE=GETDATE() where GXTENTID=@TentID";
                                                            BOCmd.Parameters.Add(new SqlParameter("@GXEBUNIQUEID", myData.Rows[0]["AADEUID"]));
                                                            BOCmd.Parameters.Add(new SqlParameter("@GXEBMARK", myData.Rows[0]["AADEMARK"]));
                                                            BOCmd.Parameters.Add(new SqlParameter("@TentID", TentID));
                                                            BOConn.Open();
                                                            BOCmd.ExecuteNonQuery();
                                                            BOConn.Close();
                                                        }
                                                    }

                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                SetError.NewError("SyncComInvoiceMyDATA", ex + "\nDOCID: " + Doc["ID"]?.ToString(), ex.Message);
                                            }
                                            // GXTRADECODE is the number the back office gave the
                                            // new trade entry. It is stored as DOC.BOCODE and
                                            // appended to the picking history below, and if the
                                            // entry is not found, ToString throws.
                                            string tradecode = "";
                                            using (SqlConnection BOConn = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand BOCmd = new SqlCommand())
                                                {
                                                    BOCmd.Connection = BOConn;
                                                    BOCmd.CommandText = @"SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";
                                                    BOCmd.Parameters.Add(new SqlParameter("@gxid", TentID));
                                                    BOConn.Open();
                                                    tradecode = BOCmd.ExecuteScalar().ToString();
                                                    BOConn.Close();
                                                }
                                            }
                                            using (SqlConnection Mobile = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand MobileCmd = new SqlCommand())
                                                {
                                                    MobileCmd.Connection = Mobile;
                                                    // Marks the mobile document sent and links it to the
                                                    // new commercial entry through DOCGUID. The update
                                                    // runs through SqlDataAdapter.Fill, which executes
                                                    // the statement and fills no rows.
                                                    MobileCmd.CommandText = @"Update DOC set SENT=1,BOCODE=@BOCDE,BOID=@BOID where ID=@ID;";
                                                    MobileCmd.Parameters.Add(new SqlParameter("@ID", Doc["ID"]));
                                                    MobileCmd.Parameters.Add(new SqlParameter("@BOCDE", tradecode));
                                                    MobileCmd.Parameters.Add(new SqlParameter("@BOID", DOCGUID));
                                                    using (SqlDataAdapter to4 = new SqlDataAdapter(MobileCmd))
                                                    {
                                                        DataTable tos = new DataTable();
                                                        to4.Fill(tos);
                                                    }
                                                }
                                                  
                                            }

                                            // The picking follow-up runs only for picking invoices
                                            // where NUMBER2 gave a non-zero order ID.
                                            // emailstringhead is reused here for the picking order
                                            // customer's name, which ends up in GXSTRINGFIELD6 of
                                            // the new trade entry.
                                            if (PICKING && gnomonid != 0)
                                            {
                                                using (SqlConnection mobConn = new Connection().MobileConnection())
                                                {
                                                    using (SqlCommand MobileCmd = new SqlCommand())
                                                    {
                                                        MobileCmd.Connection = mobConn;
                                                        MobileCmd.CommandText = @"select cus.name from doc inner join cus on cus.id = doc.cusid where doc.id =@doc";
                                                        MobileCmd.Parameters.Add(new SqlParameter("@doc", gnomonid));
                                                        mobConn.Open();

                                                        emailstringhead = MobileCmd.ExecuteScalar().ToString();
                                                        mobConn.Close();
                                                    }

                                                }
                                                using (SqlConnection mobConn = new Connection().MobileConnection())
                                                {
                                                    using (SqlCommand MobileCmd = new SqlCommand())
                                                    {
                                                        MobileCmd.Connection = mobConn;
                                                        // The picking order gets the current local time as
                                                        // BDATE, sent as yyyy-MM-dd HH:mm:ss text, together
                                                        // with the invoice's notes.
                                                        MobileCmd.CommandText = @"update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                        MobileCmd.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                        MobileCmd.Parameters.Add(new SqlParameter("@Notes", Doc["NOTES"]));
                                                        MobileCmd.Parameters.Add(new SqlParameter("@DOCID2", gnomonid));
                                                        mobConn.Open();
                                                        MobileCmd.ExecuteNonQuery();
                                                        mobConn.Close();
                                                    }

                                                }


                                                // Each invoiced line updates the matching lines of
                                                // the picking order: in the back office by item
                                                // (GXITCPID), in the mobile database by STOID. Every
                                                // picking line with that item is updated, not just
                                                // one.
                                                foreach (DataRow drDod in docd.Rows) //update gnomon dods
                                                {
                                                    
                                                    if (drDod["DOCID"].Equals(Doc["ID"]))
                                                    {
                                                        string invoicehistory = "";
                                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmdd = new SqlCommand())
                                                            {
                                                                cmdd.Connection = conn;
                                                                cmdd.CommandText = @"SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";
                                                                cmdd.Parameters.Add(new SqlParameter("@gxid", TentID));
                                                                conn.Open();
                                                                tradecode = cmdd.ExecuteScalar().ToString();
                                                                conn.Close();
                                                            }

                                                        }
                                                        object boid;
                                                        // The value getBOID returns for "STO" and the line's
                                                        // STOID is matched against GXITCPID in both
                                                        // back-office statements below.
                                                        boid = getBOID("STO", drDod["STOID"]);
                                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmdd = new SqlCommand())
                                                            {
                                                                cmdd.Connection = conn;
                                                                cmdd.CommandText = @"SELECT GXSTRINGFIELD2 FROM GXCOMMERCENTRYLINES where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                // bocode is the picking order's commercial entry ID;
                                                                // its GXTENTID selects the lines to read and update.
                                                                cmdd.Parameters.Add(new SqlParameter("@GXTENTID", bocode.ToString().ToUpper()));
                                                                cmdd.Parameters.Add(new SqlParameter("@GXITEMID", boid.ToString().ToUpper()));
                                                                conn.Open();

                                                                // When the picking order has no line for the item,
                                                                // the history is taken as empty.
                                                                invoicehistory = Convert.ToString(cmdd.ExecuteScalar());
                                                                conn.Close();
                                                            }

                                                        }

                                                        // The history keeps trade codes separated by "/" and
                                                        // is cut to its last 100 characters. For example,
                                                        // "A1/A2" plus code "A3" gives "A1/A2/A3", a
                                                        // 110-character result loses its first 10
                                                        // characters, and an empty history becomes "/A3".
                                                        invoicehistory = invoicehistory + "/" + tradecode;
                                                        invoicehistory = invoicehistory.Substring(Math.Max(0, invoicehistory.Length - 100));


                                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmdd = new SqlCommand())
                                                            {
                                                                cmdd.Connection = conn;
                                                                // Adds the picked quantity to GXFLOATFIELD2 of the
                                                                // source lines and replaces their comments and
                                                                // history. A blank ITEMS or NOTES is sent as NULL.
                                                                cmdd.CommandText = @"update GXCOMMERCENTRYLINES set GXFLOATFIELD2=GXFLOATFIELD2+@PickedQuantity,GXCOMMENTS=@NOTES,GXSTRINGFIELD2=@InvoiceHistory where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                cmdd.Parameters.Add(new SqlParameter("@GXTENTID", bocode.ToString().ToUpper()));
                                                                cmdd.Parameters.Add(new SqlParameter("@GXITEMID", boid.ToString().ToUpper()));
                                                                cmdd.Parameters.Add(new SqlParameter("@NOTES", String.IsNullOrEmpty(drDod["NOTES"].ToString()) ? (dynamic)DBNull.Value : drDod["NOTES"]));
                                                                cmdd.Parameters.Add(new SqlParameter("@PickedQuantity", String.IsNullOrEmpty(drDod["ITEMS"].ToString()) ? (dynamic)DBNull.Value : drDod["ITEMS"]));
                                                                cmdd.Parameters.Add(new SqlParameter("@InvoiceHistory", invoicehistory));
                                                                conn.Open();
                                                                cmdd.ExecuteNonQuery();
                                                                conn.Close();
                                                            }

                                                        }
                                                        using (SqlConnection MobileConn = new Connection().MobileConnection())
                                                        {
                                                            using (SqlCommand MobileCmd = new SqlCommand())
                                                            {
                                                                MobileCmd.Connection = MobileConn;
                                                                // The mobile picking lines get the same increment on
                                                                // ITEMSB, the notes in Notes and the history in
                                                                // Notes2, matched by picking order ID and STOID.
                                                                MobileCmd.CommandText = @"update dod set ITEMSB=ITEMSB+@ITEMSB,Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";
                                                                MobileCmd.Parameters.Add(new SqlParameter("@ID", gnomonid));
                                                                MobileCmd.Parameters.Add(new SqlParameter("@ITEMSB", String.IsNullOrEmpty(drDod["ITEMS"].ToString()) ? (dynamic)DBNull.Value : drDod["ITEMS"]));
                                                                MobileCmd.Parameters.Add(new SqlParameter("@NOTES", String.IsNullOrEmpty(drDod["NOTES"].ToString()) ?(dynamic)DBNull.Value: drDod["NOTES"]));
                                                                MobileCmd.Parameters.Add(new SqlParameter("@InvoiceHistory", invoicehistory));
                                                                MobileCmd.Parameters.Add(new SqlParameter("@STOID", drDod["STOID"]));
                                                                MobileConn.Open();
                                                                MobileCmd.ExecuteNonQuery();
                                                                MobileConn.Close();
                                                            }

                                                        }
                                                    }
                                                }
                                                // Called after all picking lines are updated, with
                                                // the invoice lines, the picking order's back-office
                                                // ID and the new entry's DOCGUID.
                                                GalaxyMetasximatismos(docd, bocode.ToString(), DOCGUID, 0, 0);
                                                using (SqlConnection BOConn = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand BOCmd = new SqlCommand())
                                                    {
                                                        BOCmd.Connection = BOConn;
                                                        // The picking order's trade entry, reached through
                                                        // its commercial entry, takes the invoice notes and
                                                        // has GXBOOLEANFIELD1 set to 0.
                                                        BOCmd.CommandText = @"update GXTRADEENTRY set GXCOMMENTS=@NOTES,GXBOOLEANFIELD1=0 where gxid=(select gxtentid from GXCOMMERCIALENTRY where gxid=@gxid);";
                                                        BOCmd.Parameters.Add(new SqlParameter("@gxid", bocode));
                                                        BOCmd.Parameters.Add(new SqlParameter("@NOTES", Doc["Notes"] == null ? (dynamic)DBNull.Value : Doc["Notes"]));
                                                        BOConn.Open();
                                                        BOCmd.ExecuteNonQuery();
                                                        BOConn.Close();
                                                    }


                                                }
                                                using (SqlConnection BOConn = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand BOCmd = new SqlCommand())
                                                    {
                                                        BOCmd.Connection = BOConn;
                                                        BOCmd.CommandText = @"update GXTRADEENTRY set GXSTRINGFIELD6=@GXSTRINGFIELD6 where gxid=@GXTENDID;";
                                                        BOCmd.Parameters.Add(new SqlParameter("@GXTENDID", TentID));
                                                        // The new trade entry gets the picking order's
                                                        // customer name, after a fixed Greek label, in
                                                        // GXSTRINGFIELD6.
                                                        BOCmd.Parameters.Add(new SqlParameter("@GXSTRINGFIELD6", "Πελάτης " + emailstringhead));
                                                        BOConn.Open();

                                                        BOCmd.ExecuteNonQuery();
                                                        BOConn.Close();
                                                    }


                                                }

                                            }


                                            // AlwaysPrint is parsed with TryParse, so an
                                            // unparsable value counts as false. The dot row for
                                            // DotBOID must exist, or Rows[0] throws, and by then
                                            // the document has already been marked sent.
                                            bool ispreview = false;
                                            using (SqlConnection Mobile = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand MobileCmd = new SqlCommand())
                                                {
                                                    MobileCmd.Connection = Mobile;
                                                    MobileCmd.CommandText = @"select AlwaysPrint from dot where BOID=@DotBOID;";
                                                    MobileCmd.Parameters.Add(new SqlParameter("@DotBOID", Doc["DotBOID"]));
                                                    using (SqlDataAdapter to4 = new SqlDataAdapter(MobileCmd))
                                                    {
                                                        DataTable tos = new DataTable();
                                                        to4.Fill(tos);
                                                        bool.TryParse(tos.Rows[0][0].ToString(), out ispreview);
                                                    }
                                                }

                                            }


                                            // Both operands are already-computed values, so |
                                            // gives the same result as || here. A non-blank
                                            // ISPRINT must parse with bool.Parse, and either a
                                            // true ISPRINT or AlwaysPrint triggers printing.
                                            if ((!string.IsNullOrWhiteSpace(Doc["ISPRINT"].ToString()) && bool.Parse(Doc["ISPRINT"].ToString())) | (ispreview))
                                            {
                                                // PrintOrder is asked to print the new trade entry,
                                                // identified by TentID in lower case; its return
                                                // value is not read.
                                                oConn.ExecuteOperation("slgServices:orgaaPrintItOut", "PrintOrder", new object[] { TentID.ToLower() });
                                            }
                                        }
                                    }
                                

                                }
                                catch (Exception ex)
                                {
                                    // On a per-document failure, the exception and document ID are
                                    // logged as SyncComInvoice2 and the loop continues. Steps
                                    // already done for the document, such as a completed post or
                                    // the DOC update, are not undone.
                                    Console.WriteLine(ex + "" + "");
                                    SetError.NewError("SyncComInvoice2", ex + "\nDOCID: " + Doc["ID"]?.ToString(), ex.Message);
                                }

                            }
                        }
                        catch (Exception e)
                        {
                            // Reached only for failures outside the per-document handling, such as
                            // loading the queue. The run then ends, and the remaining documents
                            // wait for a later call.
                            Console.WriteLine(e + "" + "");
                            SetError.NewError("SyncComInvoice3", e, e.Message);
                        }
                        return;
                    });
                    // Cleared after the awaited task has gone through all documents, so the next
                    // call can start a new run.
                    GalaxySynchronisation.isComInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                // Logs under SyncComInvoice4. Clearing the flag here as well keeps a failure from
                // leaving every later call returning at once.
                Console.WriteLine(ex + "" + "");
                SetError.NewError("SyncComInvoice4", ex, ex.Message);
                GalaxySynchronisation.isComInvoiceBusy = false;
            }
        }
    }
}
