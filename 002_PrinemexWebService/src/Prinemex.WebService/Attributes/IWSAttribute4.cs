/*
 * Adds a column name string to the attribute description.
 */
using System;

namespace Prinemex.WebService.Attributes
{
    public interface IWSAttribute4 : IWSAttribute3
    {
        String Column { get; set; }
    }
}
