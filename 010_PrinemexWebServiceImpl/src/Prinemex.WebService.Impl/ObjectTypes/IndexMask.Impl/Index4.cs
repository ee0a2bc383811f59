/*
 * Extends the index description with a numeric attribute id.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    public class Index4 : Index3, IIndex4
    {
        public long AttributeId { get; set; }
    }
}
