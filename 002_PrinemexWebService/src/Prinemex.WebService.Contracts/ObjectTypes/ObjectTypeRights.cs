/*
 * Rights bits on object types; bit 2 is unused, so FullControl totals 253, and See and Change
 * equal Read and Edit.
 */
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
		Search = 16,

		SeeRights = 32,
		Delete = 64,
		ChangeRights = 128,

		None = Undefined,
		See = Read,
		Change = Edit,
		FullControl = Read | Edit | Assign | Search | SeeRights | Delete | ChangeRights
	}
}
