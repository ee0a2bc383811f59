/*
 * Plain enum, not flags, naming the base of a lifecycle period. Its values are sparse, running
 * from 0x0001 to 0x00020000.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Documents.Lifecycle
{
	[DataContract]
	public enum LifecyclePeriodBases
	{
		[EnumMember]
		Undefined = 0x0000,
		[EnumMember]
		EndEditPeriod = 0x0001,
		[EnumMember]
		Created = 0x00004000,
		[EnumMember]
		Updated = 0x00008000,
		[EnumMember]
		EndPreviousPeriod = 0x00010000,

		[EnumMember]
		Custom = 0x00020000
	}
}
