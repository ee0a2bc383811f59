/*
 * A connection that exposes both a COM workflow session and a Prinemex connection.
 */
using System;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using WMOFlowLib;

namespace Prinemex.WebService.Impl.Workflow
{
    public interface IWorkflowConnection : IConnection, IDisposable
    {
        IPrinemexConnection PrinemexConnection { get; }
        IWMWFSession WMWFSession { get; }
    }
}
