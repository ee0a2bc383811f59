/*
 * Bit-flag authentication modes, each a single power of two from 1 to 64; the aliases reuse those
 * values, so UsernameInput, Password and BasicAuthentication all equal Basic.
 */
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
        Anonymous = 8,
        NTLMPasswordBased = 16,
        Oidc = 32,
        WindowsIdentity = 64,

        UsernameInput = Basic,
        Password = Basic,
        BasicAuthentication = Basic,
        JWT = Token,
        JsonWebToken = Token,
        WindowsAuthentication = Windows,
        NTLMPassthrough = Windows
    }
}
