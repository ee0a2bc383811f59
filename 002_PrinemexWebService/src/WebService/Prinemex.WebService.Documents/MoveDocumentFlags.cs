/*
 * Move flags in which Undefined is zero and both version flags together give 0x0006. The aliases
 * carry no EnumMember.
 */
namespace Prinemex.WebService.Documents
{
	using System.Runtime.Serialization;

	[DataContract]
	[System.Flags]
	public enum MoveDocumentFlags
	{
		[EnumMember]
		Undefined = 0x0000,
		[EnumMember]
		IncludeAllVersions = 0x0002,
		[EnumMember]
		IncludePreVersions = 0x00000004,

		AllPreVersions = IncludeAllVersions,
		WithPostVersions = IncludePreVersions
	}
}
