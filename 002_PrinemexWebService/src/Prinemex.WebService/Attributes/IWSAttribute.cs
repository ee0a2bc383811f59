/*
 * Attribute description: a name-value parameter extended with a value type, a display name, and
 * system and sortable flags.
 */
using System;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Attributes
{
    public interface IWSAttribute : INameValueParameter
    {
        WSValueType Type { get; set; }

        String DisplayName { get; set; }

        Boolean IsSystem { get; set; }

        Boolean IsSortable { get; set; }
    }
}
