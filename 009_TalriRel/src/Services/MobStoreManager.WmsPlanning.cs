/*
 * Computes replenishment quantities and saves replenishment plans, quality attributes and
 * quality-check templates. GetReplacementResults loads each item's stock, sales and open
 * quantities in one batch. It then runs the chosen method's SQL expression once per item, with
 * that item's figures declared as variables, and returns the set as XML without the helper tables.
 * The multi-table saves run inside one WmsTransaction call, so a plan and its details, or a
 * template with its attributes and rules, are written in the same call. Failures are logged and
 * become null, 0 or "2#reason".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>Body of GetReplacementResults; the dates are MM/dd/yy text, WarID and STOIDs comma-separated lists.</summary>
    [DataContract]
    public class GetReplacementResultsRequest
    {
        [DataMember] public string StartDate { get; set; }
        [DataMember] public string EndDate { get; set; }
        [DataMember] public string WarID { get; set; }
        /// <summary>
        /// When true, an item's computed Quantity is capped at its MAXQTY, unless that MAXQTY is 0.
        /// </summary>
        [DataMember] public bool MaxQty { get; set; }
        /// <summary>
        /// Parsed by WmsNumber, so blank is 0 and a comma works as a decimal point; it multiplies
        /// average daily sales into SuggestedSafeBlnc.
        /// </summary>
        [DataMember] public string DaysDelivery { get; set; }
        [DataMember] public string DaysStock { get; set; }
        /// <summary>
        /// ID of the ReplacementMethods row whose METHOD expression is evaluated; if no row
        /// matches, every Quantity stays 0.
        /// </summary>
        [DataMember] public string PlanTypeID { get; set; }
        [DataMember] public string STOIDs { get; set; }
    }

    /// <summary>
    /// PPEHID names the template, and IDs is the comma-separated list of item IDs that should carry
    /// it.
    /// </summary>
    [DataContract]
    public class SaveItemsPPERequest
    {
        [DataMember] public string PPEHID { get; set; }
        [DataMember] public string IDs { get; set; }
    }

    /// <summary>Replenishment (ReplacementMethods, ReplacementPlans and their details) and quality checks (ATTRIBUTES, AttrD, PPEH, PPED).</summary>
    public partial class MobStoreManager
    {
        /// <summary>
        /// The replenishment figures of the items in the warehouses: stock, sales of the period (lines of types that
        /// take stock out), the open quantities to go out (@Deserved) and to come in (@Expected), and the quantity to
        /// order by the chosen method: its rule (ReplacementMethods.METHOD, an SQL expression of the variables the
        /// methods screen lists, with the active ReplacementCustomVar expressions declared beside them).
        /// </summary>
        public string GetReplacementResults(GetReplacementResultsRequest request)
        {
            try
            {
                // The period length below is used only when both values come back as DateTime;
                // otherwise sales are averaged over a single day.
                object from = WmsDate(request.StartDate), to = WmsDate(request.EndDate);
                var parameters = new List<SqlParameter> { new SqlParameter("@From", from), new SqlParameter("@To", to) };
                string items = WmsInList(parameters, "Sto", request.STOIDs);
                // An empty string means no warehouse filter; otherwise " IN (...)" is appended
                // after shelf.WARID and wdoc.WARID in the query.
                string wars = string.IsNullOrWhiteSpace(request.WarID) ? "" : " IN (" + WmsInList(parameters, "War", request.WarID) + ")";
                // Shared FROM and WHERE text for both OUTER APPLY subqueries, correlated to the
                // outer sto.ID.
                const string lines = "FROM WDOD wdod INNER JOIN WDOC wdoc ON wdoc.ID = wdod.WDOCID INNER JOIN WDOT wdot ON wdot.ID = wdoc.WDOTID INNER JOIN TTS tts ON tts.ID = wdot.TTSID "
                    + "WHERE wdod.STOID = sto.ID AND wdoc.DELETED = 0 AND wdod.DELETED = 0";
                // Balance sums debit minus credit only on shelves of the chosen warehouses, while
                // TotalBalance covers all of them. Sales are lines of CREDIT types inside the
                // period. Pending covers status-0 documents, splitting ITEMS minus PITEMS into
                // Deserved (CREDIT) and Expected (DEBIT). The zero decimal(18,5) columns are
                // placeholders the loop fills.
                DataSet set = WmsFill("SELECT ISNULL(dbo.getbalancesto(sto.ID), 0) AS TotalBalance, ISNULL((SELECT SUM(wst.IDEBIT - wst.ICREDIT) FROM WST wst INNER JOIN WSTO wsto ON wsto.ID = wst.WSTOID "
                    + "INNER JOIN SHELF shelf ON shelf.ID = wsto.SHELFID WHERE wsto.STOID = sto.ID" + (wars.Length > 0 ? " AND shelf.WARID" + wars : "") + "), 0) AS Balance, "
                    + "sto.ID AS STOID, ISNULL(sto.SafeBlnc, 0) AS SafeBlnc, CAST(0 AS decimal(18,5)) AS SuggestedSafeBlnc, ISNULL(sto.DesiredBlnc, 0) AS DesiredBlnc, "
                    + "ISNULL(sto.RepLVL, 0) AS RepLVL, ISNULL(sto.MAXQTY, 0) AS MAXQTY, sto.AreaID, sto.CODE AS ItemCode, sto.NOTES AS ItemDescr, sto.CostPrice, "
                    + "ISNULL(sales.Total, 0) AS TotalSales, CAST(0 AS decimal(18,5)) AS AvgQuantitySales, CAST(0 AS decimal(18,5)) AS Quantity, "
                    + "ISNULL(pending.Deserved, 0) AS Deserved, ISNULL(pending.Expected, 0) AS Expected FROM STO sto "
                    + "OUTER APPLY (SELECT SUM(wdod.ITEMS) AS Total " + lines + " AND tts.CREDIT = 1 AND (@From IS NULL OR wdoc.CDATE >= @From) AND (@To IS NULL OR wdoc.CDATE <= @To)"
                    + (wars.Length > 0 ? " AND wdoc.WARID" + wars : "") + ") sales "
                    + "OUTER APPLY (SELECT SUM(CASE WHEN tts.CREDIT = 1 THEN wdod.ITEMS - ISNULL(wdod.PITEMS, 0) END) AS Deserved, SUM(CASE WHEN tts.DEBIT = 1 THEN wdod.ITEMS - ISNULL(wdod.PITEMS, 0) END) AS Expected "
                    + lines + " AND ISNULL(wdoc.STATUS, 0) = 0" + (wars.Length > 0 ? " AND wdoc.WARID" + wars : "") + ") pending WHERE sto.ID IN (" + items + ");"
                    + "SELECT METHOD FROM ReplacementMethods WHERE ID = @Method; SELECT CODE, METHOD FROM ReplacementCustomVar WHERE ACTIVE = 1",
                    new[] { "ReplacementResults", "Method", "CustomVars" }, parameters.Concat(new[] { WmsParam("@Method", request.PlanTypeID) }));

                DataTable results = set.Tables[0];
                // A missing method yields "", which makes the loop skip evaluation.
                string method = set.Tables[1].Rows.Count > 0 ? set.Tables[1].Rows[0][0].ToString() : "";
                // A CODE becomes a variable name inside DECLARE, so only identifier-shaped codes
                // are kept; its METHOD text is inserted as it stands. These declarations follow
                // the built-in ones, so they can refer to them.
                string custom = string.Concat(set.Tables[2].Rows.Cast<DataRow>().Where(v => Regex.IsMatch(v["CODE"].ToString(), "^[A-Za-z_][A-Za-z0-9_]*$"))
                    .Select(v => "DECLARE @" + v["CODE"] + " decimal(18,5) = (" + v["METHOD"] + "); "));
                // The day count includes both ends: a start and end ten days apart give 11 days.
                decimal days = from is DateTime start && to is DateTime end ? (decimal)(end - start).TotalDays + 1 : 1;
                decimal delivery = WmsNumber(request.DaysDelivery), replacement = WmsNumber(request.DaysStock);
                foreach (DataRow row in results.Rows)
                {
                    // Math.Max keeps the divisor at least 1 when the end date precedes the start.
                    // Example: 110 sold over 11 days gives an average of 10, and 3 delivery days
                    // give a SuggestedSafeBlnc of 30.
                    decimal average = Convert.ToDecimal(row["TotalSales"]) / Math.Max(1, days);
                    row["AvgQuantitySales"] = average;
                    row["SuggestedSafeBlnc"] = average * delivery;
                    if (method.Trim().Length == 0) continue;
                    // These keys are the variable names a METHOD expression may use.
                    // DaysSufficiency is Balance divided by the average, so 50 in stock at 10 a
                    // day gives 5, and it is 0 when there were no sales.
                    var values = new Dictionary<string, object>
                    {
                        { "STOID", row["STOID"] }, { "SafetyStock", row["SafeBlnc"] }, { "TotalBalance", row["TotalBalance"] }, { "Balance", row["Balance"] },
                        { "ReplacementLevel", row["RepLVL"] }, { "MAXQuantSales", row["MAXQTY"] }, { "TotalSales", row["TotalSales"] }, { "AVGQuantSales", average },
                        { "SuggestedSafeBlnc", average * delivery }, { "Deserved", row["Deserved"] }, { "Expected", row["Expected"] }, { "DaysDelivery", delivery },
                        { "DaysReplacement", replacement }, { "DaysSufficiency", average > 0 ? Convert.ToDecimal(row["Balance"]) / average : 0 }
                    };
                    // Each variable is declared as decimal(18,5) and filled from a parameter named
                    // @p plus the key, so values are passed as parameters rather than as text.
                    string declare = string.Concat(values.Keys.Select(k => "DECLARE @" + k + " decimal(18,5) = @p" + k + "; "));
                    // One database round trip per item; the batch ends with a SELECT of the
                    // method's result, cast to decimal.
                    object quantity = WmsFill(declare + custom + "SELECT CAST((" + method + ") AS decimal(18,5))", new[] { "Quantity" },
                        values.Select(v => new SqlParameter("@p" + v.Key, Convert.ToDecimal(v.Value)))).Tables[0].Rows[0][0];
                    // A NULL result counts as 0, and negative results are clamped to 0.
                    decimal ordered = quantity == DBNull.Value ? 0 : Math.Max(0, Convert.ToDecimal(quantity));
                    decimal maximum = Convert.ToDecimal(row["MAXQTY"]);
                    // Example: a result of 120 with MAXQTY 100 and MaxQty set gives 100; without
                    // MaxQty set, or with MAXQTY 0, it stays 120.
                    row["Quantity"] = request.MaxQty && maximum > 0 ? Math.Min(ordered, maximum) : ordered;
                }
                // Deserved and Expected were needed only as method variables, so they are dropped
                // from the returned table.
                results.Columns.Remove("Deserved");
                results.Columns.Remove("Expected");
                // Table 2 must go before table 1; removing table 1 first would leave no index 2.
                set.Tables.Remove(set.Tables[2]);
                set.Tables.Remove(set.Tables[1]);
                return WmsXml(set);
            }
            catch (Exception ex)
            {
                SetLog.NewError("GetReplacementResults", ex, ex.Message);
                return null;
            }
        }

        private static decimal WmsNumber(string text)
        {
            // Commas are turned into points and parsed with the invariant culture, so "1,5" and
            // "1.5" both give 1.5; blank or null gives 0.
            return string.IsNullOrWhiteSpace(text) ? 0 : decimal.Parse(text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        /// <summary>Items for a replenishment plan by code, description, main supplier, area and stock range (a range 0-0 is no range).</summary>
        public string SearchReplacementItems(string CODE, string DESCR, string SupplierCode, string AreaID, string BalanceFrom, string BalanceTo)
        {
            try
            {
                // When both bounds are 0, @Ranged is false and no stock filter applies.
                decimal low = WmsNumber(BalanceFrom), high = WmsNumber(BalanceTo);
                // The derived table lets the outer WHERE filter and sort on the computed balance
                // alias. Each inner filter is skipped when its parameter is NULL.
                return WmsQuery("SearchReplacementItems", "SELECT * FROM (SELECT sto.ID, sto.CODE AS 'Κωδικός', sto.NOTES AS 'Περιγραφή', sto.CostPrice AS 'Τιμή', "
                    + "ISNULL(dbo.getbalancesto(sto.ID), 0) AS 'Υπόλοιπο', sto.MAINSUPPLIERCODE AS 'Κωδικός Προμηθευτή', area.CODE AS 'Περιοχή' FROM STO sto "
                    + "LEFT JOIN AREA area ON area.ID = sto.AreaID WHERE ISNULL(sto.DELETED, 0) = 0 AND (@CODE IS NULL OR sto.CODE LIKE '%' + @CODE + '%') "
                    + "AND (@DESCR IS NULL OR sto.NOTES LIKE '%' + @DESCR + '%') AND (@Supplier IS NULL OR sto.MAINSUPPLIERCODE = @Supplier) "
                    + "AND (@AreaID IS NULL OR CONVERT(nvarchar(50), sto.AreaID) = @AreaID)) a WHERE @Ranged = 0 OR a.[Υπόλοιπο] BETWEEN @Low AND @High ORDER BY a.[Κωδικός]",
                    new[] { "Items" }, WmsParam("@CODE", CODE), WmsParam("@DESCR", DESCR), WmsParam("@Supplier", SupplierCode), WmsParam("@AreaID", AreaID),
                    new SqlParameter("@Ranged", low != 0 || high != 0), new SqlParameter("@Low", low), new SqlParameter("@High", high));
            }
            catch (Exception ex)
            {
                SetLog.NewError("SearchReplacementItems", ex, ex.Message);
                return null;
            }
        }

        public int SaveReplacementMethods(string data) => WmsSave("SaveReplacementMethods", data, "ReplacementMethods");

        /// <summary>The plan (first table) and its items (second table, replacing the plan's earlier ones): "0#ID", else "2#reason".</summary>
        public string SaveReplacementPlan(string data)
        {
            try
            {
                DataSet set = WmsDataSet(data);
                // Here "0#" marks success and carries the plan's ID, while "2#" carries the error
                // text.
                return "0#" + WmsTransaction(transaction =>
                {
                    // The header is saved with Deleted forced to false, and its ID links the
                    // detail rows.
                    object id = WmsSaveRow(transaction, "ReplacementPlans", set.Tables[0].Rows[0], new Dictionary<string, object> { { "Deleted", false } });
                    // Every earlier detail of the plan is marked deleted first; each line sent is
                    // then written with the plan's ID and DELETED set to false.
                    WmsExecute(transaction, "UPDATE ReplacementPlanDetails SET DELETED = 1 WHERE ReplacementPlanID = @ID", WmsParam("@ID", id));
                    foreach (DataRow line in set.Tables.Count > 1 ? set.Tables[1].Rows.Cast<DataRow>() : Enumerable.Empty<DataRow>())
                        WmsSaveRow(transaction, "ReplacementPlanDetails", line, new Dictionary<string, object> { { "ReplacementPlanID", id }, { "DELETED", false } });
                    return id;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveReplacementPlan", ex, ex.Message);
                return "2#" + ex.Message;
            }
        }

        /// <summary>
        /// A soft delete: the plan and all of its details keep their rows but are flagged DELETED.
        /// </summary>
        public int DeleteReplacementPlan(WmsIdUserRequest request)
            => SharedUpdate("DeleteReplacementPlan", "UPDATE ReplacementPlans SET DELETED = 1, UpdatedUsername = @User WHERE ID = @ID; "
                + "UPDATE ReplacementPlanDetails SET DELETED = 1 WHERE ReplacementPlanID = @ID", WmsParam("@User", request.UserName), WmsParam("@ID", request.ID));

        public int SaveQualityAttributes(string ds) => WmsSave("SaveQualityAttributes", ds, "ATTRIBUTES");

        public int SaveQualityAttrDs(string ds) => WmsSave("SaveQualityAttrDs", ds, "AttrD");

        /// <summary>The template (PPEH), its attributes (PPED, a new template's ID filled in) and their rules (PPEDRules): "0#ID", else "2#reason".</summary>
        public string SaveQualityCheckTemplate(string ds)
        {
            try
            {
                DataSet set = WmsDataSet(ds);
                // Tables are matched by position: table 1 is PPED and table 2 is PPEDRules. Absent
                // tables are skipped by the bound check, and any extra tables are ignored.
                string[] tables = { "PPEH", "PPED", "PPEDRules" };
                return "0#" + WmsTransaction(transaction =>
                {
                    // The ID saved here is the one applied as PPEHID to every attribute row and
                    // every rule row.
                    object id = WmsSaveRow(transaction, "PPEH", set.Tables[0].Rows[0]);
                    for (int i = 1; i < tables.Length && i < set.Tables.Count; i++)
                        foreach (DataRow row in set.Tables[i].Rows)
                            WmsSaveRow(transaction, tables[i], row, new Dictionary<string, object> { { "PPEHID", id } });
                    return id;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveQualityCheckTemplate", ex, ex.Message);
                return "2#" + ex.Message;
            }
        }

        /// <summary>The items checked by the template become exactly those listed (STO.PPEHID).</summary>
        public int SaveItemsPPE(SaveItemsPPERequest request)
        {
            try
            {
                var parameters = new List<SqlParameter> { WmsParam("@PPEHID", request.PPEHID) };
                string ids = WmsInList(parameters, "Sto", request.IDs);
                return WmsTransaction(transaction =>
                {
                    // If the list comes out as "NULL", every item is removed from the template and
                    // the second UPDATE matches nothing. Otherwise, for a template on items A and
                    // B and a list of B and C, A is cleared and B and C are set.
                    WmsExecute(transaction, "UPDATE STO SET PPEHID = NULL WHERE PPEHID = @PPEHID" + (ids == "NULL" ? "" : " AND ID NOT IN (" + ids + ")")
                        + "; UPDATE STO SET PPEHID = @PPEHID WHERE ID IN (" + ids + ")", parameters.ToArray());
                    return 1;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveItemsPPE", ex, ex.Message);
                return 0;
            }
        }
    }
}
