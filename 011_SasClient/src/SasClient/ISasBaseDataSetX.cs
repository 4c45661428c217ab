/*
 * Declares a COM-imported dataset interface exposing fields through one read-only indexer.
 */
namespace SasClient {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("5A84BA17-B72B-4B10-9D63-7F1BA93452B1"), ComImport]
    public interface ISasBaseDataSetX {
        /// <summary>
        /// The index arrives as a VARIANT; IndexerName exposes the indexer as Field.
        /// </summary>
        [IndexerName("Field")]
        [DispId(0)]
        ISasFieldX this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
