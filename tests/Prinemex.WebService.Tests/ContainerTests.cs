/*
 * Fills a container through ServiceFixture, signs in, then resolves each listed controller
 * interface by its Type and checks that the returned object implements it.
 */
using System;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>Every controller of 010 resolves from the container the program fills, for a signed-in request.</summary>
    [Collection("service")]
    public class ContainerTests
    {
        private readonly ServiceFixture fixture;

        public ContainerTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Theory]
        [InlineData(typeof(Attributes.IAttributesController))]
        [InlineData(typeof(ObjectTypes.IObjectTypesController))]
        [InlineData(typeof(ChoiceLists.IChoiceListsController))]
        [InlineData(typeof(Directories.IDirectoriesController3))]
        [InlineData(typeof(Documents.IDocumentsController))]
        [InlineData(typeof(Binary.IBinaryController))]
        [InlineData(typeof(Search.ISearchController))]
        [InlineData(typeof(Authentication.IAuthenticationController))]
        [InlineData(typeof(SystemDetails.ISystemDetailsController))]
        [InlineData(typeof(Rights.IRightsController))]
        [InlineData(typeof(Members.IMembersController))]
        [InlineData(typeof(Indexing.IIndexingController))]
        [InlineData(typeof(Objects.IWSObjectController))]
        public void ControllerResolves(Type controller)
        {
            // Signs in first so that AuthenticationContext.Current holds a signed-in context while
            // the controller is resolved.
            fixture.SignIn("alice", "alice123");

            // The non-generic Resolve extension is called by its full name because the interface
            // arrives as a Type at run time.
            Assert.IsAssignableFrom(controller, Unity.UnityContainerExtensions.Resolve(fixture.Container, controller));
        }
    }
}
