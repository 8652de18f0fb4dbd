/*
 * Declares a COM interop view of the Windows Script Host shortcut object, exposing its full path,
 * description, target, working directory and a save call. ComImport with the Guid binds the
 * interface to the COM interface identifier, and TypeIdentifier marks it as an embedded type that
 * is equivalent to the one in the interop assembly. Every accessor carries a DispId and BStr
 * marshalling, so string values cross to COM as BSTRs. Property changes reach the shortcut file
 * only when Save is called.
 */
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// With ComImport the runtime supplies no implementation, so instances come from a COM object
    /// that is cast to this interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [System.Reflection.DefaultMember("FullName")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface IWshShortcut
    {
        /// <summary>
        /// FullName is read-only, and DispId 0 is the COM default member, matching the
        /// DefaultMember attribute on the interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        string FullName
        {
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The getter and setter of a property share one DispId; each number must equal the COM
        /// dispatch id and must not be renumbered.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1001)]
        string Description
        {
            [System.Runtime.InteropServices.DispId(1001)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [System.Runtime.InteropServices.DispId(1001)]
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// TargetPath is the file the shortcut launches, passed as a BSTR in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1005)]
        string TargetPath
        {
            [System.Runtime.InteropServices.DispId(1005)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [System.Runtime.InteropServices.DispId(1005)]
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        [System.Runtime.InteropServices.DispId(1007)]
        string WorkingDirectory
        {
            [System.Runtime.InteropServices.DispId(1007)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [System.Runtime.InteropServices.DispId(1007)]
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Save has no managed body because InternalCall routes it to the COM object, which writes
        /// the shortcut with the properties set so far.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2001)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save();
    }
}
