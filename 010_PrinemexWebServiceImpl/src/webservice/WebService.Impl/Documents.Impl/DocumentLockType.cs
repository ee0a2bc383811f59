/*
 * Flag set of document lock kinds; CheckOut and Work combine to 3.
 */
using System;

namespace Prinemex.WebService.Documents.Impl
{
    [Flags]
    internal enum DocumentLockType
    {
        None = 0,
        CheckOut = 1,
        Work = 2
    }
}
