/*
 * Flags for copying a document. DocumentOnly and its alias Direct are zero, while WithPreVersions
 * sets 0x0001.
 */
namespace Prinemex.WebService.Documents
{
	using System;
	using System.Runtime.Serialization;

	[DataContract]
	[Flags]
	public enum CopyDocumentFlags
	{
		[EnumMember]
		DocumentOnly = 0x0000,
		[EnumMember]
		WithPreVersions = 0x0001,

		Direct = DocumentOnly
	}
}
