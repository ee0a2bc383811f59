/*
 * Adds a switch to the update parameter for creating a new document version.
 */
namespace Prinemex.WebService.Documents
{
	using Prinemex.WebService.Common;
	using Prinemex.WebService.Response;

	public interface IUpdateDocumentParameter : IUpdateParameter
	{
		bool CreateNewVersion { get; set; }
	}
}
