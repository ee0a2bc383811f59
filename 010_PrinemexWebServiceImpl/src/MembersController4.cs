/*
 * Exposes the inherited group lookup through the fourth controller interface by passing the
 * parameter unchanged to the base GetGroup and returning its result.
 */
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Extensions;
using PRINEMEXLib;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.Members.Impl
{
    public class MembersController4 : MembersController3, IMembersController4
    {
        #region Constructor

        public MembersController4(ILogging logger)
            : base(logger)
        { }

        #endregion

        #region IMembersController4 Members

        public IMember GetGroup(GetGroupParameter parameter)
        {
            return base.GetGroup(parameter);
        }

        #endregion
    }
}
