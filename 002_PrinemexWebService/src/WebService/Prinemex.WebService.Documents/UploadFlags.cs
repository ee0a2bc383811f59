namespace Prinemex.WebService.Documents
{
	using System.Runtime.Serialization;

	[DataContract]
	[System.Flags]
	public enum UploadFlags
	{
		/// <summary>
		/// create a new object using the values passed as parameters
		/// </summary>
		[EnumMember]
		CreateObject = 0x0001,

		/// <summary>
		/// store the file in the content store
		/// </summary>
		[EnumMember]
		CheckIn = 0x0002,

		/// <summary>
		/// create a new version
		/// </summary>
		[EnumMember]
		CreateNewVersion = 0x0004,

		/// <summary>
		/// use the values from the registry
		/// </summary>
		[EnumMember]
		UseDefaultLocation = 0x0008,

		/// <summary>
		/// return indexing details with the response message
		/// </summary>
		[EnumMember]
		ReturnIndexingDetails = 0x0010,

		/// <summary>
		/// no versioning, always overwrite
		/// </summary>
		[EnumMember]
		ForceOverwrite = 0x0020,

		/// <summary>
		/// create tree if it not already exists
		/// </summary>
		[EnumMember]
		CreateTree = 0x0040,

		/// <summary>
		/// no flag set
		/// </summary>
		[EnumMember]
		NotSet = 0x0000,

		/// <summary>
		/// create the document in the box given by name, with the object type given
		/// </summary>
		[EnumMember]
		UseObjectType = 0x0080,

		// Other names of the flags above
		NoNone = NotSet,
		/// <summary>
		/// NotSet is 0, so HasFlag(NotSet) is true for any value and (flags &amp; NotSet) is always
		/// 0.
		/// </summary>
		NewName = CreateObject,
		VersionUp = CreateNewVersion,
		DefaultUploadLocation = UseDefaultLocation,
		RequestIndexingDetails = ReturnIndexingDetails,
		CreateFolder = CreateTree,
		CreateOnDemand = CreateTree,
		/// <summary>
		/// ByPath chains through CreateOnDemand to CreateTree, so CreateFolder, CreateOnDemand and
		/// ByPath all equal 0x40.
		/// </summary>
		ByPath = CreateOnDemand,
		/// <summary>
		/// ParentID is 0x80, the same value as UseObjectType.
		/// </summary>
		ParentID = UseObjectType
	}
}
