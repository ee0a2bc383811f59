using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Prinemex.WebService.Attributes.Impl;
using Prinemex.WebService.Contract;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Extensions.Impl;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.ObjectTypes;
using Prinemex.WebService.ObjectTypes.Impl;
using Prinemex.WebService.Search;
using Prinemex.WebService.Search.Impl;
using IWebServiceAttribute = Prinemex.WebService.Attributes.IWSAttribute;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// Static helpers that translate between web service types and the PRINEMEXLib and WMOHTMLLib
    /// types, in both directions.
    /// </summary>
    public class Converter
    {
        /// <summary>
        /// The cast goes by numeric value, so each member must have the same number in both entity
        /// enums or the entity silently changes.
        /// </summary>
        public static PRINEMEXLib.WMEntity ConvertEntity(Objects.Entity wsEntity)
        {
            return (PRINEMEXLib.WMEntity)wsEntity;
        }

        /// <summary>
        /// Same numeric-value cast as the overload above, so the two enums must stay aligned member
        /// for member.
        /// </summary>
        public static Objects.Entity ConvertEntity(PRINEMEXLib.WMEntity wmEntity)
        {
            return (Objects.Entity)wmEntity;
        }
        /// <summary>
        /// Converts the value of the specified object to an enumeration object
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="defaultValue">The default value if nothing could be converted</param>
        /// <returns>The value converted; or defaultValue if the conversion failed</returns>
        public static ResultType ConvertToEnum<ResultType>(int value, ResultType defaultValue) where ResultType : struct
        {
            // A non-enum ResultType never reaches Enum.Parse, so it cannot throw for that reason;
            // the default comes back instead.
            if (!typeof(ResultType).IsEnum) return defaultValue;

            // Enum.Parse accepts any integer string, so a number with no matching member still
            // returns without an exception.
            return (ResultType)Enum.Parse(typeof(ResultType), value.ToString());
        }

        /// <summary>
        /// Converts the value of the specified object to an int
        /// </summary>
        /// <typeparam name="InputType">The enum type the value comes from</typeparam>
        /// <param name="value">The value to convert</param>
        /// <param name="defaultValue">The default value if nothing could be converted</param>
        /// <returns>The value converted; or defaultValue if the conversion failed</returns>
        public static int ConvertFromEnum<InputType>(InputType value, int defaultValue) where InputType : struct
        {
            // A non-enum InputType returns defaultValue before any conversion is attempted.
            if (!typeof(InputType).IsEnum) return defaultValue;
            
            return (int)Convert.ChangeType(value, typeof(InputType));
        }

        /// <summary>
        /// Converts the specified WMObject to a WSObjectIdentity
        /// </summary>
        /// <param name="wmObj"> The WMObject to convert</param>
        /// <returns></returns>
        public static Objects.IWSObjectIdentity WMObjectTypeToObjectIdentity(PRINEMEXLib.IWMObject7 wmObj)
        {
            Objects.IWSObjectIdentity wsObjectIdentity = null;
            // Only object types are accepted; every other entity throws ArgumentException before
            // anything is built.
            if (wmObj.aWMEntity != PRINEMEXLib.WMEntity.WMEntityObjectType)
                throw new ArgumentException("wmObj is not an object type!");
            try
            {
                if (wmObj != null)
                {
                    // Object types get no Location, unlike the identities built for ordinary
                    // objects.
                    wsObjectIdentity = new WSObjectIdentity() { Id = wmObj.aIDEx64, Name = wmObj.aName, Entity = ConvertEntity(wmObj.aWMEntity) };
                }
            }
            catch (Exception ex)
            {
                // The message is logged and the original exception is rethrown with its stack
                // trace intact, so callers still see the failure.
                GlobalLog.Logger.Write((ex.Message), Logging.LogLevel.Error);
                throw;
            }
            return wsObjectIdentity;
        }


        /// <summary>
        /// Converts the specified WMObject to a WSObjectIdentity
        /// </summary>
        /// <param name="wmObj"> The WMObject to convert</param>
        /// <returns></returns>
        public static Objects.IWSObjectIdentity WMObjectToObjectIdentity(PRINEMEXLib.IWMObject7 wmObj)
        {

            // A null object yields null rather than an exception.
            if (wmObj != null)
            {
                    string path = string.Empty;

                    // Only non-object-type entities carry a path; object types keep the empty
                    // path, which is never used for them.
                    if (wmObj != null && wmObj.aWMEntity != PRINEMEXLib.WMEntity.WMEntityObjectType)
                    {
                        path = wmObj.aPath;
                    }



                    return WMObjectDataToObjectIdentity(wmObj.aIDEx64, wmObj.aName, path, wmObj.aWMEntity);
                   
            }

            return null;

        }
        /// <summary>
        /// Converts the specified WMObject to a WSObjectIdentity
        /// </summary>
        /// <param name="aIDx64">The object ID</param>
        /// <param name="aName">The object name</param>
        /// <param name="aPath">The object path</param>
        /// <param name="aWMEntity">The object entity</param>
        /// <returns></returns>
        public static Objects.IWSObjectIdentity WMObjectDataToObjectIdentity(long aIDx64, string aName, string aPath, PRINEMEXLib.WMEntity aWMEntity)
        {
            Objects.IWSObjectIdentity wsObjectIdentity = null;
            try
            {
                // The ID and name are always set, whatever the entity is.
                wsObjectIdentity = new WSObjectIdentity() { Id = (long)aIDx64, Name = aName };

                // Object types have no location, so Location is left unset for them; every other
                // entity gets it from the path.
                if (aWMEntity != PRINEMEXLib.WMEntity.WMEntityObjectType)
                {
                    wsObjectIdentity.Location = Functions.LocationFromWMObjaPath(aPath);
                }

                wsObjectIdentity.Entity = ConvertEntity(aWMEntity);
            }
            catch (Exception ex)
            {
                // Logged and rethrown unchanged, so a bad path still reaches the caller as the
                // original exception.
                GlobalLog.Logger.Write((ex.Message), Logging.LogLevel.Error);
                throw;
            }

            return wsObjectIdentity;
        }



        /// <summary>
        /// Converts the specified IWMObject7 to a WSObject
        /// </summary>
        /// <param name="wmObj">The WMObject</param>
        /// <returns></returns>
        public static Objects.IWSObject WMObjectToObject(PRINEMEXLib.IWMObject7 wmObj)
        {
            Objects.IWSObject wsObject = null;
            try
            {
                // A null object yields null; the WSObject is only created for a real object.
                if (wmObj != null)
                {

                    wsObject = new WSObject();
                    Functions.SetObjectData(wsObject, wmObj, true, true, true);
                }
            }
            catch (Exception ex)
            {
                GlobalLog.Logger.Write((ex.Message), Logging.LogLevel.Error);
                throw;
            }
            return wsObject;
        }

        /// <summary>
        /// Gets the <c>WSValueType</c> from the WMObject's variable value type
        /// </summary>
        /// <param name="attributeName"> Name of the attribute.</param>
        /// <param name="wmObject">the WMObject to get the attribute value type from</param>
        /// <returns><c>WSValueType</c></returns>
        public static Attributes.WSValueType WMObjectVariableToValueType(string attributeName, PRINEMEXLib.IWMObject wmObject)
        {
            // The property description is looked up by attribute name, and its variable value type
            // is mapped. An array comes back as Array, with no item type.
            return Converter.WMObjectVariableValueTypeToValueType(((PRINEMEXLib.IWMPropertyDescription)wmObject.GetPropertyDescription(attributeName)).aVariableValueType);
        }

        /// <summary>
        /// Converts the specified WSValueType to a WMObjectVariableValueType
        /// </summary>
        /// <param name="valueType">the type to convert</param>
        /// <param name="underlyingValueType">In case valueType = <c>WSValueType.Array</c> - the type of the items in the array; in all other cases ignored</param>
        /// <returns><c>WMObjectVariableValueType</c></returns>
        public static PRINEMEXLib.WMObjectVariableValueType ValueTypeToWMObjectVariableValueType(Attributes.WSValueType valueType, Attributes.WSValueType? underlyingValueType)
        {
            PRINEMEXLib.WMObjectVariableValueType variableValueType = PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeNotSet;
            // The array flag is combined with the item type, so Array with item String becomes
            // WMVPropTypeArray | WMVPropTypeString. An Array with no item type falls through and
            // maps to the bare array flag.
            if (valueType == Attributes.WSValueType.Array && underlyingValueType != null)
            {
                variableValueType = PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeArray;
                variableValueType = variableValueType | Converter.ValueTypeToWMObjectVariableValueType(underlyingValueType.Value);
            }
            else
            {
                variableValueType = Converter.ValueTypeToWMObjectVariableValueType(valueType);
            }

            return variableValueType;
        }

        /// <summary>
        /// Converts the specified WSValueType to a WMObjectVariableValueType
        /// </summary>
        /// <param name="valueType">the type to convert</param>
        /// <returns><c>WMObjectVariableValueType</c></returns>
        public static PRINEMEXLib.WMObjectVariableValueType ValueTypeToWMObjectVariableValueType(Attributes.WSValueType valueType)
        {
            // Every unmapped value, including NotSet, maps to WMVPropTypeNotSet.
            switch (valueType)
            {
                case Attributes.WSValueType.Boolean:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeBoolean;
                    
                case Attributes.WSValueType.Currency:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeCurrency;
                    
                case Attributes.WSValueType.Date:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDate;
                    
                case Attributes.WSValueType.DateTime:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDateTime;
                    
                case Attributes.WSValueType.Decimal:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDecimal;
                    
                case Attributes.WSValueType.Float:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeFloat;
                    
                case Attributes.WSValueType.Integer:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeInteger;
                    
                case Attributes.WSValueType.Int64:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeInt64;
                    
                case Attributes.WSValueType.String:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeString;
                    
                case Attributes.WSValueType.Time:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeTime;
                    
                case Attributes.WSValueType.Array:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeArray;
                    
                // Double has no own native type and is stored as Decimal, so reading it back
                // through WMObjectVariableValueTypeToValueType yields Decimal, not Double.
                case Attributes.WSValueType.Double:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDecimal;
                    
                default:
                    return PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeNotSet;
            }
        }

        /// <summary>
        /// Converts the specified WMObjectVariableValueType to a WSValueType
        /// </summary>
        /// <param name="valueType">the type to convert</param>
        /// <returns><c>WSValueType</c></returns>
        public static Attributes.WSValueType WMObjectVariableValueTypeToValueType(PRINEMEXLib.WMObjectVariableValueType valueType)
        {
            Attributes.WSValueType variableValueType = Attributes.WSValueType.NotSet;
            // Any value with the array bit set is reported as Array, whatever the item type; the
            // item type is read separately through ConvertUnderlyingType.
            if((valueType & PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeArray) == PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeArray)
            {
                variableValueType = Attributes.WSValueType.Array;
            }
            else
            {
                variableValueType = Converter.ConvertSingleValueType(valueType);
            }

            return variableValueType;
        }

        /// <summary>
        /// Converts the underlying type if and array
        /// </summary>
        /// <param name="valueType">The value type from the columns</param>
        /// <returns>The single value type of the array</returns>
        public static Attributes.WSValueType? ConvertUnderlyingType(PRINEMEXLib.WMObjectVariableValueType valueType)
        {
            //Only if we have some kind of array check what is inside the array type
            if(valueType.HasFlag(PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeArray))
            {
                // HasFlag has already proven the array bit is set, so subtracting it only clears
                // that bit: Array | String minus Array leaves String.
                int singleType = (int)valueType - (int)PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeArray;
                // A bare array flag with no item type has nothing to convert.
                if (singleType == 0)
                    return null;

                //Now we have a single type, convert it to a ws type and return it
                return Converter.ConvertSingleValueType((PRINEMEXLib.WMObjectVariableValueType)singleType);
            }

            return null;
        }

        /// <summary>
        /// Converts a single wm type to a wswebservice type
        /// </summary>
        /// <param name="valueType">The value type from the columns</param>
        /// <returns>The converted value type</returns>
        private static Attributes.WSValueType ConvertSingleValueType(PRINEMEXLib.WMObjectVariableValueType valueType)
        {
            Attributes.WSValueType variableValueType = Attributes.WSValueType.NotSet;

            // Only the bits inside WMVPropTypeMask are compared, so flags outside it are ignored.
            // A value that matches no case stays NotSet.
            switch (valueType & PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeMask)
            {
                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeString:
                    variableValueType = Attributes.WSValueType.String;
                    break;
                        
                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeBoolean:
                    variableValueType = Attributes.WSValueType.Boolean;
                    break;

                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeInteger:
                    variableValueType = Attributes.WSValueType.Integer;
                    break;

                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeFloat:
                    variableValueType = Attributes.WSValueType.Float;
                    break;

                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeInt64:
                    variableValueType = Attributes.WSValueType.Int64;
                    break;

                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeTime:
                    variableValueType = Attributes.WSValueType.Time;
                    break;

                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDateTime:
                    variableValueType = Attributes.WSValueType.DateTime;
                    break;

                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeCurrency:
                    variableValueType = Attributes.WSValueType.Currency;
                    break;

                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDecimal:
                    variableValueType = Attributes.WSValueType.Decimal;
                    break;

                case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDate:
                    variableValueType = Attributes.WSValueType.Date;
                    break;
            }

            return variableValueType;
            
            
        }
        
        /// <summary>
        /// Converts the value type to the system type
        /// </summary>
        /// <param name="variableValueType">the value type to convert</param>
        /// <returns><c>Type</c></returns>
        public static Type GetTypeFromVariableValueType(PRINEMEXLib.WMObjectVariableValueType variableValueType)
        {
            // Null is returned for any type not listed below, so callers must handle a missing
            // Type.
            Type ret = null;

            //Check if we need to make an array out of it
            if (variableValueType.HasFlag(PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeArray) == true)
            {
                // Any array maps to System.Array itself; the element type is not carried over.
                ret = typeof(Array);
            }
            else
            {
                //Remove all array flags from the byte representation
                switch (variableValueType & PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeMask)
                {
                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeString:
                        ret = typeof(String);
                        break;

                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeBoolean:
                        ret = typeof(Boolean);
                        break;

                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeInteger:
                        ret = typeof(Int32);
                        break;

                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeFloat:
                    // Float and Decimal both map to Double, while Currency maps to Decimal.
                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDecimal:
                        ret = typeof(Double);
                        break;

                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeInt64:
                        ret = typeof(Int64);
                        break;

                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDate:
                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeDateTime:
                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeTime:
                        ret = typeof(DateTime);
                        break;

                    case PRINEMEXLib.WMObjectVariableValueType.WMVPropTypeCurrency:
                        ret = typeof(Decimal);
                        break;
                }
            }

            return ret;
        }
        
        private static Errors.ErrorType TypeToErrorType(Type type)
        {
            // Every exception type maps to NoError here, whatever type is passed in.
            return ErrorType.NoError;
        }
        /// <summary>
        /// Converts the specified exception to an IError implementation
        /// </summary>
        /// <param name="ex"> The exception to be converted to an IError </param>
        /// <returns></returns>
        public static Errors.IError ExceptionToError(Exception ex)
        {
            // The exception's HResult is carried over as the error code.
            return new Error(ex.Message, ex.HResult, TypeToErrorType(ex.GetType()));
        }

        /// <summary>
        /// Converts the specified IError to an exception
        /// </summary>
        /// <param name="error"> The error to be converted to an Exception </param>
        public static void ThrowErrorException(Errors.IError error)
        {
           // Always throws a plain Exception with only the message; the error code and type of the
           // IError are not carried into it.
           throw new Exception(error.Message);
        }

        /// <summary>
        /// Converts the specified WMObjectType7 to a WSObjecttypeIdentity
        /// </summary>
        /// <param name="wmObjectType"> The WMObjectType7 to convert</param>
        /// <returns></returns>
        public static Objects.IWSObjectIdentity ObjectIdentityFromObjecttype(PRINEMEXLib.IWMObject7 wmObjectType)
        {
            // Unlike WMObjectTypeToObjectIdentity, this neither checks the entity nor the object
            // for null, and it builds a WSObjectTypeIdentity.
            return new WSObjectTypeIdentity() { Id = wmObjectType.aIDEx64, Name = wmObjectType.aName, Entity = ConvertEntity(wmObjectType.aWMEntity) };
        }

        /// <summary>
        /// Converts the GraphicType to WMHTML_GTypes
        /// </summary>
        /// <param name="graphicType">Graphic type</param>
        /// <returns>WMHTML_GTypes</returns>
        public static WMOHTMLLib.WMHTML_GTypes GraphicTypeToGType(Documents.HtmlPreview.GraphicType graphicType)
        {
            switch (graphicType)
            {
                case Documents.HtmlPreview.GraphicType.GIF:
                    return WMOHTMLLib.WMHTML_GTypes.GTYPE_GIF;

                case Documents.HtmlPreview.GraphicType.JPEG:
                    return WMOHTMLLib.WMHTML_GTypes.GTYPE_JPEG;

                case Documents.HtmlPreview.GraphicType.PNG:
                    return WMOHTMLLib.WMHTML_GTypes.GTYPE_PNG;
            }

            // Any graphic type not listed above maps to GTYPE_ALL.
            return WMOHTMLLib.WMHTML_GTypes.GTYPE_ALL;
        }


        /// <summary>
        /// Converts the web service SearchOperator to the native optype
        /// </summary>
        /// <param name="searchOperator"> The SearchOperator to be converted </param>
        /// <returns>The native optype</returns>
        public static PRINEMEXLib.WMSearchOperator SearchOperatorToWMSearchOperator(SearchOperator searchOperator)
        {
            // Converted by numeric value, so both enums must keep the same numbers per operator;
            // no check is made that the result is a defined member.
            return (PRINEMEXLib.WMSearchOperator)Convert.ToInt32(searchOperator);
        }

        /// <summary>
        /// Converts the specified native optype to the ws searchoptype (operator)
        /// </summary>
        /// <param name="searchOperator"> The native optype to convert </param>
        /// <returns></returns>
        public static Search.SearchOperator WMSearchOperatorToSearchOperator(PRINEMEXLib.WMSearchOperator searchOperator)
        {
            // Same numeric mapping in reverse; an unknown native value passes through unchanged as
            // a number.
            return (Search.SearchOperator)Convert.ToInt32(searchOperator);
        }

        /// <summary>
        /// Converts the searchrelation to the native equivalent
        /// </summary>
        /// <param name="searchRelation"> The ws search relation (bool op) </param>
        /// <returns></returns>
        public static PRINEMEXLib.WMSearchRelation SearchRelationToWMSearchRelation(Search.SearchRelation searchRelation)
        {
            // Converted by numeric value, so the two relation enums must stay numerically aligned.
            return (PRINEMEXLib.WMSearchRelation)Convert.ToInt32(searchRelation);
        }
        /// <summary>
        /// Converts the native bool op type (searchrelation) to the ws bool op type (searchrelation)
        /// </summary>
        /// <param name="searchRelation"> The native search relation </param>
        /// <returns></returns>
        public static Search.SearchRelation WMSearchRelationToSearchRelation(PRINEMEXLib.WMSearchRelation searchRelation)
        {
            return (Search.SearchRelation)Convert.ToInt32(searchRelation);
        }
        /// <summary>
        /// Converts the native attribute flags to the WebServiceAttribute equivalent
        /// </summary>
        /// <param name="wmAttributeFlag">The WM Attribute flags</param>
        /// <returns></returns>
        public static Attributes.WSAttributeTypes ConvertWMAttributeFlag(PRINEMEXLib.WMAttributeFlag wmAttributeFlag)
        {
            // Only these exact values are matched; any other value, including a combination of
            // them, yields None.
            switch (wmAttributeFlag)
            {
                case PRINEMEXLib.WMAttributeFlag.WMFlagNone:
                    return Attributes.WSAttributeTypes.PrinemexAttribute;

                case PRINEMEXLib.WMAttributeFlag.WMFlagHidden:
                    return Attributes.WSAttributeTypes.HiddenAttribute;

                case PRINEMEXLib.WMAttributeFlag.WMFlagIndex:
                    return Attributes.WSAttributeTypes.IndexAttribute;

                default:
                    return Attributes.WSAttributeTypes.None;
            }
        }

        /// <summary>
        /// Tries to convert a value to an object of the specified type
        /// </summary>
        /// <typeparam name="ResultType">The output type</typeparam>
        /// <param name="value">The value to convert</param>
        /// <param name="defaultValue">The default value if it is not able to convert it</param>
        /// <returns>If the conversion was successful the converted value is returned - otherwise the default value</returns>
        public static ResultType TryConvertValue<ResultType>(object value, ResultType defaultValue)
        {
            if (value == null)
                return defaultValue;

            Type resultType = typeof(ResultType);

            //If we want to have the raw value
            if (resultType == typeof(object))
            {
                // Requesting object returns the value as it is, without copying it or unwrapping
                // an array.
                return (ResultType)value;
            }

            //Check if the value is an array
            if(value is Array)
            {
                Array inArray = (Array)value;

                //If the output should not be an array shrink the array to the first item in the array and convert it 
                if(!resultType.IsArray)
                {
                    // Only the first element is used, so {3, 4} converted to int gives 3. An empty
                    // array gives the default.
                    return inArray.Length > 0 ? Converter.ConvertValue(inArray.GetValue(0), defaultValue) : defaultValue;
                }

                //Get the length of the array and the element type, if there is no elementtype we use object
                int length = inArray.Length;

                Type elementType = resultType.GetElementType();
                if (elementType == null)
                    elementType = typeof(object);

                //Create a new array and convert the old array values to the new array
                Array ret = Array.CreateInstance(elementType, length);

                for(int i = 0; i < length;i++)
                {
                    // A default that is itself an array cannot serve as an element, so null is
                    // used per element instead. Elements that fail to convert take that element
                    // default.
                    ret.SetValue(Converter.ConvertValue(elementType, inArray.GetValue(i), (object)defaultValue is Array ? null : (object)defaultValue, null), i);
                }

                return (ResultType)(object)ret;
            }
            else
            {
                //If the output should be an array put the single item in a new array
                if(resultType.IsArray)
                {
                    Type elementType = resultType.GetElementType();
                    if (elementType == null)
                        elementType = typeof(object);

                    //Create a array to hold the one value and add the converted value at index 0
                    Array ret = Array.CreateInstance(elementType, 1);
                    // The single value becomes element 0 of a one-element array.
                    ret.SetValue(Converter.ConvertValue(elementType, value, defaultValue, null), 0);

                    return (ResultType)(object)ret;
                }
            }

            // Scalar to scalar is handled by the generic ConvertValue, which also treats an empty
            // string as missing.
            return Converter.ConvertValue(value, defaultValue);
        }
        /// <summary>
        /// Tries to convert a value to an object of the specified type
        /// </summary>
        /// <param name="resultType">The output type</param>
        /// <param name="value">The value to convert</param>
        /// <param name="defaultValue">The default value if it is not able to convert it</param>
        /// <returns>If the conversion was successful the converted value is returned - otherwise the default value</returns>
        public static object TryConvertValue(Type resultType, object value, object defaultValue)
        {
            if (value == null)
                return defaultValue;

            //If we want to have the raw value
            if (resultType == typeof(object))
            {
                return value;
            }

            //Check if the value is an array
            if (value is Array)
            {
                Array inArray = (Array)value;

                //If the output should not be an array shrink the array to the first item in the array and convert it 
                if (!resultType.IsArray)
                {
                    // Same first-element rule as the generic overload; an empty array gives the
                    // default.
                    return inArray.Length > 0 ? Converter.ConvertValue(resultType, inArray.GetValue(0), defaultValue, null) : defaultValue;
                }

                //Get the length of the array and the element type, if there is no elementtype we use object
                int length = inArray.Length;

                Type elementType = resultType.GetElementType();
                if (elementType == null)
                    elementType = typeof(object);

                //Create a new array and convert the old array values to the new array
                Array ret = Array.CreateInstance(elementType, length);

                for (int i = 0; i < length; i++)
                {
                    // Per-element default as in the generic overload: null when the default is an
                    // array.
                    ret.SetValue(Converter.ConvertValue(elementType, inArray.GetValue(i), defaultValue is Array ? null : defaultValue, null), i);
                }

                return (object)ret;
            }
            else
            {
                //If the output should be an array put the single item in a new array
                if (resultType.IsArray)
                {
                    Type elementType = resultType.GetElementType();
                    if (elementType == null)
                        elementType = typeof(object);

                    //Create a array to hold the one value and add the converted value at index 0
                    Array ret = Array.CreateInstance(elementType, 1);
                    ret.SetValue(Converter.ConvertValue(elementType, value, defaultValue, null), 0);

                    return (object)ret;
                }
            }

            // This goes through the Type-based ConvertValue, which has no empty-string check. An
            // empty string therefore fails to convert and yields the default.
            return Converter.ConvertValue(resultType, value, defaultValue, null);
        }

        /// <summary>
        /// Tries to convert a value to a object of the specified type
        /// </summary>
        /// <typeparam name="ResultType">The output type</typeparam>
        /// <param name="value">The value to convert</param>
        /// <param name="defaultValue">The default value if it is not able to convert it</param>
        /// <returns>If the conversion was successfull the converted value is returned - otherwise the default value</returns>
        public static ResultType ConvertValue<ResultType>(object value, ResultType defaultValue)
        {
            if (value == null)
                return defaultValue;

            // A value whose text is empty counts as missing and returns the default without any
            // conversion attempt.
            if (String.IsNullOrEmpty(value.ToString()))
                return defaultValue;

            try
            {
                // Enums are parsed from their text, so both member names and numbers are accepted;
                // an unknown name throws and ends in the default.
                if (typeof(ResultType).IsEnum)
                    return (ResultType)Enum.Parse(typeof(ResultType), value.ToString());

                // The invariant culture makes the result independent of the server culture, so
                // "1.5" converted to double gives 1.5.
                return (ResultType)Convert.ChangeType(value, typeof(ResultType), CultureInfo.InvariantCulture);
            }
            catch
            {
                // Any conversion failure is swallowed and answered with the default.
                return defaultValue;
            }
        }

        /// <summary>
        /// Tries to convert a value to a object of the specified type
        /// </summary>
        /// <param name="resultType">The output type</param>
        /// <param name="value">The value to convert</param>
        /// <param name="defaultValue">The default value if it is not able to convert it</param>
        /// <param name="cultureInfo">To be used instead of the invariant culture</param>
        /// <returns>If the conversion was successfull the converted value is returned - otherwise the default value</returns>
        public static object ConvertValue(Type resultType, object value, object defaultValue, CultureInfo cultureInfo = null)
        {
            if (value == null)
                return defaultValue;

            try
            {
                // A null target type returns the default instead of throwing.
                if (resultType == null)
                    return defaultValue;

                if (resultType.IsEnum)
                    return Enum.Parse(resultType, value.ToString());

                //The full date time format and the general date time format pattern are
                //currently not supported by the convert.
                if((value is string) && resultType.Equals(typeof(DateTime)))
                {
                    DateTimeOffset parsedDate;
                    //First try to parse it as any kind of a date, as long as it contains timezone -> DatTimeOffset
                    if (DateTimeOffset.TryParse(value.ToString(), cultureInfo ?? CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsedDate))
                    {
                        // A value with an explicit offset is shifted to the server's local time
                        // before it is returned.
                        return parsedDate.LocalDateTime;
                    }

                    // An unparsable date string gets the default directly, without falling back to
                    // Convert.ChangeType.
                    return defaultValue;
                    
                }

                // A null cultureInfo means the invariant culture, as in the generic overload.
                return Convert.ChangeType(value, resultType, cultureInfo ?? CultureInfo.InvariantCulture);
            }
            catch
            {
                // Every failure, including an unknown enum name, returns the default.
                return defaultValue;
            }
        }
    }
}
