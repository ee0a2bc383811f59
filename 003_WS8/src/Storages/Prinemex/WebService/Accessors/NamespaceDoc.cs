/*
 * Declares four empty internal classes, one in each Accessors namespace, none of them with members
 * or behavior.
 */
namespace Prinemex.WebService.Accessors
{
    class NamespaceDoc
    {
    }
}

namespace Prinemex.WebService.Accessors.DTO
{
    class NamespaceDoc
    {
    }
}

namespace Prinemex.WebService.Accessors.Exceptions
{
    class NamespaceDoc
    {
    }
}

namespace Prinemex.WebService.Accessors.Rules
{
    class NamespaceDoc
    {
    }
}
