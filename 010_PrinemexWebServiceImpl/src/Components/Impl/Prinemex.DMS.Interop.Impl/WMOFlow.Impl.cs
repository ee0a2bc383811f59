/*
 * Declares a COM-imported workflow session interface whose members are called by DispId, letting
 * managed code log in with an existing session, fetch its user and read parameters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WMOFlowLib
{
    [ComImport]
    [Guid("62B2D1E1-AAEE-4AE9-B40D-71882B50BBBE")]
    [TypeIdentifier]
    public interface IWMWFSession
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Login([In] [MarshalAs(UnmanagedType.IUnknown)] object pIWMSession);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void Logout();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.Interface)]
        WMWFUser GetUser();

        /// <summary>
        /// The result arrives as a VARIANT and is unboxed to whatever type the COM side returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUGParameter([In] [MarshalAs(UnmanagedType.BStr)] string Parameter);
    }
}
