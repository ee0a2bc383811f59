namespace Prinemex.WebService.Attributes
{
    /// <summary>
    /// Not flags: values are sequential, so System | Typed gives 3, which is Global, not both.
    /// </summary>
    public enum WSAttributeTypes
    {
        Undefined = 0,
        System = 1,
        Typed = 2,
        Global = 3,
        Relational = 4,
        Virtual = 5,
        CustomData = 6,
        HiddenAttribute = 7,

        /// <summary>
        /// Aliases share numbers with the members above, so one switch cannot list both.
        /// </summary>
        None = Undefined,
        WMAttrFlagSystem = System,
        WMAttrFlagObjectFamily = Typed,
        WMAttrFlagGlobal = Global,
        WMAttrFlagSubObjectsAttributes = Relational,
        WMAttrFlagVirtual = Virtual,
        WMAttrFlagCustomData = CustomData,

        // The server's attribute flags (WMAttributeFlag): none = system attribute, index = index attribute of the object types
        PrinemexAttribute = System,
        IndexAttribute = Typed
    }
}
