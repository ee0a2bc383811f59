/*
 * Period units as single bits from 0x01000000 to 0x08000000, so masking with 0x0F000000 isolates
 * the unit.
 */
namespace Prinemex.WebService.Documents.Lifecycle
{
	using System.Runtime.Serialization;

	[DataContract]
	[System.Flags]
	public enum LifecyclePeriodUnits
	{
		[EnumMember]
		Day = 0x01000000,
		[EnumMember]
		Week = 0x02000000,
		[EnumMember]
		Month = 0x04000000,
		[EnumMember]
		Year = 0x08000000,
	}
}
