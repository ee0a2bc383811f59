using System;
using System.Collections.Concurrent;
using System.Security.Principal;
using Prinemex.WebService.Impl;
using Prinemex.WebService.Connection.Impl;
using System.Runtime.Remoting.Messaging;

namespace Prinemex.WebService.Authentication.Impl
{
  /// <summary>
  /// Implements the authentication context.
  /// </summary>
  public class AuthenticationContext : IAuthenticationContext2
  {
    /// <summary>
    /// CallContext key for the Guid that identifies the current logical flow; logical call context
    /// data flows into tasks and async continuations started after it is set.
    /// </summary>
    private const string AUTHENTICATION_CONTEXT_IDENTIFIER_KEY = "##AuthenticationContextIdentifier##";

    /// <summary>
    /// Shared by all threads and keyed by flow Guid; an entry is removed only when Current is set
    /// to null.
    /// </summary>
    private static readonly ConcurrentDictionary<Guid, IAuthenticationContext> authenticationContextDictionary =
      new ConcurrentDictionary<Guid, IAuthenticationContext>();

    /// <summary>
    /// Initializes a new instance of the <see cref="AuthenticationContext"/> class.
    /// </summary>
    public AuthenticationContext()
    {
      // Create new instance of login credentials on creation
      this.LoginCredentials = new LoginData();
    }

    #region IAuthenticationContext Members

    /// <summary>
    /// Gets or sets the LoginCredentials.
    /// </summary>
    /// <value>
    /// The LoginCredentials.
    /// </value>
    public ILoginData LoginCredentials { get; set; }

    /// <summary>
    /// Gets or sets the PrinemexServer.
    /// </summary>
    /// <value>
    /// The PrinemexServer.
    /// </value>
    public string PrinemexServer { get; set; }

    public bool IsAuthenticated { get; set; }

    /// <summary>
    /// Gets or sets the AuthenticationMode.
    /// </summary>
    /// <value>
    /// The AuthenticationMode.
    /// </value>
    public EAuthenticationModes AuthenticationMode { get; set; }

    public int IdentityToken { get; set; }

    public IIdentity Identity { get; set; }

    /// <summary>
    /// Gets or sets the authentication ticket.
    /// </summary>
    /// <value>
    /// The authentication ticket.
    /// </value>
    public string AuthenticationToken { get; set; }

    /// <summary>
    /// Gets or sets whether the current context is from the webservice application or a passed one.
    /// </summary>
    /// <value>
    /// Is the current context from service.
    /// </value>
    public bool IsServiceContext { get; set; }

    #endregion

    #region IAuthenticationContext2 Members

    /// <summary>
    /// Gets the current authentication context.
    /// </summary>
    /// <value>
    /// The current.
    /// </value>
    public static IAuthenticationContext Current
    {
      get
      {
        // The first access in a flow also creates and stores the flow Guid.
        var callContextId = GetContextIdentifier();
        if (!authenticationContextDictionary.ContainsKey(callContextId))
        {
          // If another thread adds for the same Guid first, TryAdd fails and the indexer below
          // returns that thread's context.
          IAuthenticationContext ctx = new AuthenticationContext();
          authenticationContextDictionary.TryAdd(callContextId, ctx);
        }
        return authenticationContextDictionary[callContextId];
      }
      set
      {
        var callContextId = GetContextIdentifier();
        // Assigning null drops the entry, so the next get creates a fresh, unauthenticated
        // context.
        if (value == null)
        {
          if (authenticationContextDictionary.ContainsKey(callContextId))
          {
            IAuthenticationContext removedValue;
            authenticationContextDictionary.TryRemove(callContextId, out removedValue);
          }
        }
        else
        {
          if (!authenticationContextDictionary.ContainsKey(callContextId))
          {
            authenticationContextDictionary.TryAdd(callContextId, value);
          }
          else
          {
            authenticationContextDictionary[callContextId] = value;
          }
        }
      }
    }

    /// <summary>
    /// Forwards to the static Current, so every instance sees the per-flow context, not its own
    /// state.
    /// </summary>
    IAuthenticationContext IAuthenticationContext.Current
    {
      get { return Current; }
      set { Current = value; }
    }

    /// <summary>
    /// Returns the flow Guid, creating and storing one on first use; the cast requires that this
    /// key only ever holds a Guid.
    /// </summary>
    private static Guid GetContextIdentifier()
    {
      var contextId = CallContext.LogicalGetData(AuthenticationContext.AUTHENTICATION_CONTEXT_IDENTIFIER_KEY);
      if (contextId == null)
      {
        var newContextId = Guid.NewGuid();
        // same asynchrone context not existing
        CallContext.LogicalSetData(AUTHENTICATION_CONTEXT_IDENTIFIER_KEY, newContextId);

        // We have no context -> create new one later
        return newContextId;
      }
      else
      {
        // We have a context use it
        return (Guid)contextId;
      }
    }

    #endregion
  }
}
