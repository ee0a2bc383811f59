namespace Prinemex.WebService.Documents
{
	using System.Runtime.Serialization;

	[DataContract]
	[System.Flags]
	public enum DeleteDocumentFlags
	{
		/// <summary>
		/// WMCIFL_ALL_VERSIONS: Delete current document + all versions
		/// </summary>
		[EnumMember]
		IncludeAllVersions = 0x0002,

		/// <summary>
		/// WMCIFL_PRE_VERSIONS: Delete current document + all related pre versions
		/// </summary>
		[EnumMember]
		IncludePreVersions = 0x00000004,

		/// <summary>
		/// NotSet is 0: (flags &amp; NotSet) is always 0, and HasFlag(NotSet) is always true.
		/// </summary>
		[EnumMember]
		NotSet = 0x0000,

		AllPreVersions = IncludeAllVersions,
		WithPostVersions = IncludePreVersions
	}
}
