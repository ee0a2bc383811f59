using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Caching;
using Prinemex.WebService.Logging;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;


namespace Prinemex.WebService.WebAPI.Authentication.JwtAuthentication
{

    /// <summary>
    /// The in memory key provider
    /// </summary>
    public class InMemoryKeyProvider : IKeyProvider
    {

        #region Public

        /// <summary>
        /// Create a new instance of <see cref="InMemoryKeyProvider"/>
        /// </summary>
        /// <param name="objectCache">The object cache</param>
        /// <param name="logger">The logger</param>
        public InMemoryKeyProvider(IObjectCache objectCache, ILogging logger)
        {
            // Secrets are kept per instance in a plain dictionary keyed by user name.
            secrets = new Dictionary<string, string>();
            this.logger = logger;
        }

        /// <summary>
        /// Get the secret from the configuration
        /// </summary>
        /// <param name="user">The user name</param>
        /// <returns>A task for getting the secret asynchronously</returns>
        public async Task<string> GetSecretAsync(string user)
        {
            // The user argument is not consulted, so every user receives the same secret from the
            // JwtTokenSecret app setting. A missing setting yields null.
            return await Task.FromResult(ConfigurationManager.AppSettings["JwtTokenSecret"]);
        }

        #endregion

        #region Private

        /// <summary>
        /// Insert the secret for the user into the cache
        /// </summary>
        /// <param name="user">The user name</param>
        /// <param name="secret">The secret</param>
        /// <returns>A task for inserting the secret asynchronously</returns>
        private async Task<bool> InsertSecretAsync(string user, string secret)
        {
            // Validation runs inside the task, so null or empty arguments surface as a faulted
            // task when awaited, not as a synchronous throw.
            return await Task.Run(() =>
            {
                // Check if the arguments are valid
                if (user == null)
                {
                    throw new ArgumentNullException(nameof(user));
                }
                if (user == string.Empty)
                {
                    throw new ArgumentException("Empty user string found.");
                }
                if (secret == null)
                {
                    throw new ArgumentNullException(nameof(secret));
                }
                if (secret == string.Empty)
                {
                    throw new ArgumentException("Empty secret string found.");
                }

                // Check if the user name is already in the dictionary
                if (secrets.ContainsKey(user))
                {
                    // Inserting an existing user overwrites that user's previous secret; Add alone
                    // would throw for a duplicate key.
                    secrets[user] = secret;
                }
                else
                {
                    secrets.Add(user, secret);
                }
                return true;
            });
        }

        /// <summary>
        /// Read the secret for the user from the cache
        /// </summary>
        /// <param name="user">The user name</param>
        /// <returns>A task for reading the secret asynchronously</returns>
        private async Task<string> ReadSecretAsync(string user)
        {
            // As with insertion, argument errors surface only when the returned task is awaited.
            return await Task.Run(() =>
            {
                // Check if the arguments are valid
                if (user == null)
                {
                    throw new ArgumentNullException(nameof(user));
                }
                else if (user == string.Empty)
                {
                    throw new ArgumentException("Empty user string found.");
                }

                // Check if the user name is in the dictionary
                string secret = null;
                // An unknown user yields null rather than a KeyNotFoundException.
                if (secrets.ContainsKey(user))
                {
                    secret = secrets[user];
                }
                return secret;
            });
        }

        #endregion

        #region Fields

        Dictionary<string, string> secrets;
        ILogging logger;

        #endregion
    }

}
