using System;
using System.Collections.Generic;
using TalriRel.Entities;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>
    /// The 3PL client's (005) saves: contracts (TPL_Contract), the services a contract charges
    /// (TPL_LinkContractService) with their price scales (TPL_ScaleCollection), and deposit allotments
    /// (TPL_DepositAllotment with TPL_DepositAllotmentDetails). A row's State tells what to do with it:
    /// 0 new, 1 stored, -1 removed; ID 0 is a new row (BackOfficeSave).
    /// </summary>
    public partial class MobStoreManager
    {
        /// <summary>Inserts (ID 0) or updates a contract: its ID, -1 when another contract has its code, 0 on failure.</summary>
        public long TPL_UpdateContract(Contract contract)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    if (Convert.ToInt32(WmsScalar(transaction, "select count(*) from TPL_Contract where Code=@Code and ID<>@ID",
                        WmsParam("@Code", contract.Code), WmsParam("@ID", contract.ID))) > 0)
                        return -1L;
                    return Convert.ToInt64(BackOfficeSave(transaction, "TPL_Contract", contract.ID, new Dictionary<string, object>
                        { { "Code", contract.Code }, { "Description", contract.Description }, { "Notes", contract.Notes }, { "Active", contract.Active }, { "CDO", contract.CDO } }));
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("TPL_UpdateContract", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>Saves a contract's services; a removed one takes its price scales with it.</summary>
        public bool TPL_SaveContractServices(List<LinkContractService> services)
        {
            return ThreePLSave("TPL_SaveContractServices", services, "TPL_LinkContractService",
                "delete from TPL_ScaleCollection where LSCID=@ID; delete from TPL_LinkContractService where ID=@ID", service => service.State, service => service.ID,
                service => new Dictionary<string, object>
                {
                    { "ContractID", service.ContractID }, { "ServiceID", service.ServiceID }, { "ChargeMethodID", service.ChargeMethodID },
                    { "UnitPrice", service.UnitPrice }, { "Base", service.Base }, { "Round", (int)service.Round }, { "ScaleType", (int)service.ScaleType }
                });
        }

        /// <summary>Saves the price scales of a contract's service.</summary>
        public bool TPL_SaveScaleCollections(List<ScaleCollection> scales)
        {
            return ThreePLSave("TPL_SaveScaleCollections", scales, "TPL_ScaleCollection", "delete from TPL_ScaleCollection where ID=@ID", scale => scale.State, scale => scale.ID,
                scale => new Dictionary<string, object> { { "LSCID", scale.LSCID }, { "FromQty", scale.FromQty }, { "UnitPrice", scale.UnitPrice } });
        }

        /// <summary>Saves a list's rows in one transaction: a removed one (State -1) is deleted by deleteSql, any other saved. False on failure.</summary>
        private static bool ThreePLSave<T>(string route, List<T> rows, string table, string deleteSql, Func<T, int> state, Func<T, long> id, Func<T, Dictionary<string, object>> values)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    foreach (T row in rows)
                        if (state(row) == -1)
                            WmsExecute(transaction, deleteSql, WmsParam("@ID", id(row)));
                        else
                            BackOfficeSave(transaction, table, id(row), values(row));
                    return true;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Inserts (ID 0) or updates a deposit allotment with its details (a removed detail is kept
        /// inactive): its ID; -3 when an active detail's item is allotted by another active allotment
        /// over an overlapping period; 0 on failure.
        /// </summary>
        public long TPL_UpdateDepositAllotment(DepositAllotmentDTO daDto)
        {
            try
            {
                object from = WmsDate(daDto.FromDate), to = WmsDate(daDto.ToDate);
                return WmsTransaction(transaction =>
                {
                    if (daDto.Active)
                        foreach (DepositAllotmentDetail detail in daDto.Details)
                            if (detail.Active && Convert.ToInt32(WmsScalar(transaction,
                                "select count(*) from TPL_DepositAllotment a inner join TPL_DepositAllotmentDetails d on d.DaID=a.ID " +
                                "where a.ID<>@ID and a.Active=1 and d.Active=1 and d.STOID=@STOID " +
                                "and isnull(a.FromDate,'17530101')<=isnull(@ToDate,'99991231') and isnull(a.ToDate,'99991231')>=isnull(@FromDate,'17530101')",
                                WmsParam("@ID", daDto.ID), WmsParam("@STOID", detail.STOID), WmsParam("@FromDate", from), WmsParam("@ToDate", to))) > 0)
                                return -3L;

                    object cdate = WmsDate(daDto.Cdate);
                    long id = Convert.ToInt64(BackOfficeSave(transaction, "TPL_DepositAllotment", daDto.ID, new Dictionary<string, object>
                    {
                        { "Code", daDto.Code }, { "Description", daDto.Description }, { "Notes", daDto.Notes }, { "Active", daDto.Active }, { "CusID", daDto.CusID },
                        { "ContractID", daDto.ContractID }, { "Cdate", cdate is DateTime ? cdate : DateTime.Now }, { "LastCalcDate", WmsDate(daDto.LastCalcDate) },
                        { "FromDate", from }, { "ToDate", to }
                    }));
                    foreach (DepositAllotmentDetail detail in daDto.Details)
                        BackOfficeSave(transaction, "TPL_DepositAllotmentDetails", detail.ID, new Dictionary<string, object>
                            { { "DaID", id }, { "STOID", detail.STOID }, { "InsuranceCost", detail.InsuranceCost }, { "Active", detail.Active && detail.State != -1 } });
                    return id;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("TPL_UpdateDepositAllotment", ex, ex.Message);
                return 0;
            }
        }
    }
}
