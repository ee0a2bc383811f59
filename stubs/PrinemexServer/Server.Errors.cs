// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// the COM errors (HRESULTs) the server reports.
using System.Runtime.InteropServices;

namespace PRINEMEXLib.Server
{
    internal static class Errors
    {
        public const int Unknown = unchecked((int)0x80004005);
        public const int NotImplemented = unchecked((int)0x80004001);
        public const int InvalidArgument = unchecked((int)0x80070057);
        public const int BadUserOrPassword = unchecked((int)0x8007052E);
        public const int AccessDenied = unchecked((int)0x80041588);
        public const int InvalidRights = unchecked((int)0x80041589);
        public const int UnknownAttribute = unchecked((int)0x8004158A);
        public const int NotLocked = unchecked((int)0x8004158E);
        public const int AlreadyLocked = unchecked((int)0x8004158F);
        public const int ObjectNotFound = unchecked((int)0x80041595);
        public const int AlreadyExists = unchecked((int)0x80041598);
        public const int InvalidObjectType = unchecked((int)0x8004159C);
        public const int NoObjects = unchecked((int)0x8004159F);
        public const int NotEditable = unchecked((int)0x800415A3);
        public const int ComponentNotLocked = unchecked((int)0x800415C6);

        public static COMException Com(int hresult, string message)
        {
            return new COMException(message, hresult);
        }
    }
}
