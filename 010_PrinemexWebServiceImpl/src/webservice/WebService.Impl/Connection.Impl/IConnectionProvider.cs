/*
 * Factory that creates new connections of type T.
 */
namespace Prinemex.WebService.Connection.Impl
{
    public interface IConnectionProvider<T> where T : IConnection
    {
        T CreateConnection();
    }
}
