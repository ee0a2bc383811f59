/*
 * A connection that also exposes its underlying Prinemex COM session object.
 */
using System;
using Unity;
using PRINEMEXLib;
using Prinemex.WebService.Connection.Impl;

namespace Prinemex.WebService.Connection
{
    public interface IPrinemexConnection : IConnection, IDisposable
    {
        PRINEMEXLib.IWMSession6 WMSession { get; }
    }
}
