/*
 * Empty class marked CompilerGenerated, with no members or behavior.
 */
using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Binary.Impl
{
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
