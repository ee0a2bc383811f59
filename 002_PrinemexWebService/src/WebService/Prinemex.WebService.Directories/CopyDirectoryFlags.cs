/*
 * Bit flags that choose what a directory copy takes along. FolderOnly is zero, and
 * WithFiles|WithSubTree gives 0x0006.
 */
namespace Prinemex.WebService.Directories
{
	using System.Runtime.Serialization;
	using System.Xml.Serialization;

	[DataContract]
	[System.Flags]
	public enum CopyDirectoryFlags
	{
		[EnumMember]
		FolderOnly = 0x0000,
		[EnumMember]
		WithFiles = 0x0002,
		[EnumMember]
		WithSubTree = 0x0004,

		WithSubtree = WithSubTree
	}
}
