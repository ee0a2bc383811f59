/*
 * Keeps one context object of type T per logical call context, in a static dictionary keyed by a
 * GUID stored in CallContext under T's full name. Current reads or replaces the entry for the
 * present flow and creates the GUID on first use; Dispose removes the entry, and so does setting
 * Current to null. Because the GUID lives in the logical call context, code that flows on from the
 * call that set it sees the same context.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Remoting.Messaging;

namespace Prinemex.WebService.Impl.Context
{
    public abstract class WebServiceContextBase<T> : IWebServiceContext
        where T : WebServiceContextBase<T>, new()
    {
        #region Private Members

        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each derived context
        /// type has its own dictionary; entries stay in it until they are disposed.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, T> contextDictionary;

        #endregion

        #region Constructors

        static WebServiceContextBase()
        {
            contextDictionary = new ConcurrentDictionary<Guid, T>();
        }

        #endregion

        #region Public Members

        public Guid ContextIdentifier { get; private set; }

        public static void Dispose(Guid contextIdentifier)
        {
            if (contextDictionary.ContainsKey(contextIdentifier))
            {
                T context;
                contextDictionary.TryRemove(contextIdentifier, out context);
            }
        }

        public void Dispose()
        {
            Dispose(this.ContextIdentifier);
        }

        public static T Current
        {
            get
            {
                Guid id = GetContextIdentifier();

                if (contextDictionary.ContainsKey(id))
                {
                    return contextDictionary[id];
                }

                // Returns null when nothing is stored for this flow, but the getter has already
                // created and stored a GUID for it.
                return default(T);
            }

            set
            {
                Guid id = GetContextIdentifier();
                if (value == null)
                {
                    Dispose(id);
                    return;
                }

                // The stored object takes on the flow's GUID, so its instance Dispose() later
                // removes exactly this entry.
                value.ContextIdentifier = id;

                if (contextDictionary.ContainsKey(id))
                {
                    contextDictionary[id] = value;
                }
                else
                {
                    contextDictionary.TryAdd(id, value);
                }
            }
        }

        #endregion

        #region Private Help

        private static Guid GetContextIdentifier()
        {
            //// Hinweis:
            //// Der Name des aktuellen Ausführungskontext muss auf den Namen des Contexttyp gesetzt sein.
            //// Damit ist es möglich für unterschiedliche Context-Klassen, auch bei gleichen ContextIdentifier,
            //// für den aktuellen Ausführungskontext unterschiedliche WebServiceContext-Informationen 
            //// seperat abzulegen.

            string contextTypeName = typeof(T).FullName;

            // LogicalGetData and LogicalSetData flow the value along with the logical call
            // context, so calls made later from this flow reuse the GUID stored here.
            object contextIdentifierObject = CallContext.LogicalGetData(contextTypeName);
            if (contextIdentifierObject == null)
            {
                Guid identifier = Guid.NewGuid();
                CallContext.LogicalSetData(contextTypeName, identifier);

                return identifier;
            }

            return ((Guid)contextIdentifierObject);
        }

        #endregion
    }
}
