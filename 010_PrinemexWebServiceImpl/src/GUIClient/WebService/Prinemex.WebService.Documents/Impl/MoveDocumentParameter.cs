/*
 * Adds serialized MoveDocumentFlags on top of the data inherited from MoveObjectParameter, for a
 * document move request.
 */
using System;
using System.Runtime.Serialization;

using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract()]
    public class MoveDocumentParameter : Objects.Impl.MoveObjectParameter, IMoveDocumentParameter
    {
        #region class MoveDocumentParameter

        /// <summary>
        /// Empty public parameterless constructor; it sets nothing beyond what the base constructor
        /// does.
        /// </summary>
        public MoveDocumentParameter()
        {
        }

        #endregion class MoveDocumentParameter

        #region IMoveDocumentParameter Members

        [DataMember()]
        public MoveDocumentFlags Flags
        {
            get;
            set;
        }

        #endregion IMoveDocumentParameter Members
    }
}
