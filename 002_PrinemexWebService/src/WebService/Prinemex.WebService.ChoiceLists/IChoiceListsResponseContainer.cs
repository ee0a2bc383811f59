/*
 * Extends the shared response container with the choice lists a lookup returns.
 */
namespace Prinemex.WebService.ChoiceLists
{
	using System.Collections.ObjectModel;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	using Prinemex.WebService.Response;

	public interface IChoiceListsResponseContainer : IResponseContainer
	{
		/// <summary>
		/// The whole list can be replaced through the setter, but it cannot be edited in place.
		/// </summary>
		[DataMember]
		ReadOnlyCollection<IChoiceList> ChoiceLists { get; set; }
	}
}
