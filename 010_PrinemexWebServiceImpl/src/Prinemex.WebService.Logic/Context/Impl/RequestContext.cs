using System;
using System.Collections.Generic;
using Prinemex.WebService.Connection;
using System.Runtime.Remoting.Messaging;
using Prinemex.WebService.Caching;
using System.Collections.Concurrent;
using Prinemex.WebService.Impl.Caching;
using Prinemex.WebService.Impl.Workflow;
using System.Threading;

namespace Prinemex.WebService.Context.Impl
{
    /// <summary>
    /// Provides the web service request context.
    /// </summary>
    public class RequestContext : IRequestContext5
    {
        /// <summary>
        /// The context identifier key.
        /// </summary>
        const string REQUEST_CONTEXT_IDENTIFIER_KEY = "##RequestContextIdentifier##";

        /// <summary>
        /// The request context dictionary.
        /// </summary>
        static readonly ConcurrentDictionary<Guid, IRequestContext> requestContextDictionary = new ConcurrentDictionary<Guid, IRequestContext>();

        /// <summary>
        /// The local ID.
        /// </summary>
        private int? lcid = null;

        /// <summary>
        /// Gets or sets the request connection.
        /// </summary>
        /// <value>
        /// The request connection.
        /// </value>
        public IPrinemexConnection RequestConnection { get; set; }

        /// <summary>
        /// Gets or sets the request workflow connection
        /// </summary>
        /// <value>
        /// The request workflow connection.
        /// </value>
        public IWorkflowConnection RequestWorkflowConnection { get; set; }

        /// <summary>
        /// Gets or sets the client LCID value.
        /// </summary>
        /// <value>
        /// The LCID value.
        /// </value>
        public int? LCID
        {
            // Never yields null: an unset value falls back to the culture of the thread reading
            // it, so the result can differ between threads.
            get
            {
                if (lcid.HasValue)
                {
                    return lcid.Value;
                }
                else
                {
                    return Thread.CurrentThread.CurrentCulture.LCID;
                }
            }
            set
            {
                // Assigning null restores the thread-culture fallback.
                lcid = value;
            }
        }

        /// <summary>
        /// Gets the current context of this request.
        /// </summary>
        /// <value>
        /// The current context of this request.
        /// </value>
        public static IRequestContext Current
        {
            get
            {
                // One context per logical call flow; the identifier is created on first access if
                // the flow has none yet.
                Guid contextIdentifier = GetContextIdentifier();

                if (!requestContextDictionary.ContainsKey(contextIdentifier))
                {
                    RequestContext context = new RequestContext(contextIdentifier);
                    // If another thread added the same identifier first, TryAdd fails and the
                    // indexer below returns that earlier instance.
                    requestContextDictionary.TryAdd(contextIdentifier, context);
                }

                return requestContextDictionary[contextIdentifier];
            }

            set
            {
                Guid contextIdentifier = GetContextIdentifier();

                // A non-null value replaces whatever is registered for this flow; null unregisters
                // it.
                if (value != null)
                {
                    if (!requestContextDictionary.ContainsKey(contextIdentifier))
                    {
                        requestContextDictionary.TryAdd(contextIdentifier, value);
                    }
                    else
                    {
                        requestContextDictionary[contextIdentifier] = value;
                    }
                }
                else
                {
                    // Only this branch removes entries from the static dictionary; a context never
                    // cleared here stays referenced.
                    if (requestContextDictionary.ContainsKey(contextIdentifier))
                    {
                        IRequestContext newValue;

                        requestContextDictionary.TryRemove(contextIdentifier, out newValue);
                    }
                }
            }
        }

        string requestContextIdShort = string.Empty;

        /// <summary>
        /// The first eight character of <see cref="RequestContextId"/>.
        /// </summary>
        public string RequestContextIdShort
        {
            get
            {
                if (string.IsNullOrEmpty(requestContextIdShort))
                {
                    // Default Guid formatting puts eight hex digits before the first hyphen, e.g.
                    // '3f2504e0-4f89-...' gives '3f2504e0'. Caching after the first read holds
                    // because RequestContextId is set only in the constructor.
                    requestContextIdShort = RequestContextId.ToString().Substring(0, 8);
                }

                return requestContextIdShort;
            }
        }

        /// <summary>
        /// The context identifier.
        /// </summary>
        public Guid RequestContextId
        {
            get;
            private set;
        }

        /// <summary>
        /// Provides access to a dictionary to cache objects within the context of the current request.
        /// </summary>
        /// <value>
        /// The cache.
        /// </value>
        public IObjectCache Cache
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the log properties.
        /// </summary>
        /// <value>
        /// The log properties.
        /// </value>
        public IDictionary<string, string> LogProperties
        {
            get;
            private set;
        }

        /// <summary>
        /// Private: instances come only from the Current getter, each with its own empty cache and
        /// log properties.
        /// </summary>
        private RequestContext(Guid requestContextId)
        {
            RequestContextId = requestContextId;
            Cache = new InMemoryCache2();
            LogProperties = new Dictionary<string, string>();
        }

        private static Guid GetContextIdentifier()
        {
            // CallContext logical data flows with the execution context, so awaited continuations
            // and tasks started from this request see the same identifier.
            object contextIdentifier = CallContext.LogicalGetData(REQUEST_CONTEXT_IDENTIFIER_KEY);

            if (contextIdentifier == null)
            {
                Guid newIdentifier = Guid.NewGuid();

                // Stored before returning so later lookups on this flow reuse the identifier
                // instead of creating a new one.
                CallContext.LogicalSetData(REQUEST_CONTEXT_IDENTIFIER_KEY, newIdentifier);

                return newIdentifier;
            }

            return (Guid)contextIdentifier;
        }
    }
}
