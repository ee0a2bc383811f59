/*
 * Returns a sequence of strings naming attributes that are not sortable.
 */
using System;
using System.Collections.Generic;

namespace Prinemex.WebService.Attributes
{
    public interface INonSortableAttributesProvider
    {
        IEnumerable<String> GetNonSortableAttributes();
    }
}
