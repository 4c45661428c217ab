using System;
using System.Xml.Serialization;

namespace EvriNo.Base.Structures
{
    [Serializable]
    public enum gbItemEntryFixMissingDataFlags
    {
        RecalcFullEntry,
        /// <summary>
        /// Corrige apenas os valores dos totais do documento (não recalcula as totalizações das linhas)
        /// </summary>
        RecalcTotalsOnly,
        AssignProject,
        RecalcWeightVolSur,
        /// <summary>
        /// Indica que não devem ser determinados preços, apenas calcular totais, etc.
        /// </summary>
        SkipPriceSetting = 5,
        CalcLinesReverse = 6
    }


    [Serializable]
    public enum gbCommEntryFixMissingDataFlags
    {
        RecalcFullEntry,
        GetTaxes,
        SuggestSalesRep,
        AssignProject,
        SetDiscounts,
        /// <summary>
        /// Indica que não devem ser determinados preços, apenas calcular totais, etc.
        /// </summary>
        SkipPriceSetting
    }

    public enum calcLineQtyMode
    {
        qtyA = 0,
        qtyB = 1,
        qtyC = 2,
        qtyAlt = 3
    }

    [Serializable]
    public enum gbSpecialFieldCopyEnum
    {
        FixedValue = 0,
        ParentTableField = 1,
        PropagateID = 2
    }

    /// <summary>
    /// Estado da entrada de um documento dependendo das circunstâncias em que é realizada
    /// </summary>
    [Serializable]
    /// #!no-generate
    public enum gbDocEntryState
    {
        Normal,
        Transformation
    }

    /// <summary>
    /// Informação de uma impressão legal
    /// </summary>
    [Serializable]
    /// # type-replacements DateTime=EvriNo.Base.SerializableTypes.SerializableDateTime
    public struct gbLegalPrintInfo
    {
        public DateTime? LastDate;
        public int LastPage;
    }

    /// <summary>
    /// Tipos de importação e exportação personalizada
    /// </summary>
    /// #!no-generate
    public enum gbCustomImportExportTypes
    {
        None = 0, //Nenhum (valor por defeito)
        ItemEntry = 1, //Entradas de Stocks
        SaleEntry = 2, //Vendas
        PurchaseEntry = 3, //Compras
        AssetEntry = 4, //Inventario
        FinPayments = 5, //Pagamentos
        FinReceipts = 6, //Recebimentos
        FinSettlement = 7, //Liquidação
        FinAnalyticIncome = 8, //Movimentos Analiticos de Receitas
        FinAnalyticExpenses = 9, //Movimentos Analiticos de Despesas
        FinIncome = 10, //Receitas
        FinExpenses = 11, //Despesas
        FinRemittance = 12, //Remessas
        LedgerEntry = 13,
    }
}
