using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// COM interop declaration of the Windows Script Host shortcut object. The Guid and DispId
    /// values must match the COM type exactly; calls are bound by them, not by member names.
    /// </summary>
    [
        ComImport,
        DefaultMember("FullName"),
        InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
        Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")
    ]
    public interface IWshShortcut
    {
        // Επιστρέφει και θέτει την περιγραφή της συντόμευσης.
        [DispId(1001)]
        string Description
        {
            // Strings cross the COM boundary as BSTRs in both directions.
            [DispId(1001)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1001)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        // Επιστρέφει το πλήρες όνομα της συντόμευσης.
        [DispId(0)]
        string FullName
        {
            // Read-only. The DefaultMember attribute on the interface points to this property.
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        // Επιστρέφει και θέτει το προορισμό της συντόμευσης.
        [DispId(1005)]
        string TargetPath
        {
            [DispId(1005)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1005)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        // Επιστρέφει και θέτει το φάκελο λειτουργίας της συντόμευσης.
        [DispId(1007)]
        string WorkingDirectory
        {
            [DispId(1007)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1007)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //Αποθηκεύει την αρχείο συντόμευσης.
        [DispId(2001)]
        void Save();
    }
}
