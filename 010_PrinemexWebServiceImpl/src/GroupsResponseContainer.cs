/*
 * Response container holding a collection of groups. The constructor starts it empty, so callers
 * can add to it without a null check.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Members.Impl
{
    public class GroupsResponseContainer : ResponseContainer
    {
        public ICollection<IMember> Groups
        {
            get;
            set;
        }

        public GroupsResponseContainer()
            : base()
        {
            this.Groups = new Collection<IMember>();
        }
    }
}
