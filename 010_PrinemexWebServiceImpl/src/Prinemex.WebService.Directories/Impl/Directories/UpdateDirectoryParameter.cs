/*
 * Serializable update request pairing an object with response detail settings; both
 * auto-properties are DataMembers, with no defaults or checks.
 */
namespace Prinemex.WebService.Directories.Impl
{
	using System.Runtime.Serialization;

	using Prinemex.WebService.Objects;
	using Prinemex.WebService.Response;

	[DataContract]
	public class UpdateDirectoryParameter : IUpdateDirectoryParameter
	{
		[DataMember]
		public IWSObject Item
		{
			get;
			set;
		}

		[DataMember]
		public ResponseDetailsType ResponseDetails
		{
			get;
			set;
		}
	}
}
