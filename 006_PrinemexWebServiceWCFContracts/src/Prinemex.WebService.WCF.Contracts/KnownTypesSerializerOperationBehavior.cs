using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Xml;

namespace Prinemex.WebService.WCF.Contracts
{
    /// <summary>
    /// The data contract serializer behavior of an operation that hands the operation's known types (the contracts'
    /// ServiceKnownType providers) to every serializer it creates. Mono's WCF reads those known types but passes them
    /// on only for asynchronous operations; with this behavior the synchronous ones get them as on .NET Framework.
    /// Used by the service host and by the clients.
    /// </summary>
    public class KnownTypesSerializerOperationBehavior : DataContractSerializerOperationBehavior
    {
        /// <summary>
        /// This holds the operation's own collection, not a copy, so types added to it later are
        /// still merged.
        /// </summary>
        private readonly Collection<Type> _operationKnownTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="KnownTypesSerializerOperationBehavior"/> class.
        /// </summary>
        /// <param name="operation">The operation whose known types are used.</param>
        public KnownTypesSerializerOperationBehavior(OperationDescription operation)
            : base(operation)
        {
            _operationKnownTypes = operation.KnownTypes;
        }

        /// <summary>
        /// Gives each operation of the contract that has known types this serializer behavior (in place of its data
        /// contract serializer behavior, where Mono added one).
        /// </summary>
        /// <param name="contract">The contract description.</param>
        public static void ApplyTo(ContractDescription contract)
        {
            // Behaviors are read when the host or channel factory opens, so this must run before
            // that.
            foreach (var operation in contract.Operations)
            {
                // Mono may already have added a plain serializer behavior. It is replaced, not
                // stacked.
                var current = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                // Operations without known types need nothing here. An existing instance of this
                // class means ApplyTo already ran, so repeated calls change nothing.
                if (operation.KnownTypes.Count == 0 || current is KnownTypesSerializerOperationBehavior)
                {
                    continue;
                }
                var behavior = new KnownTypesSerializerOperationBehavior(operation);
                // The graph limit and the extension-data setting of the replaced behavior are
                // carried over, so the swap keeps them.
                if (current != null)
                {
                    behavior.MaxItemsInObjectGraph = current.MaxItemsInObjectGraph;
                    behavior.IgnoreExtensionDataObject = current.IgnoreExtensionDataObject;
                    operation.Behaviors.Remove(current);
                }
                operation.Behaviors.Add(behavior);
            }
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, WithOperationKnownTypes(knownTypes));
        }

        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, WithOperationKnownTypes(knownTypes));
        }

        private IList<Type> WithOperationKnownTypes(IList<Type> knownTypes)
        {
            // This works on a copy, so the caller's list is not changed. Passed types come first
            // and duplicates are dropped: passed [A, B] with operation [B, C] gives [A, B, C].
            var types = knownTypes != null ? new List<Type>(knownTypes) : new List<Type>();
            foreach (var type in _operationKnownTypes)
            {
                if (!types.Contains(type))
                {
                    types.Add(type);
                }
            }
            return types;
        }
    }
}
