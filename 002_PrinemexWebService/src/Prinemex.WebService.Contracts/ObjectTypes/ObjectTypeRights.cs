using System;

namespace Prinemex.WebService.ObjectTypes
{
	[Flags]
	public enum ObjectTypeRights
	{
		Undefined = 0,
		
		Read = 1,
		Edit = 4,
		Assign = 8,
		Search = 16
	}
}
