namespace Prinemex.WebService.Directories.DTO.Impl
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// This class exists, to describe the namespace object with the attributes.
    /// </summary>
    /// <remarks>
    /// 3 Slashes generate a comment, which can be used by Sandcastle for inline documentation.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
