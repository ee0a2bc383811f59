/*
 * Download flags in which only Checkout sets a bit. NotSet, None and NoNone all alias the zero
 * Default.
 */
namespace Prinemex.WebService.Documents
{
	using System.Runtime.Serialization;

	[DataContract]
	[System.Flags]
	public enum DownloadFlags
	{
		[EnumMember]
		Default = 0x00000000,

		[EnumMember]
		Checkout = 0x00000001,

		NotSet = Default,
		None = Default,
		NoNone = Default,
		CheckOut = Checkout
	}
}
