/*
 * Adds a CreateFolder switch to the generic creation parameter for documents.
 */
namespace Prinemex.WebService.Documents
{
	using Prinemex.WebService.Common;

	public interface ICreateDocumentParameter : ICreationParameter
	{
		bool CreateFolder { get; set; }
	}
}
