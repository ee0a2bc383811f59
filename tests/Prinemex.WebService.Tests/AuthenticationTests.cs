/*
 * Signs in through the shared ServiceFixture and checks three things. The user details come back
 * for a known user. The connection manager hands back one pooled connection per set of
 * credentials. A wrong password surfaces as the COMException the server throws.
 */
using System.Runtime.InteropServices;
using Prinemex.WebService.Authentication.DTO.Impl;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Connection.Impl;
using Xunit;

namespace Prinemex.WebService.Tests
{
    [Collection("service")]
    public class AuthenticationTests
    {
        private readonly ServiceFixture fixture;

        public AuthenticationTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void KnownUserGetsItsDetails()
        {
            fixture.SignIn("alice", "alice123");

            var details = fixture.Resolve<IAuthenticationControllerDTO>().IsValidUser();

            Assert.Null(details.Error);
            Assert.True(details.IsValidUser);
            Assert.Equal("alice", details.UserName);
        }

        [Fact]
        public void SameCredentialsGetThePooledConnectionBack()
        {
            var first = PrinemexConnectionManager.GetPrinemexConnection(fixture.SignIn("bob", "bob123"));
            // Cleaning up the call context between the two sign-ins makes the second lookup start
            // fresh, so getting the same object back shows pooling by credentials.
            PrinemexConnectionManager.CleanUpCallContext(AuthenticationContext.Current);

            var second = PrinemexConnectionManager.GetPrinemexConnection(fixture.SignIn("bob", "bob123"));

            Assert.Same(first, second);
            Assert.NotSame(second, PrinemexConnectionManager.GetPrinemexConnection(fixture.SignIn("alice", "alice123")));
        }

        [Fact]
        public void WrongPasswordIsRefusedByTheServer()
        {
            var ex = Assert.ThrowsAny<COMException>(() => fixture.SignIn("alice", "wrong"));
            // unchecked lets the HRESULT literal, which is above int.MaxValue, be compared as the
            // negative int that HResult holds.
            Assert.Equal(unchecked((int)0x8007052E), ex.HResult);
        }
    }
}
