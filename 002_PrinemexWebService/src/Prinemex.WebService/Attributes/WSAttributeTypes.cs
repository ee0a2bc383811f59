namespace Prinemex.WebService.Attributes
{
    public enum WSAttributeTypes
    {
        Undefined = 0,
        System = 1,
        Typed = 2,
        Global = 3,
        Relational = 4,
        Virtual = 5,
        CustomData = 6
    }
}
