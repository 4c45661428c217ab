/*
 * Pushes new records from the mobile database to the remote service reached through
 * lormetroClient, then copies the resulting back-office values back into the mobile tables.
 * SendCustomers works in two phases on a thread-pool task. First it posts professions that have no
 * BOID yet. Then it posts customers flagged new, with their addresses, as trader, site, customer
 * and company-site rows. After each post it reads the matching ORGVW view from the back-office
 * database by BOID and writes those columns back to the mobile row, mapping some foreign keys
 * through CommonFunctions.getMOBID; the isCusBuzy flag keeps a second call from starting while a
 * run is in progress.
 */
using TalriRel.Connections;
using TalriRel.Settings;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
        /// <summary>
        /// Being async void, the method returns to its caller at the first await, so callers cannot
        /// wait on it or observe its exceptions; failures are only reported through Console and
        /// SetError.NewError. A call made while isCusBuzy is true does nothing.
        /// </summary>
        public async static void SendCustomers()
        {
            try
            {
                // The flag is checked and set on the caller's thread before the work is queued,
                // and it stays true until the awaited task finishes. Both the normal path and the
                // outer catch clear it.
                if (!isCusBuzy)
                {
                    isCusBuzy = true;
                    // The database and remote work runs on the thread pool. Every exception inside
                    // is caught by the catch at the end of the lambda, so the await completes
                    // normally and the flag reset after it still runs.
                    await Task.Run(() =>
                    {
                        try
                        {
                            // Only row 0 of this table is read later, for CompanyID, CurrencyID
                            // and SiteID, which are lowercased before being written into customer
                            // rows.
                            DataTable dtGalaxy = ReadXml.Galaxy;

                            // The cookie is fetched once per run and passed to both GetInstance
                            // calls, so the profession and customer phases use the same session.
                            byte[] Cookie = DalreTix.Sand.RemoteExt.lormetroClient.GetCookie(new Connection().InitSLChannel());
                            #region Profession
                            DataTable dtNewProfession = new DataTable();
                            // Each database access creates its own Connection object and disposes
                            // the SqlConnection as soon as the read or write is done.
                            using (SqlConnection ConMobile = new Connection().MobileConnection())
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = ConMobile;
                                    // A null BOID marks a profession that has never been posted. A
                                    // successful write-back below fills BOID, so that row is not
                                    // picked up again by a later run.
                                    cmd.CommandText = "Select * from MBProfession  where boid is null;";
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        da.Fill(dtNewProfession);
                                    }
                                }
                            }
                            Console.WriteLine("dtNewProfession rows: " + dtNewProfession.Rows.Count);
                            string boid;
                            int galcode;
                            DataSet dsprofession;
                            DataRow rowprofession;
                            Guid UIN;

                            using (DalreTix.Sand.RemoteExt.lormetroClient C = DalreTix.Sand.RemoteExt.lormetroClient.GetInstance(Cookie))
                            {
                                foreach (DataRow row in dtNewProfession.Rows)
                                {
                                    // The GUID string becomes the GXID of the new back-office
                                    // profession and is the key used afterwards to find it in
                                    // ORGVW_Profession.
                                    UIN = Guid.NewGuid();
                                    boid = UIN.ToString();
                                    using (SqlConnection ConBO = new Connection().BackOfficeConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = ConBO;
                                            // The next code is one above the largest numeric
                                            // GXCODE: with codes 1, 7 and 41 on file, galcode
                                            // becomes 42. The maximum is read again for every
                                            // profession, so each insert sees the code of the one
                                            // posted before it.
                                            cmd.CommandText = "select max(CONVERT(INT, GXCODE)) from GXProfession;";
                                            // ExecuteScalar needs an explicitly opened connection,
                                            // unlike the data adapters in this method, which open
                                            // and close their own.
                                            ConBO.Open();
                                            galcode = int.Parse(cmd.ExecuteScalar().ToString()) + 1;
                                        }
                                    }
                                    dsprofession = new DataSet();
                                    // DbNewMaster returns an empty master dataset for the entity.
                                    // Its tables are logged with their row counts before the
                                    // single gxProfession row is added.
                                    dsprofession = C.DbNewMaster("Galaxy.Profession");
                                    foreach (DataTable table in dsprofession.Tables)
                                        Console.WriteLine(table.TableName + " Rows Count:" + table.Rows.Count);
                                    rowprofession = dsprofession.Tables["gxProfession"].NewRow();
                                    rowprofession["GXID"] = boid;
                                    rowprofession["GXCODE"] = galcode;
                                    rowprofession["GXDESCRIPTION"] = row["Description"];
                                    dsprofession.Tables["gxProfession"].Rows.Add(rowprofession);
                                    // FixDefaultValues runs on the remote side before
                                    // DbPostMaster. The dataset it returns replaces the local one,
                                    // so the post sends whatever defaults the operation filled in.
                                    dsprofession = (DataSet)C.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { dsprofession });
                                    C.DbPostMaster(dsprofession);

                                    // Only the write-back is guarded here. A failure while
                                    // computing the code or posting escapes to the task-level
                                    // catch and ends the whole run, including the customer phase.
                                    try
                                    {
                                        DataTable dtProf = new DataTable();
                                        using (SqlConnection ConBo = new Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = ConBo;
                                                // The view is queried by the BOID just posted. The
                                                // mobile profession, matched by its own ID, then
                                                // takes the view's Code, Description and BOID.
                                                cmd.CommandText = "Select * From ORGVW_Profession Where BOID=@BOID";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", boid));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                {
                                                    dtProf.TableName = "Profession";
                                                    da.Fill(dtProf);
                                                }
                                            }
                                        }
                                        Console.WriteLine("dtProf.Rows:" + dtProf.Rows.Count + ",BOID:" + boid);
                                        using (SqlConnection ConMobile = new Connection().MobileConnection())
                                        {
                                            foreach (DataRow rowProf in dtProf.Rows)
                                            {
                                                Console.WriteLine("row[ID]:" + row["ID"]?.ToString() + ",rowProf[Code]:" + rowProf["Code"]?.ToString() + ",rowProf[Description]:" + rowProf["Description"]?.ToString() + ", rowProf[BOID]:" + rowProf["BOID"]?.ToString());
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = ConMobile;
                                                    cmd.CommandText = " Update MBProfession SET code = @Code, Description = @Description, BOID = @BOID where ID=@ID";
                                                    cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Code", rowProf["Code"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Description", rowProf["Description"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", rowProf["BOID"]));
                                                    ConMobile.Open();
                                                    cmd.ExecuteNonQuery();
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex);
                                        SetError.NewError("Set Profession", ex + "", ex.Message);
                                    }
                                }
                            }
                            // Logged when the profession phase has finished.
                            Console.WriteLine("Επάγγελμα Τέλος");
                            #endregion

                            #region Customers
                            DataTable dtNewCustomer = new DataTable();
                            using (SqlConnection ConMobile = new Connection().MobileConnection())
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = ConMobile;
                                    // Professions are posted first so that ProfID, taken from
                                    // MBProfession.BOID, is already set for professions created on
                                    // the mobile side. The left join from Cus to Adr gives one row
                                    // per address, so a customer with two addresses appears twice
                                    // with the same CustID. A customer with no address still gives
                                    // one row, with null address columns. CusBOID is null for
                                    // customers never posted, and that decides between insert and
                                    // update below.
                                    cmd.CommandText = "Select cus.ID as CustID, cus.CODE as CustCode, cus.NAME as CustName, cus.TITLE as Title, b.BOID as TaxOID, cus.TAXCODE as TaxCode, c.BOID as ProfID, cus.BOID CusBOID, adr.ID as AdrID, adr.CODE as AdrCode, adr.ADDRESS as CustAddress, adr.CITY as City, a.BOID as CityID, e.BOID as CountryID, adr.ZIP as PostalCode, adr.TEL as Phone1, adr.TEL1 as Phone2, adr.MOB as Mobile, adr.EMAIL as Email,adr.StreetNumber,adr.BranchNumber, adr.ELECTRPAYCODE as ELECTRPAYCODE, adr.BOID AdrBOID from Cus left join Adr on cusid=cus.id left join MBCity a on a.ID = ADR.MBCity left join MBPrefecture d on a.PREFID = d.id left join MBCountry e on e.ID = d.CNTRID left join MBTaxOffice b on cus.MBTaxOfficeID =b.ID left join MBProfession c on cus.MBProfessionID =c.ID where cus.new=1;";
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        da.Fill(dtNewCustomer);
                                    }
                                }
                            }
                            // Row count logged before the customer loop starts.
                            Console.WriteLine("dtNewCustomer rows: " + dtNewCustomer.Rows.Count);

                            using (DalreTix.Sand.RemoteExt.lormetroClient C = DalreTix.Sand.RemoteExt.lormetroClient.GetInstance(Cookie))
                            {
                                // This try sits outside the foreach, so an exception for one
                                // customer is logged and every remaining customer is skipped until
                                // the next run.
                                try
                                {
                                    foreach (DataRow row in dtNewCustomer.Rows)
                                    {
                                        // Four fresh ids are made for every row. On insert all
                                        // four are used. On update the customer and trader ids are
                                        // replaced by the existing ones, and each site id is
                                        // replaced only if a matching site is found.
                                        UIN = Guid.NewGuid();
                                        string strTraderID = UIN.ToString();
                                        UIN = Guid.NewGuid();
                                        string strTraderSiteID = UIN.ToString();
                                        UIN = Guid.NewGuid();
                                        string strCustomerID = UIN.ToString();
                                        UIN = Guid.NewGuid();
                                        string strCustomerSiteID = UIN.ToString();
                                        DataSet oDS = new DataSet();
                                        oDS = C.DbNewMaster("Galaxy.Trader");

                                        Console.WriteLine("CusBOID: " + row["CusBOID"]?.ToString());

                                        // Insert branch: a fresh master dataset is requested and
                                        // every row below is created new.
                                        if (row["CusBOID"].Equals(DBNull.Value))
                                        {
                                            Console.WriteLine("insert");
                                            oDS = C.DbNewMaster("Galaxy.Trader");
                                        }
                                        else
                                        {
                                            Console.WriteLine("update");
                                            // Update branch: CusBOID is the back-office customer
                                            // GXID. Its trader is looked up in GXCUSTOMER and the
                                            // whole trader master is loaded, so the edits below
                                            // change existing rows in that dataset.
                                            strCustomerID = row["CusBOID"].ToString().ToUpper();
                                            using (SqlConnection ConBo = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = ConBo;
                                                    cmd.CommandText = "select GXTRDRID from GXCUSTOMER where gxid=@gxid;";

                                                    cmd.Parameters.Add(new SqlParameter("@gxid", strCustomerID));
                                                    ConBo.Open();
                                                    strTraderID = cmd.ExecuteScalar().ToString().ToUpper();
                                                    ConBo.Close();
                                                }
                                            }
                                            oDS = C.DbGetMasterByID("Galaxy.Trader", strTraderID);
                                            // rowCustSite starts as an unattached new row. It is
                                            // replaced by the customer site whose GXID equals the
                                            // address's AdrBOID, compared in upper case. If none
                                            // matches, strCustomerSiteID keeps its fresh GUID and
                                            // a new customer site is created further down.
                                            DataRow rowCustSite = oDS.Tables["GXCUSTOMERSITE"].NewRow();
                                            foreach (DataRow rowcs in oDS.Tables["GXCUSTOMERSITE"].Rows)
                                            {

                                                if (rowcs["GXID"].ToString().ToUpper().Equals(row["AdrBOID"].ToString().ToUpper()))
                                                {
                                                    rowCustSite = rowcs;
                                                    strCustomerSiteID = rowcs["GXID"].ToString();
                                                    break;
                                                }
                                            }
                                            // The trader site is the one the matched customer site
                                            // points to through GXTRDSID. Without a match
                                            // strTraderSiteID keeps its fresh GUID, so the address
                                            // is also added as a new trader site.
                                            foreach (DataRow rowts in oDS.Tables["GXTRADERSITE"].Rows)
                                            {
                                                if (rowts["GXID"].ToString().ToUpper().Equals(rowCustSite["GXTRDSID"].ToString().ToUpper()))
                                                {
                                                    strTraderSiteID = rowts["GXID"].ToString();
                                                    break;
                                                }
                                            }
                                        }
                                        Console.WriteLine("strTraderID:" + strTraderID + ",strTraderSiteID:" + strTraderSiteID + ",strCustomerID:" + strCustomerID + ",strCustomerSiteID:" + strCustomerSiteID);

                                        DataRow rowITEM;
                                        #region Trader
                                        // On insert a new gxTrader row is filled and then added at
                                        // the end of this region. On update the loaded GXTRADER
                                        // row with the trader id, compared ignoring case, is
                                        // edited in place. Both spellings name the same table,
                                        // because DataSet table lookup ignores case when only one
                                        // table matches.
                                        rowITEM = row["CusBOID"].Equals(DBNull.Value) ? oDS.Tables["gxTrader"].NewRow() : oDS.Tables["GXTRADER"].AsEnumerable().Where(p => p.Field<string>("GXID").Equals(strTraderID, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                                        rowITEM["GXID"] = strTraderID;
                                        rowITEM["GXTAXOID"] = row["TaxOID"].Equals(DBNull.Value) ? DBNull.Value : row["TaxOID"];
                                        rowITEM["GXPROFID"] = row["ProfID"].Equals(DBNull.Value) ? DBNull.Value : row["ProfID"];
                                        // GXCODE comes from the mobile code only on insert; an
                                        // existing trader keeps its back-office code.
                                        rowITEM["GXCODE"] = row["CusBOID"].Equals(DBNull.Value) ? row["CustCode"] : rowITEM["GXCODE"];
                                        // A missing name becomes "No Name", while a missing Title
                                        // or TaxCode is passed on as null.
                                        rowITEM["GXNAME"] = row["CustName"].Equals(DBNull.Value) ? "No Name" : row["CustName"];
                                        rowITEM["GXDISTTITLE"] = row["Title"].Equals(DBNull.Value) ? null : row["Title"];
                                        rowITEM["GXTIN"] = row["TaxCode"].Equals(DBNull.Value) ? null : row["TaxCode"];
                                        if (row["CusBOID"].Equals(DBNull.Value))
                                            oDS.Tables["gxTrader"].Rows.Add(rowITEM);
                                        #endregion

                                        #region TraderSite
                                        // When an update finds no trader site, ?? falls back to a
                                        // new row. That is why the Detached state, rather than
                                        // CusBOID, decides the defaults below and whether the row
                                        // is added.
                                        rowITEM = row["CusBOID"].Equals(DBNull.Value) ? oDS.Tables["GXTRADERSITE"].NewRow() : oDS.Tables["GXTRADERSITE"].AsEnumerable().Where(p => p.Field<string>("GXID").Equals(strTraderSiteID, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault() ?? oDS.Tables["GXTRADERSITE"].NewRow();
                                        rowITEM["GXID"] = strTraderSiteID;
                                        rowITEM["GXTRDRID"] = strTraderID;
                                        rowITEM["GXREGNID"] = row["CityID"];
                                        rowITEM["GXCNTRID"] = row["CountryID"];
                                        // A missing address code becomes "001".
                                        rowITEM["GXCODE"] = row["AdrCode"].Equals(DBNull.Value) ? "001" : row["AdrCode"];
                                        // The fixed description and GXADDRESSSTATUS 2 are set only
                                        // on a new, detached site; an existing site keeps its own
                                        // values.
                                        rowITEM["GXDescription"] = rowITEM.RowState == DataRowState.Detached ? "Κεντρικό" : rowITEM["GXDescription"];
                                        rowITEM["GXADDRESSSTATUS"] = rowITEM.RowState == DataRowState.Detached ? 2 : rowITEM["GXADDRESSSTATUS"];
                                        rowITEM["GXSTREET"] = row["CustAddress"].Equals(DBNull.Value) ? null : row["CustAddress"];
                                        rowITEM["GXSTREETNUMBER"] = row["StreetNumber"].Equals(DBNull.Value) ? null : row["StreetNumber"];
                                        rowITEM["gxTaxRegCode"] = row["BranchNumber"].Equals(DBNull.Value) ? null : row["BranchNumber"];
                                        rowITEM["GXPOSTALCODE"] = row["PostalCode"].Equals(DBNull.Value) ? null : row["PostalCode"];
                                        rowITEM["GXPHONE1"] = row["Phone1"].Equals(DBNull.Value) ? null : row["Phone1"];
                                        rowITEM["GXPHONE2"] = row["Phone2"].Equals(DBNull.Value) ? null : row["Phone2"];
                                        rowITEM["GXMOBILE"] = row["Mobile"].Equals(DBNull.Value) ? null : row["Mobile"];
                                        rowITEM["GXEMAIL"] = row["Email"].Equals(DBNull.Value) ? null : row["Email"];
                                        rowITEM["GXELECTRCOMPPAYCODE"] = row["ELECTRPAYCODE"].Equals(DBNull.Value) ? null : row["ELECTRPAYCODE"];
                                        if (rowITEM.RowState == DataRowState.Detached)
                                            oDS.Tables["GXTRADERSITE"].Rows.Add(rowITEM);
                                        #endregion

                                        #region Customer
                                        // On update the customer row is found by strCustomerID.
                                        // Company and currency come from the settings row on both
                                        // paths, and unlike the trader code, GXCODE is rewritten
                                        // from the mobile code each time, falling back to
                                        // "000000".
                                        rowITEM = row["CusBOID"].Equals(DBNull.Value) ? oDS.Tables["gxCustomer"].NewRow() : oDS.Tables["gxCustomer"].AsEnumerable().Where(p => p.Field<string>("GXID").Equals(strCustomerID, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                                        rowITEM["GXID"] = strCustomerID;
                                        rowITEM["GXTRDRID"] = strTraderID;
                                        rowITEM["GXCOMPID"] = dtGalaxy.Rows[0]["CompanyID"].ToString().ToLower();
                                        rowITEM["GXCURRID"] = dtGalaxy.Rows[0]["CurrencyID"].ToString().ToLower();
                                        rowITEM["GXCODE"] = row["CustCode"].Equals(DBNull.Value) ? "000000" : row["CustCode"];

                                        if (row["CusBOID"].Equals(DBNull.Value))
                                            oDS.Tables["gxCustomer"].Rows.Add(rowITEM);
                                        #endregion

                                        #region CustomerSite
                                        // The customer site ties the customer id to the trader
                                        // site id chosen above. Like the trader site, it falls
                                        // back to a new row when an update finds no match.
                                        rowITEM = row["CusBOID"].Equals(DBNull.Value) ? oDS.Tables["GXCUSTOMERSITE"].NewRow() : oDS.Tables["GXCUSTOMERSITE"].AsEnumerable().Where(p => p.Field<string>("GXID").Equals(strCustomerSiteID, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault() ?? oDS.Tables["GXCUSTOMERSITE"].NewRow();
                                        rowITEM["GXID"] = strCustomerSiteID;
                                        rowITEM["GXCUSTID"] = strCustomerID;
                                        rowITEM["GXTRDSID"] = strTraderSiteID;
                                        // The fixed id, lowercased, is set only on a new site; an
                                        // existing site keeps its GXSVSTID.
                                        rowITEM["GXSVSTID"] = rowITEM.RowState == DataRowState.Detached ? "D69BF9D8-08E2-4CC6-A803-1581FA9DABED".ToLower() : rowITEM["GXSVSTID"];
                                        if (rowITEM.RowState == DataRowState.Detached)
                                            oDS.Tables["GXCUSTOMERSITE"].Rows.Add(rowITEM);
                                        #endregion
                                        #region CMPSCustomer
                                        // On update the first GXCMPSCUSTOMER row of the loaded
                                        // master is reused, and only its trader and customer ids
                                        // are rewritten.
                                        rowITEM = row["CusBOID"].Equals(DBNull.Value) ? oDS.Tables["GXCMPSCUSTOMER"].NewRow() : oDS.Tables["GXCMPSCUSTOMER"].Rows[0];
                                        // A new GXID is written only for a new row; an existing
                                        // row keeps its GXID.
                                        rowITEM["GXID"] = row["CusBOID"].Equals(DBNull.Value) ? Guid.NewGuid().ToString() : rowITEM["GXID"];
                                        rowITEM["GXTRDRID"] = strTraderID;
                                        rowITEM["GXCUSTID"] = strCustomerID;
                                        // Company and site ids from the settings row are written
                                        // only for a new row; an existing row keeps its own.
                                        rowITEM["GXCOMPID"] = row["CusBOID"].Equals(DBNull.Value) ? dtGalaxy.Rows[0]["CompanyID"].ToString().ToLower() : rowITEM["GXCOMPID"];
                                        rowITEM["GXCMPSID"] = row["CusBOID"].Equals(DBNull.Value) ? dtGalaxy.Rows[0]["SiteID"].ToString().ToLower() : rowITEM["GXCMPSID"];
                                        if (row["CusBOID"].Equals(DBNull.Value))
                                            oDS.Tables["GXCMPSCUSTOMER"].Rows.Add(rowITEM);
                                        #endregion
                                        // As with professions, remote defaults are applied to the
                                        // whole trader master before it is posted in one call.
                                        oDS = (DataSet)C.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { oDS });
                                        C.DbPostMaster(oDS);
                                        // Stamps the other rows of the same mobile customer with
                                        // the id just used, so that they take the update branch
                                        // and attach their addresses to this trader instead of
                                        // creating a second one. For customer 7 with addresses A
                                        // and B, the row for A inserts. The row for B then loads
                                        // that trader and, unless B's AdrBOID matches a site, adds
                                        // new sites for B. The value is stored as a Guid or a
                                        // string to match the column's type.
                                        foreach (DataRow rowSame in dtNewCustomer.Rows)
                                            if (rowSame != row && rowSame["CustID"].Equals(row["CustID"]) && rowSame["CusBOID"].Equals(DBNull.Value))
                                                rowSame["CusBOID"] = dtNewCustomer.Columns["CusBOID"].DataType == typeof(Guid) ? (object)Guid.Parse(strCustomerID) : strCustomerID;

                                        DataTable dtCus = new DataTable();
                                        DataTable rowAdr = new DataTable();
                                        using (SqlConnection ConBo = new Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = ConBo;
                                                // Reads the customer back as the view presents it,
                                                // keyed by the back-office customer id, to overwrite
                                                // the mobile CUS row.
                                                cmd.CommandText = "Select * From ORGVW_CUSTOMER Where BOID=@BOID";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", strCustomerID));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                {
                                                    dtCus.TableName = "CUS";
                                                    da.Fill(dtCus);
                                                }
                                            }
                                        }
                                        #region update CUS
                                        using (SqlConnection ConMobile = new Connection().MobileConnection())
                                        {
                                            foreach (DataRow rowCU in dtCus.Rows)
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = ConMobile;
                                                    // Builds one UPDATE from every column the view
                                                    // returns. Each column name becomes both the target
                                                    // and the parameter name, with a comma before all
                                                    // but the first. Four columns are renamed:
                                                    // TAXOFFICEID to MBTaxOfficeID and PROFESSIONID to
                                                    // MBProfessionID, whose values are mapped to mobile
                                                    // ids through getMOBID, MEROID to SLMID, and
                                                    // gxblocksales to BLOCK_TIMOLOGISI. With view
                                                    // columns CODE, NAME and TAXOFFICEID, the text
                                                    // becomes " Update CUS SET  CODE = @CODE, NAME =
                                                    // @NAME, MBTaxOfficeID = @TAXOFFICEID where ID=@ID".
                                                    cmd.CommandText = " Update CUS SET ";
                                                    int intColCount = dtCus.Columns.Count;
                                                    for (int i = 0; i < intColCount; i++)
                                                    {
                                                        if (dtCus.Columns[i].ColumnName.Equals("TAXOFFICEID"))
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += "MBTaxOfficeID = @" + dtCus.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + dtCus.Columns[i].ColumnName, CommonFunctions.getMOBID("MBTaxOffice", rowCU[i])));
                                                        }
                                                        else if (dtCus.Columns[i].ColumnName.Equals("PROFESSIONID"))
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += "MBProfessionID = @" + dtCus.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + dtCus.Columns[i].ColumnName, CommonFunctions.getMOBID("MBProfession", rowCU[i])));
                                                        }
                                                        else if (dtCus.Columns[i].ColumnName.Equals("MEROID"))
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += "SLMID = @" + dtCus.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + dtCus.Columns[i].ColumnName, rowCU[i]));
                                                        }
                                                        else if (dtCus.Columns[i].ColumnName.Equals("gxblocksales"))
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += "BLOCK_TIMOLOGISI = @" + dtCus.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + dtCus.Columns[i].ColumnName, rowCU[i]));
                                                        }
                                                        else
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += dtCus.Columns[i].ColumnName + " = @" + dtCus.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + dtCus.Columns[i].ColumnName, rowCU[i]));
                                                        }
                                                    }
                                                    cmd.CommandText += " where ID=@ID";
                                                    // The mobile row is matched by CustID from the
                                                    // source query, not by the back-office id used to
                                                    // read the view.
                                                    cmd.Parameters.Add(new SqlParameter("@ID", row["CustID"]));

                                                    // Fill runs the UPDATE and opens and closes the
                                                    // connection itself. The statement returns no rows,
                                                    // so the temporary table stays empty.
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        DataTable dtTemp1 = new DataTable();
                                                        da.Fill(dtTemp1);
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                        using (SqlConnection ConBo = new Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = ConBo;
                                                // The address view is keyed by the customer site id,
                                                // so the ADR row takes the values of the site
                                                // matched or created above.
                                                cmd.CommandText = "Select * From ORGVW_ADDRESS Where BOID=@BOID";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", strCustomerSiteID));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                {
                                                    rowAdr.TableName = "ADR";
                                                    da.Fill(rowAdr);
                                                }
                                            }
                                        }
                                        #region update ADR
                                        using (SqlConnection ConMobile = new Connection().MobileConnection())
                                        {
                                            foreach (DataRow rowD in rowAdr.Rows)
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = ConMobile;
                                                    // Built the same way as the CUS update, with its own
                                                    // renames. CUSID is bound to the mobile CustID
                                                    // instead of the view's value, MBCity and COUNTRY
                                                    // are mapped to mobile ids through getMOBID, and
                                                    // COUNTRY is written to MBCountryID. Each column
                                                    // name and value is logged as the statement is
                                                    // built.
                                                    cmd.CommandText = " Update ADR SET ";
                                                    int intColCount = rowAdr.Columns.Count;
                                                    for (int i = 0; i < intColCount; i++)
                                                    {
                                                        Console.WriteLine(rowAdr.Columns[i].ColumnName + " = " + rowD[i]?.ToString());
                                                        if (rowAdr.Columns[i].ColumnName.Equals("CUSID"))
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += rowAdr.Columns[i].ColumnName + " = @" + rowAdr.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + rowAdr.Columns[i].ColumnName, row["CustID"]));
                                                        }
                                                        else if (rowAdr.Columns[i].ColumnName.Equals("MBCity"))
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += rowAdr.Columns[i].ColumnName + " = @" + rowAdr.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + rowAdr.Columns[i].ColumnName, CommonFunctions.getMOBID("MBCity", rowD[i])));
                                                        }
                                                        else if (rowAdr.Columns[i].ColumnName.Equals("COUNTRY"))
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += " MBCountryID = @" + rowAdr.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + rowAdr.Columns[i].ColumnName, CommonFunctions.getMOBID("MBCountry", rowD[i])));
                                                        }
                                                        else
                                                        {
                                                            cmd.CommandText += i == 0 ? " " : ", ";
                                                            cmd.CommandText += rowAdr.Columns[i].ColumnName + " = @" + rowAdr.Columns[i].ColumnName;
                                                            cmd.Parameters.Add(new SqlParameter("@" + rowAdr.Columns[i].ColumnName, rowD[i]));
                                                        }
                                                    }
                                                    cmd.CommandText += " where ID=@ID";
                                                    // The target is the mobile address row from the
                                                    // source query. For a customer without an address,
                                                    // AdrID is null and the WHERE clause matches no row.
                                                    cmd.Parameters.Add(new SqlParameter("@ID", row["AdrID"]));
                                                    Console.WriteLine(cmd.CommandText);
                                                    Console.WriteLine("ID = " + row["AdrID"]?.ToString());
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        DataTable dtTemp2 = new DataTable();
                                                        da.Fill(dtTemp2);
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Set Customer", ex + "", ex.Message);
                                }
                            }
                            #endregion
                            // Logged after both phases, including when the customer phase stopped
                            // early on an error.
                            Console.WriteLine("Τέλος");
                        }
                        catch (Exception exc)
                        {
                            // Catches anything outside the two guarded blocks, such as a failure
                            // while reading the settings, getting the cookie or posting a
                            // profession, so the awaited task never faults.
                            Console.WriteLine(exc);
                            SetError.NewError("Set Customer", exc + "", exc.Message);
                        }
                    });
                    // Reached once the task completes. Because the inner catch swallows errors,
                    // this is the usual place the flag is cleared.
                    isCusBuzy = false;
                }
            }
            catch (Exception ex) { Console.WriteLine(ex); SetError.NewError("SendCustomers", ex, ex.Message); isCusBuzy = false; }
        }
    }
}
