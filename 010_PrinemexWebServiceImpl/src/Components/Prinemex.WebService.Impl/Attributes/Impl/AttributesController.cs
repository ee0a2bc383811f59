/*
 * Builds and serves the catalogue of attribute definitions that the web service exposes, cached
 * per request language. The first access for a language reads attribute definitions, default value
 * types, custom-data and event-schedule search terms from the server session. Those reads fill two
 * static caches keyed by LCID: one of column-keyed dictionaries for each attribute kind, and one
 * of translated virtual attributes. A shared map from attribute name to column lets callers pass
 * either form. The static lookups and the instance GetAttributes request handler then read from
 * these caches, while separate helpers read live values or variable names from individual objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Caching;
using Prinemex.WebService.Common;
using Prinemex.WebService.Response;
using Prinemex.WebService.Objects;
using Prinemex.WebService.I18N;
using Prinemex.WebService.Context;
using Prinemex.WebService.Logging;
using PRINEMEXLib;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Response.Impl;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.ObjectTypes.Impl;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Attributes.Impl
{
    /// <summary>
    /// Provides methods to execute different actions related to prinemex ECM attributes
    /// </summary>
    public class AttributesController : IAttributesController
    {
        #region Fields

        /// <summary>
        /// A reference to the virtual attributes which are defined in the datamodel of prinemex.
        /// </summary>
        public static string VIRTUAL_ATTRIBUTE_OBJECT_PATH = "TxtObjectPath";

        /// <summary>
        /// This and the following constants are language resource keys that GetVirtualAttributes
        /// passes to the translation provider to get each virtual attribute's display name in the
        /// request language.
        /// </summary>
        public static string VIRTUAL_ATTRIBUTE_COLUMN_DOC_PATH = "TxtColumnDOCPATH";

        public static string VIRTUAL_ATTRIBUTE_OBJECT_TYPE = "TxtObjectType";

        public static string VIRTUAL_ATTRIBUTE_LOCKED = "TxtLocked";

        public static string VIRTUAL_ATTRIBUTE_OWNER = "TxtOwner";

        public static string VIRTUAL_ATTRIBUTE_OBJECT_STATUS = "TxtObjectStatus";

        public static string VIRTUAL_ATTRIBUTE_WORK_LOCK_USER = "TxtWorkLockUser";

        public static string VIRTUAL_ATTRIBUTE_CHECKED_OUT = "TxtCheckedOut";

        public static string VIRTUAL_ATTRIBUTE_CHECKED_OUT_BY = "TxtCheckedOutBy";

        public static string VIRTUAL_ATTRIBUTE_CHECKOUT_PATH = "TxtCheckoutPath";

        public static string VIRTUAL_ATTRIBUTE_PROXY_LOCK_DATE = "TxtProxyLockDate";

        public static string VIRTUAL_ATTRIBUTE_PROXY_LOCK_SERVER = "TxtProxyLockServer";

        /// <summary>
        /// Cached list of all prinemex attributes
        /// </summary>
        private static Dictionary<string, Tuple<string, int /* WMAttributeFlag */>> attributes = null;

        /// <summary>
        /// The translation provider is created on the first translated lookup and then shared by
        /// all threads and all languages.
        /// </summary>
        private static readonly Lazy<ILanguageResourcesProvider> languageResourcesProvider = new Lazy<ILanguageResourcesProvider>(() => new LanguageResourcesProvider(GlobalLog.Logger));

        /// <summary>
        /// For each LCID this holds a dictionary per attribute kind, each keyed by column name. It
        /// is written only inside TryFillAttributesCachesForLanguage under attributesCacheLockObj.
        /// </summary>
        private static readonly CacheI18N<Dictionary<WSAttributeTypes, Dictionary<string, IWSAttribute>>> attributesCache = new CacheI18N<Dictionary<WSAttributeTypes, Dictionary<string, IWSAttribute>>>();
        /// <summary>
        /// Guards both the fill of attributesCache and every read or write of
        /// attributeNameColumnMappingCache.
        /// </summary>
        private static readonly object attributesCacheLockObj = new object();

        /// <summary>
        /// Maps an attribute name to its column so lookups accept either form. It is not keyed by
        /// language: the first language filled adds each name, and later fills keep existing
        /// entries.
        /// </summary>
        private static readonly Dictionary<string, string> attributeNameColumnMappingCache = new Dictionary<string, string>();

        /// <summary>
        /// The translated virtual attribute list per LCID, filled separately from attributesCache
        /// under its own lock.
        /// </summary>
        private static readonly CacheI18N<IEnumerable<IWSAttribute>> virtualAttributesCache = new CacheI18N<IEnumerable<IWSAttribute>>();
        private static readonly object virtualAttributesCacheLockObj = new object();

        #endregion

        /// <summary>
        /// Used only when a request sets the NonSortable flag.
        /// </summary>
        private INonSortableAttributesProvider _nonSortableAttributesProvider;

        /// <summary>
        /// Each of these properties fills the caches for the current request language if needed and
        /// then indexes by kind. The indexer cannot miss a kind, because FillAttributesCache
        /// pre-creates every kind's dictionary.
        /// </summary>
        public static Dictionary<string, IWSAttribute> SystemAttributes
        {
            get
            {
                var lcid = RequestContextLCID;
                TryFillAttributesCachesForLanguage(lcid);
                return attributesCache.GetValue(lcid)[WSAttributeTypes.WMAttrFlagSystem];
            }
        }

        public static Dictionary<string, IWSAttribute> GlobalAttributes
        {
            get
            {
                var lcid = RequestContextLCID;
                TryFillAttributesCachesForLanguage(lcid);
                return attributesCache.GetValue(lcid)[WSAttributeTypes.WMAttrFlagGlobal];
            }
        }

        /// <summary>
        /// Keyed by column across all object types. GetAttributeByColumn narrows a match to a
        /// specific object type when one is given.
        /// </summary>
        public static Dictionary<string, IWSAttribute> TypeSpecificAttributes
        {
            get
            {
                var lcid = RequestContextLCID;
                TryFillAttributesCachesForLanguage(lcid);
                return attributesCache.GetValue(lcid)[WSAttributeTypes.WMAttrFlagObjectFamily];
            }
        }

        public static Dictionary<string, IWSAttribute> RelationalAttributes
        {
            get
            {
                var lcid = RequestContextLCID;
                TryFillAttributesCachesForLanguage(lcid);
                return attributesCache.GetValue(lcid)[WSAttributeTypes.WMAttrFlagSubObjectsAttributes];
            }
        }

        /// <summary>
        /// Unlike the other properties this is a list, not a dictionary, so lookups scan it and
        /// take the first match.
        /// </summary>
        public static IEnumerable<IWSAttribute> VirtualAttributes
        {
            get
            {
                var lcid = RequestContextLCID;
                TryFillAttributesCachesForLanguage(lcid);
                return virtualAttributesCache.GetValue(lcid);
            }
        }

        public static Dictionary<string, IWSAttribute> CustomDataAttributes
        {
            get
            {
                var lcid = RequestContextLCID;
                TryFillAttributesCachesForLanguage(lcid);
                return attributesCache.GetValue(lcid)[WSAttributeTypes.WMAttrFlagCustomData];
            }
        }

        #region Request context

        /// <summary>
        /// Falls back to 0 when there is no current request context or its LCID is null. 0 then
        /// works as an ordinary cache key, so such calls get their own cached set.
        /// </summary>
        protected static int RequestContextLCID
        {
            get
            {
                int? lcid = null;
                IRequestContext requestContext = RequestContext.Current;
                if (requestContext != null)
                {
                    lcid = requestContext.LCID;
                }

                int pollingValue = 0;
                if (lcid.HasValue)
                    pollingValue = lcid.Value;

                return pollingValue;
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// The provider is stored as given and is only used for NonSortable requests.
        /// </summary>
        public AttributesController(INonSortableAttributesProvider nonSortableAttributesProvider)
        {
            _nonSortableAttributesProvider = nonSortableAttributesProvider;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Resolves a column or attribute name to its definition. A name is first mapped to its
        /// column, then the kinds are searched in a fixed order: system, global, type-specific,
        /// relational, custom data, then virtual. The first hit wins, and null is returned if
        /// nothing matches.
        /// </summary>
        public static IWSAttribute GetAttributeByColumn(string column, IWSObjectIdentity objectTypeIdentity = null)
        {
            if (string.IsNullOrEmpty(column))
            {
                // A null or empty column is rejected before any cache is touched.
                throw new ArgumentException("column");
            }

            // The caches must be filled first, because the fill is what populates the
            // name-to-column map read next.
            TryFillAttributesCachesForLanguage(RequestContextLCID);

            var usedColumn = column;
            // Locked because FillAttributesCache writes this map under the same lock. For example,
            // a caller passing an attribute name gets the column stored for that name, while an
            // input that is already a column is usually absent from the map and passes through
            // unchanged.
            lock (attributesCacheLockObj)
            {
                if (attributeNameColumnMappingCache.ContainsKey(usedColumn))
                {
                    usedColumn = attributeNameColumnMappingCache[usedColumn];
                }
            }

            if (SystemAttributes.ContainsKey(usedColumn))
            {
                return SystemAttributes[usedColumn];
            }

            if (GlobalAttributes.ContainsKey(usedColumn))
            {
                return GlobalAttributes[usedColumn];
            }

            // A type-specific column can be shared by several object types. When an object type is
            // given, that type's own attribute with the same column is preferred over the global
            // entry.
            if (TypeSpecificAttributes.ContainsKey(usedColumn))
            {
                if (objectTypeIdentity != null)
                {
                    var objectType = ObjectTypesController.GetObjectType(objectTypeIdentity);
                    if (objectType != null && objectType.Attributes != null)
                    {
                        var attribute = objectType.Attributes.FirstOrDefault(attr =>
                        {
                            var attr4 = attr as IWSAttribute4;
                            return attr4 != null && attr4.Column == usedColumn;
                        });

                        if (attribute != null)
                        {
                            return attribute;
                        }
                    }
                }

                // Falls back to the cached type-specific entry when no object type was given, the
                // type is unknown, or it has no matching attribute.
                return TypeSpecificAttributes[usedColumn];
            }

            if (RelationalAttributes.ContainsKey(usedColumn))
            {
                return RelationalAttributes[usedColumn];
            }

            if (CustomDataAttributes.ContainsKey(usedColumn))
            {
                return CustomDataAttributes[usedColumn];
            }

            // Virtual attributes use their name as their column, so this matches names such as
            // ##ObjectPath##.
            return VirtualAttributes.FirstOrDefault(attr =>
            {
                var attr4 = attr as IWSAttribute4;
                return attr4 != null && attr4.Column == usedColumn;
            });
        }

        /// <summary>
        /// Appends variable names of the object to the parameter's Values for each requested flag.
        /// The flags combine, so object, variable and all names are appended in that order and may
        /// repeat.
        /// </summary>
        public static void AddAttributes(IDetailParameter parameter, PRINEMEXLib.IWMObject7 wmObject, WSAttributeFlags attributesType)
        {
            // The detail parameter is expected to be an IWSObjectParameter, because its Values
            // list is what gets extended.
            var objectParameter = (IWSObjectParameter)parameter;

            // Values is created when missing so the appends below have a collection to add to.
            if (parameter != null && objectParameter.Values == null)
            {
                objectParameter.Values = new Collection<string>();
            }

            // Object-specific and variable names are requested with their column names included;
            // the all-attributes request leaves them out.
            if (attributesType.HasFlag(WSAttributeFlags.ObjectSpecificAttributes))
            {
                objectParameter.Values = AddAttributeNames(wmObject, objectParameter.Values, WMAttributeTypeFlag.WMAttrTypeFlagObject, true);
            }

            if (attributesType.HasFlag(WSAttributeFlags.VariableNames))
            {
                objectParameter.Values = AddAttributeNames(wmObject, objectParameter.Values, WMAttributeTypeFlag.WMAttrTypeFlagVariable, true);
            }

            if (attributesType.HasFlag(WSAttributeFlags.AllAttributes))
            {
                objectParameter.Values = AddAttributeNames(wmObject, objectParameter.Values, WMAttributeTypeFlag.WMAttrTypeFlagAll, false);
            }
        }

        /// <summary>
        /// Returns a collection containing all SECM customer attributes names of the given prinemex object.
        /// </summary>
        /// <param name="wmObject">The prinemex object to get the attributenames from.</param>
        /// <returns>IWSAttributeList object with the attribute names.</returns>
        internal static Collection<string> GetVariableNames(IWMObject7 wmObject)
        {
            // Passes the default type flag and no column names, filling a fresh collection.
            Collection<string> attributeNames = new Collection<string>();
            AddAttributeNames(wmObject, attributeNames, default(WMAttributeTypeFlag), false);
            return attributeNames;
        }

        /// <summary>
        /// Appends the object's variable names of the given type to the supplied collection and
        /// returns that same instance, so callers can assign the result back.
        /// </summary>
        internal static Collection<string> AddAttributeNames(IWMObject7 wmObject, Collection<string> collection, WMAttributeTypeFlag attributeType, bool includeColumnName)
        {
            // The result is a COM list indexed from 0 to Count - 1, copied item by item.
            WMObjectVariableNames wmAttributListe = wmObject.GetVariableNames(attributeType, includeColumnName);

            for (int i = 0; i < wmAttributListe.Count; i++)
            {
                collection.Add(wmAttributListe.Item(i));
            }

            return collection;
        }

        /// <summary>
        /// Reads current values from one object for the attribute names in the parameter's Values
        /// and wraps each one as a WSAttribute4. The result is null when Values is null.
        /// </summary>
        public static Collection<IWSAttribute> GetAttributes(
            IDetailParameter parameter,
            IWMObject wmObject,
            bool attrValuesOnly,
            bool additionalIndexData,
            IWSObjectIdentity objectTypeIdentity = null)
        {

            Collection<IWSAttribute> returnList = null;

            try
            {
                // Without requested names nothing is read, and the method returns null rather than
                // an empty collection.
                if (((IWSObjectParameter)parameter).Values != null)
                {
                    returnList = new Collection<IWSAttribute>();

                    // make sure the properites are listed once
                    var attributeNames = ((IWSObjectParameter)parameter).Values.Distinct().ToList();

                    // ##ObjectStatus## is taken from the object's status property rather than from
                    // GetValues. It is removed from the names so the value array stays aligned
                    // with the list. For example, Values ["A", "A", "##ObjectStatus##"] becomes
                    // ["A"] after Distinct and removal, with the status added first.
                    if (attributeNames.Contains("##ObjectStatus##"))
                    {
                        returnList.Add(new WSAttribute4("##ObjectStatus##", wmObject.aWMObjectStatus, WSValueType.Integer) { Column = "##ObjectStatus##" });
                        attributeNames.Remove("##ObjectStatus##");
                    }

                    // GetValues returns one value per requested name in the same order, so the
                    // counter i pairs each value with its name.
                    object[] values = wmObject.GetValues(attributeNames.ToArray()) as object[];
                    int i = 0;
                    foreach (var item in values)
                    {
                        object value = item;
                        var variableName = attributeNames[i];

                        string column = variableName;
                        WMObjectVariableValueType variableValueType = WMObjectVariableValueType.OBJECT_VARIABLE_TYPE_EMPTY;

                        // Names starting with '#' are treated as virtual. Their value type comes
                        // from the virtual attribute list, and the column stays equal to the name;
                        // an unknown one keeps the empty value type.
                        if (variableName.StartsWith("#"))
                        {
                            var foundVirtualAttribute = VirtualAttributes?.FirstOrDefault(virtualAttribute => virtualAttribute.Name == variableName);
                            if (foundVirtualAttribute != null)
                            {
                                variableValueType = Converter.ValueTypeToWMObjectVariableValueType(foundVirtualAttribute.Type);
                            }
                        }
                        else
                        {
                            // For ordinary names, the object's property description supplies both
                            // the value type and the storage column.
                            var propDescription = wmObject.GetPropertyDescription(variableName);
                            variableValueType = propDescription.aVariableValueType;
                            column = propDescription.aColumnName;
                        }

                        WSValueType type = Converter.WMObjectVariableValueTypeToValueType(variableValueType);
                        WSValueType? underlyingType = null;
                        // The element type is only worked out for list values.
                        if (type == WSValueType.List)
                        {
                            underlyingType = Converter.ConvertUnderlyingType(variableValueType);
                        }

                        WSAttribute4 attribute = null;
                        // In values-only mode the attribute carries just value and type, with no
                        // name, display name or column.
                        if (attrValuesOnly)
                        {
                            attribute = new WSAttribute4(value, type) { UnderlyingType = underlyingType };
                        }
                        else
                        {
                            try
                            {
                                // The requested name goes through GetAttributeByColumn, so either
                                // a column or a mapped attribute name resolves.
                                var attr = GetAttributeByColumn(variableName, objectTypeIdentity);

                                // When no definition is found the value is dropped from the
                                // result. The counter still advances below, so later values stay
                                // aligned with their names.
                                if (attr != null)
                                {
                                    attribute = new WSAttribute4(attr.Name, attr.DisplayName, value, type, attr.IsSystem) { Column = column, UnderlyingType = underlyingType };
                                }
                            }
                            catch (Exception ex)
                            {
                                GlobalLog.Logger.Write(ex.ToString(), LogLevel.Error);
                                // The full exception text is logged here before rethrowing; the
                                // outer handler then logs the message again.
                                throw;
                            }
                        }

                        if (attribute != null)
                        {
                            returnList.Add(attribute);
                        }

                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs only the message and rethrows, so callers still see the original exception.
                GlobalLog.Logger.Write(ex.Message, LogLevel.Error);
                throw;
            }

            return returnList;
        }

        /// <summary>
        /// Gets the attribute caption and the attribute flags for an attribute.
        /// </summary>
        /// <param name="attribute">Name of attribute.</param>
        /// <param name="flags">The attribute flags.</param>
        /// <returns>Name of attribut</returns>
        public static string GetAttributeMetainfo(string attribute, out WMAttributeFlag flags)
        {
            // sets the default value
            string mappedAttribute = attribute;
            // An attribute that is not found returns its own name with no flags.
            flags = WMAttributeFlag.WMAttrFlagNone;

            // on the first call only all attributes will be stored in cache
            if (attributes == null)
            {
                // The table is built in a local and assigned only when complete, so the field
                // never holds a partial table.
                var loadedAttributes = new Dictionary<string, Tuple<string, int>>();

                using (PrinemexConnection connection = PrinemexConnectionManager.GetPrinemexConnection())
                {
                    WMObjects wmObjects = connection.WMSession.CreateWMSearch(WMEntity.WMEntityAttribute, false).Execute();
                    // The search lists all attribute definitions. GetValues returns a
                    // two-dimensional array whose first index follows the three requested fields
                    // and whose second index is the row.
                    Array values = wmObjects.GetValues(wmObjects.Count, 0, new[] { "szColumnName", "szAttrName", "dwAttrFlags" }) as Array;

                    // GetUpperBound(1) is the last row index, hence the inclusive loop bound.
                    int max = values.GetUpperBound(1);
                    for (int i = 0; i <= max; i++)
                    {
                        string szColumnName = Convert.ToString(values.GetValue(0, i));
                        object szAttrName = values.GetValue(1, i);
                        object dwAttrFlags = values.GetValue(2, i);
                        // The first row for a column wins; later rows with the same column are
                        // ignored.
                        if (!loadedAttributes.ContainsKey(szColumnName))
                        {
                            loadedAttributes.Add(szColumnName, new Tuple<string, int>(Convert.ToString(szAttrName), Convert.ToInt32(dwAttrFlags)));
                        }
                    }
                }

                attributes = loadedAttributes;
            }

            // The lookup key is the column name, and Item1 is the attribute name stored for it.
            if (attributes.ContainsKey(attribute))
            {
                var attr = attributes[attribute];
                mappedAttribute = attr.Item1;
                flags = (WMAttributeFlag)attr.Item2;
            }

            return mappedAttribute;
        }
        #endregion

        /// <summary>
        /// Answers an attribute catalogue request. The attributes of every kind whose flag is set
        /// are gathered, each narrowed by the requested names, and returned on one WSObject.
        /// </summary>
        public IResponseContainer GetAttributes(IWSObjectParameter param)
        {
            if (param == null)
            {
                // A null request is rejected up front, since its flags and names are read below.
                throw new ArgumentNullException(nameof(param));
            }

            var tempResult = new WSObject() as IWSObject;

            var tempAttributes = new List<IWSAttribute>();
            // Each set flag appends its kind's attributes in a fixed order, so the result is
            // ordered by kind and not by request.
            if (param.AttributeFlags.HasFlag(WSAttributeFlags.WMAttrFlagSystem))
            {
                var tempSystemAttributes = FilterValues(SystemAttributes.Values, param.Values);
                tempAttributes.AddRange(tempSystemAttributes);
            }
            if (param.AttributeFlags.HasFlag(WSAttributeFlags.WMAttrFlagSubObjectsAttributes))
            {
                var tempRelationalAttributes = FilterValues(RelationalAttributes.Values, param.Values);
                tempAttributes.AddRange(tempRelationalAttributes);
            }
            if (param.AttributeFlags.HasFlag(WSAttributeFlags.WMAttrFlagVirtual))
            {
                var tempVirtualAttributes = FilterValues(VirtualAttributes, param.Values);
                tempAttributes.AddRange(tempVirtualAttributes);
            }
            if (param.AttributeFlags.HasFlag(WSAttributeFlags.WMAttrFlagGlobal))
            {
                var tempGlobalAttributes = FilterValues(GlobalAttributes.Values, param.Values);
                tempAttributes.AddRange(tempGlobalAttributes);
            }
            if (param.AttributeFlags.HasFlag(WSAttributeFlags.WMAttrFlagObjectFamily))
            {
                var tempTypeSpecificAttributes = FilterValues(TypeSpecificAttributes.Values, param.Values);
                tempAttributes.AddRange(tempTypeSpecificAttributes);
            }
            // NonSortable ends the request at once, returning only the provider's non-sortable
            // names. Anything already gathered is discarded, and the custom data flag checked
            // after it is not applied.
            if (param.AttributeFlags.HasFlag(WSAttributeFlags.NonSortable))
            {
                var nonSortableAttributes = this._nonSortableAttributesProvider.GetNonSortableAttributes();
                return this.CreateNonSortableResponseContainer(nonSortableAttributes);
            }
            if (param.AttributeFlags.HasFlag(WSAttributeFlags.CustomDataAttributes))
            {
                var tempCustomDataAttributes = FilterValues(CustomDataAttributes.Values, param.Values);
                tempAttributes.AddRange(tempCustomDataAttributes);
            }

            if (tempAttributes != null)
            {
                // The gathered list is copied into a new collection that becomes the result
                // object's attributes.
                tempResult.Attributes = new Collection<IWSAttribute>(tempAttributes.ToArray());
            }

            return ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(tempResult);
        }

        /// <summary>
        /// Builds a new list of virtual attributes with display names translated for the given
        /// language. Some names occur twice with different display names; lookups by name or column
        /// use FirstOrDefault and so get the earlier entry.
        /// </summary>
        public static IEnumerable<IWSAttribute> GetVirtualAttributes(int lcid)
        {
            return new List<IWSAttribute>()
            {
              CreateVirtualAttribute("##ObjectStatus##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_OBJECT_STATUS), WSValueType.Integer),
              CreateVirtualAttribute("##ObjectTypeName##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_OBJECT_TYPE), WSValueType.String),
              CreateVirtualAttribute("##ObjectTypeNameTranslation##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_OBJECT_TYPE), WSValueType.String),
              CreateVirtualAttribute("##ObjectPath##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_COLUMN_DOC_PATH), WSValueType.String),
              CreateVirtualAttribute("##OwnerName##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_OWNER), WSValueType.String),
              CreateVirtualAttribute("##ObjectPath##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_OBJECT_PATH), WSValueType.String),
              CreateVirtualAttribute("##LockInfoLockTime##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_CHECKED_OUT), WSValueType.DateTime),
              CreateVirtualAttribute("##LockInfoUserName##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_CHECKED_OUT_BY), WSValueType.String),
              CreateVirtualAttribute("##LockInfoLockType##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_LOCKED), WSValueType.String),
              CreateVirtualAttribute("##WorkLockUserName##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_WORK_LOCK_USER), WSValueType.String),
              CreateVirtualAttribute("##LockInfoStrData00##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_CHECKOUT_PATH), WSValueType.String),
              CreateVirtualAttribute("##LockInfoLockTime##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_PROXY_LOCK_DATE), WSValueType.DateTime),
              CreateVirtualAttribute("##LockInfoStrData00##", languageResourcesProvider.Value.GetTranslatedString(lcid, VIRTUAL_ATTRIBUTE_PROXY_LOCK_SERVER), WSValueType.String),
              CreateVirtualAttribute("##CompleteBinaryFulltext##", languageResourcesProvider.Value.GetTranslatedString(lcid, "CompleteBinaryFulltext"), WSValueType.String)
            };
        }

        /// <summary>
        /// Reads custom data definitions from the server's search term information and turns each
        /// named entry into a modifiable, sortable, non-system custom-data attribute. Its name,
        /// display name and column are all the column name, so nothing is translated and lcid is
        /// not used.
        /// </summary>
        public static IEnumerable<IWSAttribute> GetCustomDataAttributes(int lcid)
        {
            var returnList = new List<IWSAttribute>();

            // A null connection or session throws, while a null search term result is logged and
            // yields an empty list.
            var connection = PrinemexConnectionManager.GetPrinemexConnection();

            if (connection == null)
            {
                throw new Exception("The prinemex connection is null.");
            }

            var session = connection.WMSession;
            if (session == null)
            {
                throw new SessionException("The prinemex session is null.");
            }

            // The search is cast to IWMSearch4 because GetSearchTermInfos is called on it.
            var wmSearch = (session.CreateWMSearch(PRINEMEXLib.WMEntity.WMEntityCustomDataDefinition, false) as PRINEMEXLib.IWMSearch4);

            object messageHandler = null;

            int resultFlags = (int)WMSearchTermInfoFlag.WMFlagSearchTermInfoWithUserGroupInfo;

            var searchTermInfo = wmSearch.GetSearchTermInfos(messageHandler, resultFlags) as Array;
            if (searchTermInfo == null)
            {
                GlobalLog.Logger.Write("AttributesController.GetCustomDataAttributes(): WMSearch.GetSearchTermInfos() returned a null value.", LogLevel.Error);
                return returnList;
            }

            var rowCount = searchTermInfo.GetLength(0);
            var colCount = searchTermInfo.GetLength(1);


            // Entries run along the second dimension of the array. The first index selects a
            // field: 6 is read as the column name and 1 as the value type.
            for (var index = 0; index < colCount; index++)
            {
                var szColumnName = ArrayHelper.TryGetArrayValue<string>(ref searchTermInfo, 6, index, string.Empty);

                if (string.IsNullOrEmpty(szColumnName))
                {
                    // Entries without a column name are skipped.
                    continue;
                }

                // A missing or unreadable type falls back to the empty value type before
                // conversion.
                var variableValueType = ArrayHelper.TryGetArrayValue<WMObjectVariableValueType>(ref searchTermInfo, 1, index, WMObjectVariableValueType.OBJECT_VARIABLE_TYPE_EMPTY);

                returnList.Add(new WSAttribute4()
                {
                    AttributeType = WSAttributeTypes.WMAttrFlagCustomData,
                    AlwaysModifiable = true,
                    DisplayName = szColumnName,
                    IsSortable = true,
                    IsSystem = false,
                    Name = szColumnName,
                    Type = Converter.WMObjectVariableValueTypeToValueType(variableValueType),
                    Column = szColumnName
                });
            }
            return returnList;
        }

        /// <summary>
        /// Reads event schedule search terms the same way as GetCustomDataAttributes. The results
        /// are tagged with the custom data kind, so they end up in the custom data dictionary of
        /// the cache.
        /// </summary>
        public static IEnumerable<IWSAttribute> GetEventAttributes(int lcid)
        {
            var returnList = new List<IWSAttribute>();

            var connection = PrinemexConnectionManager.GetPrinemexConnection();

            if (connection == null)
            {
                throw new Exception("The prinemex connection is null.");
            }

            var session = connection.WMSession;
            if (session == null)
            {
                throw new SessionException("The prinemex session is null.");
            }

            // The only difference from the custom data read is the entity searched.
            var wmSearch = (session.CreateWMSearch(PRINEMEXLib.WMEntity.WMEntityEventSchedule, false) as PRINEMEXLib.IWMSearch4);

            object messageHandler = null;

            int resultFlags = (int)WMSearchTermInfoFlag.WMFlagSearchTermInfoWithUserGroupInfo;

            var searchTermInfo = wmSearch.GetSearchTermInfos(messageHandler, resultFlags) as Array;
            if (searchTermInfo == null)
            {
                GlobalLog.Logger.Write("AttributesController.GetEventAttributes(): WMSearch.GetSearchTermInfos() returned a null value.", LogLevel.Error);
                return returnList;
            }

            var rowCount = searchTermInfo.GetLength(0);
            var colCount = searchTermInfo.GetLength(1);


            for (var index = 0; index < colCount; index++)
            {
                var szColumnName = ArrayHelper.TryGetArrayValue<string>(ref searchTermInfo, 6, index, string.Empty);

                if (string.IsNullOrEmpty(szColumnName))
                {
                    continue;
                }

                var variableValueType = ArrayHelper.TryGetArrayValue<WMObjectVariableValueType>(ref searchTermInfo, 1, index, WMObjectVariableValueType.OBJECT_VARIABLE_TYPE_EMPTY);

                returnList.Add(new WSAttribute4()
                {
                    AttributeType = WSAttributeTypes.WMAttrFlagCustomData,
                    AlwaysModifiable = true,
                    DisplayName = szColumnName,
                    IsSortable = true,
                    IsSystem = false,
                    Name = szColumnName,
                    Type = Converter.WMObjectVariableValueTypeToValueType(variableValueType),
                    Column = szColumnName
                });
            }
            return returnList;
        }

        /// <summary>
        /// Creates a virtual attribute whose column equals its name. Blank names or display names
        /// throw, which aborts the virtual cache fill for that language.
        /// </summary>
        private static IWSAttribute CreateVirtualAttribute(string name, string displayName, WSValueType valueType)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The name is null or empty.", "name");
            }

            if (string.IsNullOrWhiteSpace(displayName))
            {
                throw new ArgumentException("The display name is null or empty.", "displayName");
            }

            // Column is set to the name so column-based lookups and filters find virtual
            // attributes by name.
            return new WSAttribute4()
            {
                AttributeType = WSAttributeTypes.WMAttrFlagVirtual,
                Name = name,
                Type = valueType,
                DisplayName = displayName,
                Column = name
            };
        }

        /// <summary>
        /// Narrows attributes to those whose column or name appears in filterValues. A null list,
        /// or one whose first element is null, means no filter, so all attributes are returned.
        /// </summary>
        private IEnumerable<IWSAttribute> FilterValues(IEnumerable<IWSAttribute> attributes, IEnumerable<string> filterValues)
        {
            if (filterValues == null)
            {
                return attributes;
            }

            // An empty list also returns everything, since FirstOrDefault yields null for it.
            var firstMaybe = filterValues.FirstOrDefault();
            if (firstMaybe == null)
            {
                return attributes;
            }

            // The filter is lazy and is evaluated when the caller copies it with AddRange. For
            // example, filter ["DocName"] keeps an attribute whose column or name is "DocName".
            return attributes.Where(tempAttribute =>
            {
                var attr4 = tempAttribute as IWSAttribute4;
                if (attr4 != null)
                {
                    // The column is checked first, since only WSAttribute4 instances carry one;
                    // the name is the fallback for every attribute.
                    if (filterValues.Contains(attr4.Column))
                    {
                        return true;
                    }
                }

                if (filterValues.Contains(tempAttribute.Name))
                {
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Turns non-sortable attribute names into value-less attributes marked not sortable. A
        /// null name list yields an empty object rather than an error.
        /// </summary>
        private IResponseContainer CreateNonSortableResponseContainer(IEnumerable<string> inNonSortableAttributes)
        {
            if (inNonSortableAttributes == null)
            {
                return ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(new WSObject());
            }

            var attributes = new Collection<IWSAttribute>();
            foreach (var attributeName in inNonSortableAttributes)
            {
                // Each entry has a null value and only its name and sort flag set.
                var attribute = new WSAttribute(attributeName, null)
                {
                    IsSortable = false,
                };
                attributes.Add(attribute);
            }

            return ItemResponseContainerBase<ItemResponseContainer>.CreateResponseContainer(new WSObject(attributes));
        }

        /// <summary>
        /// Tries to fill all attributes caches if they are not yet fetched for the specified language with the given identifier.
        /// </summary>
        /// <param name="lcid">The language specifier for which to read the attributes and for which to cache them.</param>
        private static void TryFillAttributesCachesForLanguage(int lcid)
        {
            // if we didn't read the attributes for this language yet, read them now
            if (!attributesCache.HasValue(lcid))
            {
                // Double-checked locking: the unlocked check keeps the common path lock-free, and
                // the check inside the lock stops a second thread from loading the same language
                // again.
                lock (attributesCacheLockObj)
                {
                    if (!attributesCache.HasValue(lcid))
                    {
                        var dict = new Dictionary<WSAttributeTypes, Dictionary<string, IWSAttribute>>();
                        // The dictionary is filled completely before AddValue, so other threads
                        // never see a partial entry.
                        FillAttributesCache(lcid, dict);
                        attributesCache.AddValue(lcid, dict);
                    }
                }
            }

            // same for the virtual attributes
            if (!virtualAttributesCache.HasValue(lcid))
            {
                // The virtual attributes have their own lock, so filling them does not wait on the
                // slower server-backed fill above.
                lock (virtualAttributesCacheLockObj)
                {
                    if (!virtualAttributesCache.HasValue(lcid))
                    {
                        virtualAttributesCache.AddValue(lcid, GetVirtualAttributes(lcid));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a map from column name to value type from the object entity's search term
        /// information. FillAttributesCache uses it to correct the types read from attribute
        /// definitions.
        /// </summary>
        private static Dictionary<string, WSValueType> GetAttributeTypeDetails()
        {
            var returnList = new Dictionary<string, WSValueType>();

            var connection = PrinemexConnectionManager.GetPrinemexConnection();

            if (connection == null)
            {
                throw new Exception("The prinemex connection is null.");
            }

            var session = connection.WMSession;
            if (session == null)
            {
                throw new SessionException("The prinemex session is null.");
            }

            // The search is on objects rather than attribute definitions, because that is where
            // these types are taken from.
            var wmSearch = (session.CreateWMSearch(PRINEMEXLib.WMEntity.WMEntityObject, false) as PRINEMEXLib.IWMSearch4);

            object messageHandler = null;

            int resultFlags = (int)WMSearchTermInfoFlag.WMFlagSearchTermInfoWithUserGroupInfo;

            var searchTermInfo = wmSearch.GetSearchTermInfos(messageHandler, resultFlags) as Array;
            if (searchTermInfo == null)
            {
                GlobalLog.Logger.Write("AttributesController.GetAttributeTypeDetails(): WMSearch.GetSearchTermInfos() returned a null value.", LogLevel.Error);
                return returnList;
            }

            var rowCount = searchTermInfo.GetLength(0);
            var colCount = searchTermInfo.GetLength(1);


            for (var index = 0; index < colCount; index++)
            {
                // The same layout as the custom data read: first index 6 holds the column name and
                // 1 the value type.
                var szColumnName = ArrayHelper.TryGetArrayValue<string>(ref searchTermInfo, 6, index, string.Empty);

                if (string.IsNullOrEmpty(szColumnName))
                {
                    continue;
                }

                var variableValueType = ArrayHelper.TryGetArrayValue<WMObjectVariableValueType>(ref searchTermInfo, 1, index, WMObjectVariableValueType.OBJECT_VARIABLE_TYPE_EMPTY);

                // The first type seen for a column is kept.
                if (!returnList.ContainsKey(szColumnName))
                {
                    returnList.Add(szColumnName, Converter.WMObjectVariableValueTypeToValueType(variableValueType));
                }
            }
            return returnList;
        }

        /// <summary>
        /// Fills one language's cache. It reads default value types, then attribute definitions,
        /// then the relational, custom data and event attributes, and merges them into per-kind
        /// dictionaries keyed by column. It also extends the shared name-to-column map. It runs
        /// inside attributesCacheLockObj, which also guards that map.
        /// </summary>
        private static void FillAttributesCache(int lcid, Dictionary<WSAttributeTypes, Dictionary<string, IWSAttribute>> cacheDict)
        {
            // prinemex stores the attribute type (string, integer) in a different object type, so we need to get a dictionary of default attribute types first
            var attributeTypesDict = GetAttributeTypeDetails();

            // fetch all attributes from Prinemex
            var prinemexAttributes = FetchAllAttributesFromPrinemex();

            // extract all attributes of the type supported by us from the above collection
            var attributes = ExtractAttributes(prinemexAttributes, attributeTypesDict);

            // release the COM object asap
            IWMObjects5 objects5 = prinemexAttributes as IWMObjects5;
            // Clear runs only after ExtractAttributes has copied every needed value into its own
            // list, so the COM collection is no longer needed.
            if (objects5 != null)
            {
                objects5.Clear();
            }

            // Read the rest of the attributes not from objects::wdms:Attribute
            var relationalAttributes = GetRelationalAttributes(lcid);
            // The lcid is only passed along here; these two reads do not translate anything.
            var customDataAttributes = GetCustomDataAttributes(lcid);
            var eventAttributes = GetEventAttributes(lcid);

            // every kind of attribute has its dictionary, even if the server holds none of that kind
            foreach (var attributeType in new[] { WSAttributeTypes.WMAttrFlagSystem, WSAttributeTypes.WMAttrFlagGlobal, WSAttributeTypes.WMAttrFlagObjectFamily, WSAttributeTypes.WMAttrFlagSubObjectsAttributes, WSAttributeTypes.WMAttrFlagCustomData })
                cacheDict.Add(attributeType, new Dictionary<string, IWSAttribute>());

            // add all attributes together into the dictionary
            foreach (WSAttribute4 attr in attributes.Concat(relationalAttributes).Concat(customDataAttributes).Concat(eventAttributes))
            {
                // Any kind returned by the flag conversion beyond the five pre-created ones gets
                // its dictionary here.
                if (!cacheDict.ContainsKey(attr.AttributeType))
                {
                    cacheDict.Add(attr.AttributeType, new Dictionary<string, IWSAttribute>());
                }
                // Within a kind the first attribute for a column wins. The concatenation order
                // therefore gives definitions read from attributes priority over relational,
                // custom data and event entries.
                if (!cacheDict[attr.AttributeType].ContainsKey(attr.Column))
                {
                    cacheDict[attr.AttributeType].Add(attr.Column, attr);

                    // create a dict for a mapping between the name and the column in case the user passed in the attribute name instead of the column name
                    if (attr.AttributeType != WSAttributeTypes.WMAttrFlagCustomData && !attributeNameColumnMappingCache.ContainsKey(attr.Name))
                    {
                        // Custom data attributes are left out of the name map. Their name equals
                        // their column anyway, and an entry would redirect lookups of that name to
                        // another kind.
                        attributeNameColumnMappingCache.Add(attr.Name, attr.Column);
                    }
                }
            }
        }

        /// <summary>
        /// Returns every attribute definition object from the session. A null connection or session
        /// throws instead of returning null.
        /// </summary>
        private static WMObjects FetchAllAttributesFromPrinemex()
        {
            var connection = PrinemexConnectionManager.GetPrinemexConnection();

            if (connection == null)
            {
                throw new Exception("The prinemex connection is null.");
            }

            var session = connection.WMSession;
            if (session == null)
            {
                throw new SessionException("The prinemex session is null.");
            }

            return session.GetAllObjects(WMEntity.WMEntityAttribute);
        }

        /// <summary>
        /// Converts raw attribute definition rows into WSAttribute4 objects. Rows with a reference
        /// catalog are skipped, and size, precision, list limits and types are adjusted as shown
        /// below.
        /// </summary>
        private static IEnumerable<IWSAttribute> ExtractAttributes(WMObjects attributes, Dictionary<string, WSValueType> valueTypesDict)
        {
            if (attributes == null)
                throw new ArgumentNullException(nameof(attributes));

            if (valueTypesDict == null)
                throw new ArgumentNullException(nameof(valueTypesDict));

            var result = new List<IWSAttribute>();

            var desiredColumns = new[] { "szColumnName", "szAttrName", "dwAttrType", "dwAttrFlags", "dwLimit", "dwReferenceCatalogID", "##NameTranslation##", "dwAttrSize", "dwInternalType", "szFormatString" };

            var desiredColumnsList = new List<string>(desiredColumns);
            // Maps each requested field name to its position in desiredColumns, which is its
            // first-dimension index in every returned array.
            var desiredColumnsDictionary = desiredColumnsList.ToDictionary(item => item, item => desiredColumnsList.IndexOf(item));

            // fetch the request attribute details from Prinemex
            var prinemexAttributesValues = Functions.GetValuesFromWMObjects(attributes, desiredColumns);

            // now we will go through all of them and build the IWSAttribute implementations
            foreach (Array data in prinemexAttributesValues)
            {
                // Each element is a two-dimensional block: the first index is the field, the
                // second the row. Null blocks are skipped.
                if (data == null)
                    continue;

                // Copied to a local because a foreach variable is read-only and cannot be passed
                // by ref to TryGetArrayValue.
                var data2 = data;

                int max = data2.GetLength(1);
                for (int i = 0; i < max; i++)
                {
                    // Rows whose reference catalog ID is not 0 are skipped entirely.
                    if (ArrayHelper.TryGetArrayValue<int>(ref data2, desiredColumnsDictionary["dwReferenceCatalogID"], i, 0) != 0)
                        continue;

                    string columnName = ArrayHelper.TryGetArrayValue<string>(ref data2, desiredColumnsDictionary["szColumnName"], i, default(string));
                    string szAttrName = ArrayHelper.TryGetArrayValue<string>(ref data2, desiredColumnsDictionary["szAttrName"], i, default(string));

                    // Without a translated name, the display name falls back to the attribute
                    // name.
                    string nameTranslation = ArrayHelper.TryGetArrayValue<string>(ref data2, desiredColumnsDictionary["##NameTranslation##"], i, default(string)) ?? szAttrName;
                    WMObjectVariableValueType aVariableValueType = ArrayHelper.TryGetArrayValue<WMObjectVariableValueType>(ref data2, desiredColumnsDictionary["dwAttrType"], i, default(WMObjectVariableValueType));
                    // The server's attribute flags decide which cache dictionary the attribute
                    // goes into.
                    WSAttributeTypes attributeType = Converter.ConvertWMAttributeFlag(ArrayHelper.TryGetArrayValue<WMAttributeFlag>(ref data2, desiredColumnsDictionary["dwAttrFlags"], i, default(WMAttributeFlag)));
                    int dwAttrSize = ArrayHelper.TryGetArrayValue<int>(ref data2, desiredColumnsDictionary["dwAttrSize"], i, 0);

                    int? preDigits = null;
                    int? postDigits = null;
                    // The digit counts come from a format string of the form "pre.post". For
                    // example, "10.2" with size 12 gives PostDigits 2 and PreDigits 10.
                    string szFormatString = ArrayHelper.TryGetArrayValue<string>(ref data2, desiredColumnsDictionary["szFormatString"], i, string.Empty);

                    if (!string.IsNullOrEmpty(szFormatString))
                    {
                        // Anything other than exactly one '.', or a non-numeric part after it,
                        // leaves both digit counts null.
                        var dummy = szFormatString.Split('.');

                        if (dummy != null && dummy.Length == 2)
                        {
                            var validpostDigits = 0;
                            if (int.TryParse(dummy[1], out validpostDigits))
                            {
                                postDigits = validpostDigits;
                                // PreDigits is only computed when the size is positive, so a size
                                // of 0 leaves it null while PostDigits stays set.
                                if (postDigits.HasValue && dwAttrSize > 0)
                                    preDigits = dwAttrSize - postDigits;
                            }
                        }
                    }
                    
                    // The internal type flags supply the always-modifiable bit used below.
                    WMAttributeTypeFlag attributeInternalType = ArrayHelper.TryGetArrayValue<WMAttributeTypeFlag>(ref data2, desiredColumnsDictionary["dwInternalType"], i, default(WMAttributeTypeFlag));

                    // Both system and global attributes are marked IsSystem.
                    var attr = new WSAttribute4()
                    {
                        AttributeType = attributeType,
                        Name = szAttrName,
                        DisplayName = nameTranslation,
                        IsSortable = true,
                        IsSystem = attributeType == WSAttributeTypes.WMAttrFlagSystem || attributeType == WSAttributeTypes.WMAttrFlagGlobal,
                        Type = Converter.WMObjectVariableValueTypeToValueType(aVariableValueType),
                        UnderlyingType = Converter.ConvertUnderlyingType(aVariableValueType),
                        MaxSize = dwAttrSize,
                        PreDigits = preDigits,
                        PostDigits = postDigits,
                        AlwaysModifiable = attributeInternalType.HasFlag(WMAttributeTypeFlag.WMAttrTypeFlagAlwaysModifiable),
                        Column = columnName
                    };

                    // With this service setting the column replaces the attribute name, so names
                    // and columns coincide.
                    if (ServiceContext.AttributeNameEqualsColumn)
                    {
                        attr.Name = attr.Column;
                    }

                    // A size of 0 means no limit, so it is reported as null.
                    if (attr.MaxSize == 0)
                    {
                        attr.MaxSize = null;
                    }

                    // The object-level type wins over the definition's type when it is known and
                    // differs. This runs before the list check, so a corrected type can turn a
                    // list into a scalar or the reverse.
                    if (valueTypesDict.ContainsKey(columnName))
                    {
                        var dictValue = valueTypesDict[columnName];
                        if (dictValue != WSValueType.Unknown && dictValue != attr.Type)
                        {
                            attr.Type = dictValue;
                        }
                    }

                    // A list attribute gets vector details with its entry limit.
                    if (attr.Type == WSValueType.List)
                    {
                        int dwLimit = ArrayHelper.TryGetArrayValue<int>(ref data2, desiredColumnsDictionary["dwLimit"], i, 0);

                        attr.VectorDetails = new VectorDetails()
                        {
                            EntriesLimit = dwLimit
                        };

                        // A limit of 0 becomes null, meaning unlimited.
                        if (attr.VectorDetails.EntriesLimit == 0)
                        {
                            attr.VectorDetails.EntriesLimit = null;
                        }
                        else if (attr.VectorDetails.EntriesLimit == 1)
                        {
                            // A list limited to one entry is reported as its element type, so
                            // clients see a single value. It stays a list if no element type is
                            // known.
                            if (attr.UnderlyingType != null)
                            {
                                attr.Type = attr.UnderlyingType.Value;
                                attr.UnderlyingType = null;
                            }
                        }
                    }

                    result.Add(attr);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the single relational attribute, "SubObjects", whose display name is translated
        /// for the given language.
        /// </summary>
        private static IEnumerable<IWSAttribute> GetRelationalAttributes(int lcid)
        {
            var result = new List<IWSAttribute>();
            result.Add(new WSAttribute4()
            {
                AttributeType = WSAttributeTypes.WMAttrFlagSubObjectsAttributes,
                Name = "SubObjects",
                DisplayName = languageResourcesProvider.Value.GetTranslatedString(lcid, LanguageResourcesProvider.REL_Folder_SubObjects),
                Type = WSValueType.String,
                Column = "SubObjects"
            });
            return result;
        }
    }
}
