using System.Runtime.CompilerServices;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    /// <summary>
    /// SharrpDocs doesn't handle namespace comments. Make sure to leave this comment at the end of the file to document this namespace.
    /// </summary>
    class NamespaceDoc
    {
    }
}
