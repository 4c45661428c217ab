/*
 * Declares the COM-imported session interface, derived from ISacObject, through which a client
 * reads and writes connection settings (host, port, timeout, user, password, application, load
 * balancing), switches the session with active and asks the server for new objects. String
 * properties cross as BSTR, and the rest as plain ints and bools. CreateObject is the one method;
 * it returns the created object as a COM interface typed SacObjectX.
 */
namespace SasClient {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interop interface of the server's session: the Guid and DispIds must stay exactly as
    /// the server declares them.
    /// </summary>
    [Guid("ECA990E0-C33A-4F78-BF67-F77909931A2B")]
    [ComImport]
    public interface ISacSession : ISacObject
    {
        /// <summary>
        /// The property and both of its accessors carry the same DispId, so getting and setting
        /// Host both go to dispatch member 6; every other property here follows the same pattern.
        /// </summary>
        [DispId(6)]
        string Host { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(6)] get; [DispId(6)] [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(8)]
        int Timeout { [DispId(8)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(8)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(11)]
        string User { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(12)]
        string Pass { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(13)]
        string Application { [DispId(13)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(13)] set; }

        /// <summary>
        /// The class id goes to the server as a BSTR; JIT is optional and becomes false when
        /// callers omit it, and the reply is marshaled as an interface pointer.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SacObjectX CreateObject([MarshalAs(UnmanagedType.BStr), In] string AClassId, [In, Optional, DefaultParameterValue(false)] bool JIT);
        [DispId(15)]
        int Port { [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(15)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Lowercase unlike the other members; the name stays as declared.
        /// </summary>
        [DispId(16)]
        bool active { [DispId(16)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(16)] [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// 0x1d is DispId 29, written in hex but kept on the property and both accessors like the
        /// others.
        /// </summary>
        [DispId(0x1d)]
        bool LoadBalanced { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)] get; [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }
}
