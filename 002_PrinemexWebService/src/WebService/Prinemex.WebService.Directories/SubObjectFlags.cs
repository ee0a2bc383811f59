/*
 * Bit flags for sub-object listing. None is 0x0001, a set bit rather than zero, and
 * Recursive|WithFiles gives 0x000C.
 */
namespace Prinemex.WebService.Directories
{
	using System;
	using System.Runtime.Serialization;

	[DataContract]
	[Flags]
	public enum SubObjectFlags
	{
		[EnumMember]
		None = 0x0001,
		[EnumMember]
		IncludePreVersions = 0x0002,
		[EnumMember]
		Recursive = 0x0004,

		[EnumMember]
		WithFiles = 0x0008,

		[EnumMember]
		WithFolders = 0x0010,

		RecursiveDownSearch = Recursive
	}
}
