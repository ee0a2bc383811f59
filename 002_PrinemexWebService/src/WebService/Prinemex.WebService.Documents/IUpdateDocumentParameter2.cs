/*
 * Extends the document update parameter with an AllowIntermediateSave switch.
 */
namespace Prinemex.WebService.Documents
{
	using Prinemex.WebService.Common;
	using Prinemex.WebService.Response;

	public interface IUpdateDocumentParameter2 : IUpdateDocumentParameter
	{
		bool AllowIntermediateSave { get; set; }
	}
}
