/*
 * Reuses ItemParameter unchanged as the undo-check-out request.
 */
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Documents.Impl
{
    public class UndoCheckOutParameter : ItemParameter
    {
    }
}
