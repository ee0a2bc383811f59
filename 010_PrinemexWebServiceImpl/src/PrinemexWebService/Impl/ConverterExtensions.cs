using System;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Search;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// The conversions of <see cref="Converter"/> that the code calls as extension methods.
    /// Each one forwards to the static method of <see cref="Converter"/> with the same meaning.
    /// </summary>
    public static class ConverterExtensions
    {
        /// <summary>
        /// Converts the web service entity to the prinemex entity.
        /// </summary>
        public static PRINEMEXLib.WMEntity ConvertEntity(this Objects.Entity wsEntity)
        {
            return Converter.ConvertEntity(wsEntity);
        }

        /// <summary>
        /// Converts the prinemex entity to the web service entity.
        /// </summary>
        public static Objects.Entity ConvertEntity(this PRINEMEXLib.WMEntity wmEntity)
        {
            return Converter.ConvertEntity(wmEntity);
        }

        /// <summary>
        /// Converts the web service value type to the prinemex variable value type.
        /// </summary>
        public static PRINEMEXLib.WMObjectVariableValueType ValueTypeToWMObjectVariableValueType(this WSValueType valueType)
        {
            return Converter.ValueTypeToWMObjectVariableValueType(valueType);
        }

        /// <summary>
        /// Converts the web service value type to the prinemex variable value type; for arrays the underlying type is added.
        /// </summary>
        public static PRINEMEXLib.WMObjectVariableValueType ValueTypeToWMObjectVariableValueType(this WSValueType valueType, WSValueType? underlyingValueType)
        {
            return Converter.ValueTypeToWMObjectVariableValueType(valueType, underlyingValueType);
        }

        /// <summary>
        /// Converts the web service search operator to the prinemex search operator.
        /// </summary>
        public static PRINEMEXLib.WMSearchOperator SearchOperatorToWMSearchOperator(this SearchOperator searchOperator)
        {
            return Converter.SearchOperatorToWMSearchOperator(searchOperator);
        }

        /// <summary>
        /// Converts the web service search relation to the prinemex search relation.
        /// </summary>
        public static PRINEMEXLib.WMSearchRelation SearchRelationToWMSearchRelation(this SearchRelation searchRelation)
        {
            return Converter.SearchRelationToWMSearchRelation(searchRelation);
        }

        /// <summary>
        /// Gets the .NET type of the values of a prinemex variable value type.
        /// </summary>
        public static Type GetTypeFromVariableValueType(this PRINEMEXLib.WMObjectVariableValueType variableValueType)
        {
            return Converter.GetTypeFromVariableValueType(variableValueType);
        }

        /// <summary>
        /// Converts the exception to an error.
        /// </summary>
        public static Errors.IError ExceptionToError(this Exception exception)
        {
            return Converter.ExceptionToError(exception);
        }
    }
}
