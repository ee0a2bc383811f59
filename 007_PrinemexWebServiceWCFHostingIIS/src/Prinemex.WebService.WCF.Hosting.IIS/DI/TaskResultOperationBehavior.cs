using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;

namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// Lets a service answer an operation whose method returns <see cref="Task{TResult}"/> where the WCF runtime
    /// treats that method as a synchronous one (Mono's WCF has no task-based operations: it would serialize the
    /// Task object itself). The reply then carries the task's result, as it does on .NET Framework.
    /// </summary>
    public class TaskResultOperationBehavior : IOperationBehavior
    {
        /// <summary>
        /// Adds the behavior to every operation of the contract whose synchronous method returns a Task{TResult},
        /// and declares the task's result type as the type of the reply.
        /// </summary>
        /// <param name="contract">The contract description.</param>
        public static void ApplyTo(ContractDescription contract)
        {
            foreach (var operation in contract.Operations)
            {
                var method = operation.SyncMethod;
                if (method == null || !method.ReturnType.IsGenericType || method.ReturnType.GetGenericTypeDefinition() != typeof(Task<>))
                {
                    continue;
                }
                if (operation.Behaviors.Find<TaskResultOperationBehavior>() != null || operation.Messages.Count < 2)
                {
                    continue;
                }
                operation.Messages[1].Body.ReturnValue.Type = method.ReturnType.GetGenericArguments()[0];
                operation.Behaviors.Add(new TaskResultOperationBehavior());
            }
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            dispatchOperation.Invoker = new TaskResultInvoker(dispatchOperation.Invoker);
        }

        public void Validate(OperationDescription operationDescription)
        {
        }

        private class TaskResultInvoker : IOperationInvoker
        {
            private readonly IOperationInvoker _invoker;

            public TaskResultInvoker(IOperationInvoker invoker)
            {
                _invoker = invoker;
            }

            public bool IsSynchronous
            {
                get { return true; }
            }

            public object[] AllocateInputs()
            {
                return _invoker.AllocateInputs();
            }

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                var task = _invoker.Invoke(instance, inputs, out outputs) as Task;
                if (task == null)
                {
                    return null;
                }
                // rethrows the task's exception (wrapped in an AggregateException) like a synchronous operation
                task.Wait();
                return task.GetType().GetProperty("Result").GetValue(task, null);
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                throw new NotSupportedException();
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
            {
                throw new NotSupportedException();
            }
        }
    }
}
