/*
 * Declares a COM-imported field interface whose Value property reads and writes a VARIANT,
 * marshaled as object.
 */
namespace SasClient {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DefaultMember plus DispId 0 make Value the default member for late-bound callers.
    /// </summary>
    [DefaultMember("Value"), Guid("E12295EE-274D-4135-B580-95D498D79DDE"), ComImport]
    public interface ISasFieldX {
        [DispId(0)]
        object Value { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }
}
