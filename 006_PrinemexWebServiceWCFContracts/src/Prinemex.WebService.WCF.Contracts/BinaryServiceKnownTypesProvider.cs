/*
 * Supplies the binary service contract's known types, the document and item response DTOs, so that
 * WCF can serialize them where a base type is declared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Documents.DTO;

namespace Prinemex.WebService.WCF.Contracts
{
    internal static class BinaryServiceKnownTypesProvider
    {
        public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
        {
            return new List<Type>
            {
                typeof (DocumentResponseDTO), typeof (ItemResponseDTO)
            };
        }
    }
}
