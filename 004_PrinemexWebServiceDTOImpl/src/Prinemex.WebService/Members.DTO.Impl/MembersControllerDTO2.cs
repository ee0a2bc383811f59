namespace Prinemex.WebService.Members.DTO.Impl
{
    using System;
    using Common.DTO.Impl;
    using Mapping;

    /// <summary>
    /// Implementation of the IMembersControllerDTO interface. T his handles all the mapping of contracts.
    /// </summary>
    public class MembersControllerDTO : IMembersControllerDTO
    {
        /// <summary>
        /// members controller
        /// </summary>
        private readonly IMembersController2 membersController;

        /// <summary>
        /// mapping manager
        /// </summary>
        private readonly IMappingManager mappingManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="MembersControllerDTO"/> class.
        /// </summary>
        /// <param name="mappingManager">mapping manager</param>
        /// <param name="membersController">The members controller.</param>
        public MembersControllerDTO(IMappingManager mappingManager, IMembersController2 membersController)
        {
            this.mappingManager = mappingManager ?? throw new ArgumentNullException(nameof(mappingManager));
            this.membersController = membersController ?? throw new ArgumentNullException(nameof(membersController));
        }

        /// <summary>
        /// Gets the admin groups.
        /// </summary>
        /// <returns>container with list of admin groups</returns>
        public GroupsResponseContainerDTO GetAdminGroups()
        {
            // The container is created before the call, so a null result from the controller still
            // produces a mapped response instead of an exception.
            var groupsResponse = new Members.Impl.GroupsResponseContainer();
            var adminGroups = this.membersController.GetAdminGroups();
            // When the controller returns null, Groups keeps the container's default value.
            if (adminGroups != null)
            {
                // Only the Values are passed on, and the keys of adminGroups are dropped.
                groupsResponse.Groups = adminGroups.Values;
            }

            var map = this.mappingManager.Mapper.Map<GroupsResponseContainerDTO>(groupsResponse);
            return map;
        }
    }
}
