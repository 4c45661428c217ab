using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using TalriRel.Entities;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>
    /// The back-office client's (002) settings screens: the quick plan (QuickPlan, tabs QuickPlanD,
    /// items QuickPlanDD), the document type links of picking (LinkDotPicking) and of shipping and
    /// payment (LinkShippingPayment with CourierServicesRules), and the XVAN print form variables.
    /// </summary>
    public partial class MobStoreManager
    {
        /// <summary>
        /// Saves the quick plan as the screen sends it whole: tabs and items left out are
        /// deactivated. "0" on success, else "1#" and the reason (the client shows what follows "1").
        /// </summary>
        public string SaveQuickPlan(QuickPlan quickplan)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    WmsExecute(transaction, "update QuickPlanDD set IsActive=0 where QuickPlanDID in (select ID from QuickPlanD where QuickPlanID=@ID); " +
                        "update QuickPlanD set IsActive=0 where QuickPlanID=@ID", WmsParam("@ID", quickplan.ID));
                    BackOfficeSave(transaction, "QuickPlan", quickplan.ID, new Dictionary<string, object> { { "IsActive", true }, { "UpdatedUsername", quickplan.UpdatedUsername ?? quickplan.CreatedUsername } },
                        new Dictionary<string, object> { { "CreatedUsername", quickplan.CreatedUsername } });
                    foreach (QuickPlanD tab in quickplan.QuickPlanDs ?? new ObservableCollection<QuickPlanD>())
                    {
                        BackOfficeSave(transaction, "QuickPlanD", tab.ID, new Dictionary<string, object>
                            { { "QuickPlanID", quickplan.ID }, { "TabIndex", tab.TabIndex }, { "TabTitle", tab.TabTitle }, { "IsActive", true } });
                        foreach (QuickPlanDD item in tab.QuickPlanDDs ?? new ObservableCollection<QuickPlanDD>())
                            BackOfficeSave(transaction, "QuickPlanDD", string.IsNullOrEmpty(item.ID) ? Guid.NewGuid().ToString() : item.ID, new Dictionary<string, object>
                                { { "QuickPlanDID", tab.ID }, { "ItemIndex", item.ItemIndex }, { "StoID", item.StoID }, { "IsActive", true } });
                    }
                    return "0";
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveQuickPlan", ex, ex.Message);
                return "1#" + ex.Message;
            }
        }

        /// <summary>The picking screen's document type links (ID, DotID, PickingID, Notes); 1 on success.</summary>
        public int SaveLinkDotPicking(string dataString)
        {
            return WmsSave("SaveLinkDotPicking", dataString, "LinkDotPicking");
        }

        /// <summary>
        /// The shipping and payment links (ID, DotID, PayID, ShippingMethodID, BOPayID) with their
        /// default and disallowed courier services (IDs each followed by ';'); 1 on success.
        /// </summary>
        public int SaveLinkShippingPayment(string arrayToStringResult)
        {
            return SharedSave("SaveLinkShippingPayment", arrayToStringResult, (transaction, set) =>
            {
                foreach (DataRow row in set.Tables[0].Rows)
                {
                    object id = WmsSaveRow(transaction, "LinkShippingPayment", row, new Dictionary<string, object> { { "MBShippingMethodID", row["ShippingMethodID"] } });
                    WmsExecute(transaction, "delete from CourierServicesRules where LinkShipPayID=@ID", WmsParam("@ID", id));
                    foreach (string column in new[] { "defaultCourierServices", "dissalowedCourierServices" })
                        foreach (string service in row[column].ToString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                            WmsExecute(transaction, "insert into CourierServicesRules (LinkShipPayID, MbCsID, DefaultOrDisallowed) values (@ID, @MbCsID, @Default)",
                                WmsParam("@ID", id), WmsParam("@MbCsID", service), WmsParam("@Default", column == "defaultCourierServices"));
                }
                return 1;
            });
        }

        /// <summary>The XVAN print form's variables (XPrintFormVar); 1 on success.</summary>
        public int SaveXPrintFormVariables(string data)
        {
            return WmsSave("SaveXPrintFormVariables", data, "XPrintFormVar");
        }

        /// <summary>The XVAN collections print form's variables (XPrintCollectionsFormVar); 1 on success.</summary>
        public int SaveXPrintCollectionsFormVariables(string data)
        {
            return WmsSave("SaveXPrintCollectionsFormVariables", data, "XPrintCollectionsFormVar");
        }
    }
}
