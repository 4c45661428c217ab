/*
 * Serializable value holders with almost no behaviour. gbTransVarInfo keeps a list of
 * gbTransVarInfoItem settings, and gbCopyEntityParams bundles the old and new data contexts with
 * lists of excluded field names, gbSpecialFieldCopy overrides and gbCopyFilter field/value
 * conditions. gbCopyEntitySynthetics pairs an original ID with its copy's ID. The other types
 * carry currency rates, line quantity modes, contract outlines, form settings and lookup pairs,
 * and one is an exception type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DalreTix.Base.DataObjects;

namespace EvriNo.Base.Structures {
    /// <summary>
    /// Nullable fields let each setting stay unset (null), so a reader can tell a missing value
    /// apart from an explicit false or 0.
    /// </summary>
    [Serializable]
    public class gbTransVarInfoItem {
        private string _Code;
        private string _Descr;
        private string _Signature;
        private string _UpdSource;
        private string _SignFld;
        private string _AccumFld;
        private bool? _IsFormula;
        private bool? _DoAggregate;
        private short? _RoundDecs;

        public string Code { get => _Code; set => _Code = value; }
        public string Descr { get => _Descr; set => _Descr = value; }
        public string Signature { get => _Signature; set => _Signature = value; }
        public string UpdSource { get => _UpdSource; set => _UpdSource = value; }
        public string SignFld { get => _SignFld; set => _SignFld = value; }
        public string AccumFld { get => _AccumFld; set => _AccumFld = value; }
        public bool? IsFormula { get => _IsFormula; set => _IsFormula = value; }
        public bool? DoAggregate { get => _DoAggregate; set => _DoAggregate = value; }
        public Int16? RoundDecs { get => _RoundDecs; set => _RoundDecs = value; }
    }

    [Serializable]
    public class gbTransVarInfo {
        /// <summary>
        /// Public field that the constructor creates empty; a caller can still assign null over it.
        /// </summary>
        public List<gbTransVarInfoItem> Vars;

        public gbTransVarInfo() {
            Vars = new List<gbTransVarInfoItem>();
        }
    }

    [Serializable]
    public class gbCopyEntityParams {
        private slDataObjectContext _OldDataContext;
        private slDataObjectContext _NewDataContext;
        private List<string> _ExcludedFields;
        private List<gbSpecialFieldCopy> _SpecialCopies;
        private List<gbCopyFilter> _CopyFilters;

        public slDataObjectContext OldDataContext { get => _OldDataContext; set => _OldDataContext = value; }
        public slDataObjectContext NewDataContext { get => _NewDataContext; set => _NewDataContext = value; }
        public List<string> ExcludedFields { get => _ExcludedFields; set => _ExcludedFields = value; }
        public List<gbSpecialFieldCopy> SpecialCopies { get => _SpecialCopies; set => _SpecialCopies = value; }
        public List<gbCopyFilter> CopyFilters { get => _CopyFilters; set => _CopyFilters = value; }

        /// <summary>
        /// Creating all three lists up front lets callers add exclusions, special copies and
        /// filters straight away; the two data contexts stay null until set.
        /// </summary>
        public gbCopyEntityParams() {
            ExcludedFields = new List<string>();
            SpecialCopies = new List<gbSpecialFieldCopy>();
            CopyFilters = new List<gbCopyFilter>();
        }
    }

    [Serializable]
    public class gbSpecialFieldCopy {
        private string _FieldName;
        private gbSpecialFieldCopyEnum _CopyType;
        private object _NewValue;

        public string FieldName { get => _FieldName; set => _FieldName = value; }
        public gbSpecialFieldCopyEnum CopyType { get => _CopyType; set => _CopyType = value; }
        public object NewValue { get => _NewValue; set => _NewValue = value; }

        /// <summary>
        /// New entries start as FixedValue; NewValue stays null until it is set.
        /// </summary>
        public gbSpecialFieldCopy() {
            CopyType = gbSpecialFieldCopyEnum.FixedValue;
        }

    }

    /// <summary>
    /// Pairs the ID of an original object with the ID of its copy.
    /// </summary>
    [Serializable]
    public class gbCopyEntitySynthetics {
        private string _OriginalObjID;
        private string _CopyObjID;

        public string OriginalObjID { get => _OriginalObjID; set => _OriginalObjID = value; }
        public string CopyObjID { get => _CopyObjID; set => _CopyObjID = value; }
    }

    /// <summary>
    /// One field name and the value it is matched against; FilterValue is typed object, so it can
    /// hold a value of any type.
    /// </summary>
    [Serializable]
    public class gbCopyFilter {
        private string _FilterFieldName;
        private object _FilterValue;

        public string FilterFieldName { get => _FilterFieldName; set => _FilterFieldName = value; }
        public object FilterValue { get => _FilterValue; set => _FilterValue = value; }
    }

    /// <summary>
    /// As a struct, each assignment copies both string references, so changing a property on a copy
    /// leaves the original unchanged. The rate is kept as text, not as a number.
    /// </summary>
    [Serializable]
    public struct gbEuroReferenceRatesItems {
        private string _CurrencySymbol;
        private string _CurrencyRate;
        public string CurrencySymbol { get => _CurrencySymbol; set => _CurrencySymbol = value; }
        public string CurrencyRate { get => _CurrencyRate; set => _CurrencyRate = value; }
    };

    /// <summary>
    /// Struct pairing a line ID with a calcLineQtyMode; as a value type it is copied whenever it is
    /// passed or assigned.
    /// </summary>
    public struct calcInfo {
        private string _LineID;
        private calcLineQtyMode _QtyMode;
        public string LineID { get => _LineID; set => _LineID = value; }
        public calcLineQtyMode QtyMode { get => _QtyMode; set => _QtyMode = value; }
    }

    /// <summary>
    /// All four constructors forward to Exception; the protected one rebuilds an instance from
    /// SerializationInfo during deserialization.
    /// </summary>
    [Serializable]
    public class gbSilentException : Exception {
        public gbSilentException() { }
        public gbSilentException(string message) : base(message) { }
        public gbSilentException(string message, Exception inner) : base(message, inner) { }
        protected gbSilentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class gbEntityContractOutlineRecord {
        public string EntityID;
        public string ContractOutline;

        /// <summary>
        /// Resets both fields to null, so the same record can be reused for another entity.
        /// </summary>
        public void Clear() {
            EntityID = null;
            ContractOutline = null;
        }
    }

    [Serializable]
    public class gbFormCustomizationSettings {
        private string _UserID;
        private byte[] _Data;
        private gbCustomImportExportTypes _FormType;

        public string UserID { get => _UserID; set => _UserID = value; }
        public byte[] Data { get => _Data; set => _Data = value; }
        public gbCustomImportExportTypes FormType { get => _FormType; set => _FormType = value; }
    }

    [Serializable]
    public class gbLookupItem {
        private string _Caption;
        private object _Value;

        public string Caption { get => _Caption; set => _Caption = value; }
        public object Value { get => _Value; set => _Value = value; }
    }

}
