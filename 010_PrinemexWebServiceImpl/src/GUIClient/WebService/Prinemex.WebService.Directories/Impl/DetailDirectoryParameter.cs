/*
 * Holds the request data for reading a directory's details: an item identity, attribute flags and
 * a list of string values. The class implements two interfaces with one set of three serialized
 * properties.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Search;
using Prinemex.WebService.Response;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.Interface;
using Prinemex.WebService.Interface.Impl;

namespace Prinemex.WebService.Directories.Impl
{
    [DataContract()]
    public class DetailDirectoryParameter : IDetailDirectoryParameter, IWSObjectParameter
    {
        #region IDetailDirectoryParameter Members
        [DataMember()]
        public Prinemex.WebService.Objects.IWSObjectIdentity Item
        {
            get;
            set;
        }
        [DataMember()]
        public Prinemex.WebService.Attributes.WSAttributeFlags AttributeFlags
        {
            get;
            set;
        }
        /// <summary>
        /// No initializer, so Values is null unless assigned; an empty collection and a null one
        /// are different states to a reader.
        /// </summary>
        [DataMember()]
        public Collection<string> Values
        {
            get;
            set;
        }
        #endregion
    }
}
