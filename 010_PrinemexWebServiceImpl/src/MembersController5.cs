/*
 * Adds a users query that takes only a parameter object and forwards it to the inherited
 * two-argument GetUsers with null as the first argument.
 */
using System.Collections.Generic;

using PRINEMEXLib;

using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Extensions;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.Members.Impl
{
    public class MembersController5 : MembersController4, IMembersController5
    {
        public MembersController5(ILogging logger)
            : base(logger)
        {
        }

        public IDictionary<long, IMember> GetUsers(GetUsersParameter getUsersParameter)
        {
            return this.GetUsers(null, getUsersParameter);
        }
    }
}
