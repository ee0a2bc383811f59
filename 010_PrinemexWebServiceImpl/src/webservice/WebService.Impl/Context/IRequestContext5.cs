/*
 * Adds the workflow connection used for the request, settable alongside the Prinemex connection.
 */
using Prinemex.WebService.Impl.Workflow;

namespace Prinemex.WebService.Context
{
    public interface IRequestContext5 : IRequestContext4, IRequestContext3, IRequestContext2, IRequestContext
    {
        IWorkflowConnection RequestWorkflowConnection { get; set; }
    }
}
