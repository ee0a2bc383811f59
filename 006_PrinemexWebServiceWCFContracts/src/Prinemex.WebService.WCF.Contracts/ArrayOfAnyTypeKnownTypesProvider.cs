/*
 * Supplies WCF with a fixed list of one-dimensional arrays of the primitive types, string and
 * object, so that a contract naming this provider in ServiceKnownType can serialize such arrays.
 * The provider argument is never read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prinemex.WebService.WCF.Contracts
{
    internal static class ArrayOfAnyTypeKnownTypesProvider
    {
        public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
        {
            return new List<Type>
            {
                typeof (bool[]), typeof (byte[]), typeof (sbyte[]), typeof (char[]), typeof (decimal[]),
                typeof (double[]), typeof (float[]), typeof (int[]), typeof (uint[]), typeof (long[]), typeof (ulong[]),
                typeof (short[]), typeof (ushort[]), typeof (string[]), typeof (object[])
            };
        }
    }
}
