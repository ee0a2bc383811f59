/*
 * Flags for extra user details: IncludeObjectStatus is the one bit, and None and Default are both
 * 0.
 */
using System;

namespace Prinemex.WebService.Members
{
	[Flags]
	public enum UserDetailFlags
	{
		Default = 0,

		IncludeObjectStatus = 1,

		None = Default
	}
}
