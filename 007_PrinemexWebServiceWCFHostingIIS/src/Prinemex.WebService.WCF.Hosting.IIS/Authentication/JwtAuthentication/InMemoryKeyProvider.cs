/*
 * Supplies the secret used for JWT handling through IKeyProvider. GetSecretAsync reads the
 * JwtTokenSecret app setting on a thread-pool task and returns it for any user. A missing or empty
 * setting, or an exception while reading it, yields an empty string. It also keeps a private
 * per-user dictionary with insert and read helpers that validate their arguments.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using Prinemex.WebService.Caching;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Authentication.JwtAuthentication;

namespace Prinemex.WebService.WCF.Hosting.IIS.Authentication.JwtAuthentication
{
    public class InMemoryKeyProvider : IKeyProvider
    {
        /// <summary>
        /// Maps a user name to that user's secret; filled only by InsertSecretAsync.
        /// </summary>
        private Dictionary<string, string> secrets;
        private ILogging logger;

        public InMemoryKeyProvider(IObjectCache objectCache, ILogging logger)
        {
            this.secrets = new Dictionary<string, string>();
            this.logger = logger;
        }

        /// <summary>
        /// The user argument is not consulted, so every user gets the same configured secret.
        /// </summary>
        public async Task<string> GetSecretAsync(string user)
        {
            return await Task.Run(() =>
            {
                try
                {                    
                    string secret = ConfigurationManager.AppSettings["JwtTokenSecret"];
                    if (!string.IsNullOrEmpty(secret))
                        return secret;
                }
                catch (Exception ex)
                {
                    // The exception is logged and then reported as an empty secret rather than
                    // rethrown.
                    this.logger.WriteError(ex);
                    return string.Empty;
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// Throws for a null or empty user or secret; an existing user's secret is overwritten
        /// rather than duplicated.
        /// </summary>
        private async Task<bool> InsertSecretAsync(string user, string secret)
        {
            return await Task.Run(() =>
            {
                if (user == null)
                    throw new ArgumentNullException("user");

                if (user == string.Empty)
                    throw new ArgumentException("Empty user string found.");

                if (secret == null)
                    throw new ArgumentNullException("secret");

                if (secret == string.Empty)
                    throw new ArgumentException("Empty secret string found.");

                if (this.secrets.ContainsKey(user))
                    this.secrets[user] = secret;
                else
                    this.secrets.Add(user, secret);

                return true;
            });
        }

        /// <summary>
        /// Returns null for an unknown user, unlike GetSecretAsync, which returns an empty string
        /// when nothing is found.
        /// </summary>
        private async Task<string> ReadSecretAsync(string user)
        {
            return await Task.Run(() =>
            {
                if (user == null)
                    throw new ArgumentNullException("user");

                if (user == string.Empty)
                    throw new ArgumentException("Empty user string found.");

                string secret = null;

                if (this.secrets.ContainsKey(user))
                    secret = this.secrets[user];

                return secret;
            });
        }
    }
}
