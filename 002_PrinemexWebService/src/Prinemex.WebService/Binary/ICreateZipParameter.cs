/*
 * Parameters for building a zip: the output file name, a flag for ignoring errors, and the object
 * identities to include.
 */
using System;
using System.Collections.ObjectModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Binary
{
    public interface ICreateZipParameter : IParameterBase
    {
        String Filename { get; set; }

        Boolean IgnoreErrors { get; set; }

        Collection<IWSObjectIdentity> Items { get; set; }
    }
}
