using Prinemex.WebService.Common;

namespace Prinemex.WebService.Documents
{
    /// <summary>
    /// The parameter asking for the size of a document's content (the document is the Item).
    /// </summary>
    public interface IGetBinarySizeParameter : IItemParameter
    {
    }
}
