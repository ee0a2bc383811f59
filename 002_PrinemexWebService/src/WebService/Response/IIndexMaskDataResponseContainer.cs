/*
 * Response holding the tab pages of an index mask, each with its elements; TabPages is marked as a
 * data member.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.ObjectTypes.IndexMask;

namespace Prinemex.WebService.Response
{
	public interface IIndexMaskDataResponseContainer : IResponseContainer
	{
		[DataMember]
		Collection<IIndexMaskTabPage> TabPages { get; set; }
	}
}
