/*
 * Flag values for period norms, each a single bit from 0x00020000 to 0x00800000. All lie below the
 * unit bits, so Month|MonthLast, OR'd as ints, gives 0x04080000.
 */
namespace Prinemex.WebService.Documents.Lifecycle
{
	using System.Runtime.Serialization;

	[DataContract]
	[System.Flags]
	public enum LifecyclePeriodNorms
	{
		[EnumMember]
		None = 0x00020000,
		[EnumMember]
		MonthFirst = 0x00040000,
		[EnumMember]
		MonthLast = 0x00080000,
		[EnumMember]
		QuarterFirst = 0x00100000,
		[EnumMember]
		QuarterLast = 0x00200000,
		[EnumMember]
		YearFirst = 0x00400000,
		[EnumMember]
		YearLast = 0x00800000
	}
}
