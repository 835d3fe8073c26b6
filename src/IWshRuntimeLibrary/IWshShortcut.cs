/*
 * Declares a COM interop view of the Windows Script Host shortcut object. Through it, .NET code
 * reads and sets a shortcut's target, working directory, description and icon by fixed dispatch
 * IDs, then writes the shortcut with Save.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace IWshRuntimeLibrary
{
    [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), DefaultMember("FullName")]
    public interface IWshShortcut
    {
        /// <summary>
        /// Because of DefaultMember, FullName is the interface's default property, and it is
        /// read-only.
        /// </summary>
        [DispId(0)]
        string FullName { [DispId(0)][return: MarshalAs(UnmanagedType.BStr)]get; }
        [DispId(0x3e9)]
        string Description { [DispId(0x3e9)][return: MarshalAs(UnmanagedType.BStr)]get;[DispId(0x3e9)]set; }
        [DispId(0x3eb)]
        string IconLocation { [DispId(0x3eb)][return: MarshalAs(UnmanagedType.BStr)]get;[DispId(0x3eb)]set; }
        [DispId(0x3ed)]
        string TargetPath { [DispId(0x3ed)][return: MarshalAs(UnmanagedType.BStr)]get;[DispId(0x3ed)]set; }
        [DispId(0x3ef)]
        string WorkingDirectory { [DispId(0x3ef)][return: MarshalAs(UnmanagedType.BStr)]get;[DispId(0x3ef)]set; }
        /// <summary>
        /// Values given to the setters stay on the COM object until Save writes them.
        /// </summary>
        [DispId(0x7d1)]
        void Save();
    }
}
