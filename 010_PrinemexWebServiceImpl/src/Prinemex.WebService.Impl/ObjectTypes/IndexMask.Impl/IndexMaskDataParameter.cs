/*
 * Item parameter that also carries the mode in which the index mask is requested.
 */
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    public class IndexMaskDataParameter : ItemParameter, IIndexMaskDataParameter
    {
        #region IIndexMaskDataParameter Members

        public EIndexMaskModes IndexMaskMode { get; set; }

        #endregion
    }
}
