/*
 * Adds no members of its own; it reuses ItemParameter's data under the work-lock directory
 * parameter interface.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Directories.Impl
{
    [DataContract()]
    public class WorkLockDirectoryParameter : ItemParameter, IWorkLockDirectoryParameter
    {
    }
}
