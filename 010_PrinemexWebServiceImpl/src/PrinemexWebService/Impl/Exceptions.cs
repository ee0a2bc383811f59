/*
 * Static helpers that always throw the aliased web-service exceptions and never return normally.
 */
using ObjectNotFoundException = Prinemex.WebService.Objects.Impl.ObjectNotFoundException;
using SessionException = Prinemex.WebService.Connection.Impl.SessionException;
namespace Prinemex.WebService.Common.Impl
{
    public class Exceptions
    {
        public static void ObjectNotFoundException(Objects.IWSObjectIdentity obj)
        {
            // A null obj causes a NullReferenceException here instead.
            throw new ObjectNotFoundException(string.Format("The object could not be found: {0}", obj.ToString()));
        }

        public static void ThrowSessionException(string message)
        {
            throw new SessionException(message);
        }

    }
}
