/*
 * Options for group lookups; IncludeMembers equals IncludeAllMembers (1) and IncludeInactiveGroups
 * equals FetchInactiveMembers (8).
 */
using System;

namespace Prinemex.WebService.Members
{
  [Flags]
  public enum GroupFlags
  {
    Default = 0,

    IncludeAllMembers = 1,
    ExcludeIndirectMembers = 2,
	  BypassCache = 4,
	 
	  FetchInactiveMembers = 8,

    None = Default,
    IncludeMembers = IncludeAllMembers,
    IncludeInactiveGroups = FetchInactiveMembers
	}
}
