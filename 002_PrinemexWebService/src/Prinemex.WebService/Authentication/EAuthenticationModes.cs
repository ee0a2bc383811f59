using System;

namespace Prinemex.WebService.Authentication
{
    [Flags]
    public enum EAuthenticationModes
    {
        Undefined = 0,
        Basic = 1,
        Token = 2,
        Windows = 4,
        Anonymous = 8
    }
}
