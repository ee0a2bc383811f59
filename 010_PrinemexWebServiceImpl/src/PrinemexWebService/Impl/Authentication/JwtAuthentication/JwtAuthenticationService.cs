using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Impl.Authentication;
using Prinemex.WebService.Impl.Common;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using IdentityModel = System.IdentityModel.Tokens;
using SecurityClaims = System.Security.Claims;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Impl.Authentication.JwtAuthentication
{
    /// <summary>
    /// Provides the prinemex specific JWT token description. 
    /// </summary>
    public class JwtAuthenticationService : IJwtAuthenticationService
    {
        #region Members

        /// <summary>
        /// GetTokenAsync writes these header keys, and ValidateTokenAsync and
        /// GetCredentialsFromToken read them back. Renaming a key makes every token issued earlier
        /// fail, because its username or LCID would no longer be found.
        /// </summary>
        private const string JWT_HEADER_USERNAME_KEY = "username";
        private const string JWT_HEADER_USERID_KEY = "userid";
        private const string JWT_HEADER_LCID_KEY = "lcid";

        /// <summary>
        /// This payload key holds the encrypted "name:password:server" string, laid out as the IV
        /// followed by the cipher text.
        /// </summary>
        public static readonly string JWT_PAYLOAD_EUC_KEY = "euc";

        private readonly IKeyProvider keyProvider;

        private readonly ILogging logger;

        #endregion // Members

        #region Constructors

        /// <summary>
        /// Both dependencies are required. A null throws here instead of failing later, on the
        /// first token request.
        /// </summary>
        public JwtAuthenticationService(IKeyProvider keyProvider, ILogging logger)
        {
            if (keyProvider == null)
            {
                throw new ArgumentNullException("keyProvider");
            }
            this.keyProvider = keyProvider;
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }
            this.logger = logger;
        }

        #endregion // Constructors

        #region Public Methods

        /// <summary>
        /// Creates the token parameters by given configurtion key values.
        /// </summary>
        /// <param name="issuer">The issuer.</param>
        /// <param name="timeToLiveMinutes">The time to live minutes.</param>
        /// <returns>The created token parameters.</returns>
        /// <exception cref="System.ArgumentException">Is thrown if the given issuer is null or empty.</exception>
        /// <exception cref="WebServiceException">Is thrown if the given time to live minutes is invalid.</exception>
        public ITokenParameters CreateTokenParameters(string issuer, int? timeToLiveMinutes)
        {
            if (string.IsNullOrWhiteSpace(issuer))
            {
                throw new ArgumentException("The issuer is null or empty.", "issuer");
            }
            // A null time to live is allowed and means the token has no expiry. Only zero or
            // negative values are rejected.
            if (timeToLiveMinutes.HasValue && timeToLiveMinutes.Value <= 0)
            {
                throw new WebServiceException("Invalid configured JWT time to live found.", ErrorCodes.INVALID_JWT_CONFIGURED_TIME_TO_LIVE_FORMAT);
            }
            ITokenParameters tokenParameters = new TokenParameters()
            {
                Issuer = issuer,
            };
            if (timeToLiveMinutes.HasValue)
            {
                // TimeSpan normalises the minutes. For example, 90 becomes 01:30:00 and 30 becomes
                // 00:30:00.
                tokenParameters.TimeToLive = new TimeSpan(0, timeToLiveMinutes.Value, 0);
            }
            return tokenParameters;
        }

        /// <summary>
        /// Gets the authenticated principal by JWT.
        /// </summary>
        /// <param name="tokenParameters">The token parameters.</param>
        /// <param name="token">The JWT token.</param>
        /// <returns>The authenticated principal.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if the given token paramters are null.</exception>
        /// <exception cref="System.ArgumentException">Is thrown if the given token is null or empty or the given idp type is invalid.</exception>
        public async Task<IPrincipal> GetAuthenticatedPrincipalByToken(ITokenParameters tokenParameters, string token)
        {
            if (tokenParameters == null)
            {
                throw new ArgumentNullException("tokenParameters");
            }

            if (string.IsNullOrWhiteSpace(token))
            {
                throw new ArgumentException("The token is null or empty.", "token");
            }

            this.logger.Write(
                "Authentication (JWT): Validate the token",
                LogLevel.eDebug);
            // Most failures come back as a null principal, not an exception. Exceptions still
            // escape for a malformed token string (thrown by the JwtSecurityToken constructor), a
            // missing signing secret, or a non-numeric LCID header.
            TokenValidationResult validationResult = 
                await this.ValidateTokenAsync(tokenParameters, token);
            if (validationResult == null
                || !validationResult.IsValidToken
                || string.IsNullOrEmpty(validationResult.User))
            {
                return null;
            }
            // The token's LCID replaces the request locale before the credentials are decrypted
            // and the connection is opened.
            if (RequestContext.Current.LCID != validationResult.LCID)
            {
                RequestContext.Current.LCID = validationResult.LCID;
            }

            this.logger.Write(
                "Authentication (JWT): Try to get the encrypted credentials from the token",
                LogLevel.eDebug);
            // The login credentials come from the encrypted payload, not from the username header.
            // The token string is parsed a second time for this.
            ILoginData credentials = await this.GetCredentialsFromToken(token);
            if (credentials == null)
            {
                return null;
            }
            IAuthenticationContext authContext = new AuthenticationContext()
            {
                AuthenticationMode = EAuthenticationModes.JWT,
                LoginCredentials = credentials
            };
            // The server to connect to is always the one stored inside the decrypted credentials.
            authContext.PrinemexServer = authContext.LoginCredentials.WMServer;
            try
            {
                this.logger.Write(
                    "Authentication (JWT): Try to login the user...",
                    LogLevel.eDebug);
                /* Return successful login for the user. In case no valid session could be fetched use the requesting user.
                 * THe method is invoked to check if the session is alive.
                 */
                if (PrinemexConnectionManager.GetPrinemexConnection(authContext).LoggedIn == false)
                {
                    this.logger.Write(string.Format(
                        "No prinemex session could be fetched for the requesting user '{0}'. The request was authenticated by JWT and will be processed anyway.",
                        authContext.LoginCredentials.Name),
                        LogLevel.eInfo);
                }
                // This is reached only if GetPrinemexConnection did not throw. A missing session
                // is logged, not treated as a failure.
                authContext.IsAuthenticated = validationResult.IsValidToken;
            }
            catch (Exception exc)
            {
                this.logger.WriteError(exc);
                // Reaching the licence limit is the only connection failure that propagates. Every
                // other exception is logged and reported as unauthenticated (null).
                if (exc.HResult == HResultConstants.MAX_LICENSES_REACHED)
                {
                    throw new MaxLicensesReachedException();
                }
                return null;
            }

            IPrincipal principal = null;
            if (authContext.IsAuthenticated)
            {
                // The identity uses the decrypted login name with authentication type "JWT" and no
                // roles.
                principal = new System.Security.Principal.GenericPrincipal(
                    new System.Security.Principal.GenericIdentity(authContext.LoginCredentials.Name, "JWT"),
                    null);
                // Current is set only on success. GetTokenAsync reads it, so a token can only be
                // issued from an authenticated context.
                AuthenticationContext.Current = authContext;
            }
            return principal;
        }

        /// <summary>
        /// Gets the JWT token based on the current security context and given token parameters.
        /// </summary>
        /// <param name="tokenParameters">The token parameters.</param>
        /// <returns>The JWT token.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if the given token parameters are null.</exception>
        /// <exception cref="InvalidSigningSecretException">Is thrown if the signing secret is null or empty.</exception>
        /// <exception cref="System.ArgumentException">Is thrown if no user id could be fetched.</exception>
        public async Task<string> GetTokenAsync(ITokenParameters tokenParameters)
        {
            // Precondition: AuthenticationContext.Current and its LoginCredentials must be set.
            // These lines run outside any try block, so a missing context throws instead of
            // returning string.Empty.
            IAuthenticationContext originalAuthContext = AuthenticationContext.Current;
            string formattedUsername = originalAuthContext.LoginCredentials.GetDownLevelLogonName();
            int userID;
            PrinemexConnection prinemexConnection;
            // If no user ID can be obtained, or the connection lookup throws, the method logs the
            // problem and returns string.Empty instead of throwing.
            try
            {
                prinemexConnection = PrinemexConnectionManager.GetPrinemexConnection(originalAuthContext);
                if (prinemexConnection != null
                    && prinemexConnection.WMSession != null
                    && prinemexConnection.WMSession.aUser != null)
                {
                    userID = prinemexConnection.WMSession.aUser.aID;
                }
                else
                {
                    GlobalLog.Logger.Write(
                        string.Format("JwtAuthenticationService.GetTokenAsync(): Can not fetch the user ID for the user: {0}",
                        formattedUsername),
                        LogLevel.eError);
                    return string.Empty;
                }
            }
            catch (Exception exc)
            {
                GlobalLog.Logger.WriteError(exc);
                return string.Empty;
            }


            // The secret is looked up by the same down-level name that goes into the username
            // header. That lets ValidateTokenAsync and GetCredentialsFromToken find the same
            // secret again.
            string secret = await this.keyProvider.GetSecretAsync(formattedUsername);
            if (string.IsNullOrEmpty(secret))
            {
                this.logger.Write(
                    "The signing secret is null or empty.",
                    LogLevel.eError);
                // A missing secret throws, unlike the other failures in this method, which return
                // string.Empty.
                throw new InvalidSigningSecretException("The token could not be created.");
            }

            /* Create the singing secret. */
            SymmetricSecurityKey signingSecret = new SymmetricSecurityKey(System.Text.Encoding.UTF8.GetBytes(secret));

            /* Check for additional claims that must be added. Currently only the user is added. */
            IEnumerable<SecurityClaims.Claim> claims = this.GetUserClaims(userID);
            /* Create the credentials by using the signing secret and the algorithm. 
             * This signing credentials are later used to build the hash value for the token.
             */
            SigningCredentials signingCredentials = new SigningCredentials(signingSecret, "HS512");
            /* Register the difference between the inbound and the outbound claims.
             * In example the sub-Claim (http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier) == nameidentifier (userId)
             * will be replaced by the encoded claim. In this case the source of the JwtSecurityToken class.
             */
            /* Create the token to encode. */
            JwtSecurityTokenHandler handler = this.CreateTokenHandler();
            try
            {
                DateTime now = DateTime.UtcNow;
                // A null or non-positive time to live leaves expires null, so the token carries no
                // exp claim. ValidateTokenAsync sets RequireExpirationTime, so it rejects such a
                // token.
                DateTime? expires = null;
                /* Check if the user has configured a time to live to verify children tokens.
                 * In case a valid timeToLive value exists, generate the valid expires date. 
                 */
                if (tokenParameters.TimeToLive.HasValue)
                {
                    if (tokenParameters.TimeToLive.Value.TotalSeconds > 0)
                    {
                        // Example: a token issued at time T with 30 minutes gets exp = T + 30 min.
                        // Because ClockSkew is zero during validation, it is accepted until
                        // exactly that moment.
                        expires = now.Add(tokenParameters.TimeToLive.Value);
                    }
                }
                JwtSecurityToken jwtSecurityToken = handler.CreateJwtSecurityToken(
                    issuer: tokenParameters.Issuer,
                    audience: tokenParameters.Audience,
                    subject: new SecurityClaims.ClaimsIdentity(claims),
                    notBefore: null,
                    expires: expires,
                    issuedAt: now,
                    signingCredentials: signingCredentials);
                // JwtHeader is a dictionary and Add throws on a duplicate key. A custom header
                // named username, userid, lcid, alg or typ therefore ends in the catch block, and
                // the method returns string.Empty.
                jwtSecurityToken.Header.Add(JWT_HEADER_USERNAME_KEY, formattedUsername);
                jwtSecurityToken.Header.Add(JWT_HEADER_USERID_KEY, userID.ToString());
                // prinemexConnection is non-null here, because the else branch above has already
                // returned.
                jwtSecurityToken.Header.Add(JWT_HEADER_LCID_KEY, prinemexConnection.LCID.ToString());

                /* Add custom header values. */
                if (tokenParameters.Headers != null)
                {
                    foreach (var customHeaderPair in tokenParameters.Headers)
                    {
                        /* The JwtSecurityToken.Header value must not be null or empty. */
                        if (!string.IsNullOrEmpty(customHeaderPair.Key) &&
                            !string.IsNullOrEmpty(customHeaderPair.Value))
                        {
                            // Custom values are written only as strings. Entries with an empty key
                            // or value are skipped silently.
                            jwtSecurityToken.Header.Add(customHeaderPair.Key, customHeaderPair.Value);
                        }
                    }
                }

                /* Encrypt the user login credentials and store it within the signed token. */
                byte[] encryptedCredentials = this.Encrypt(secret, this.CreateEndUserCredentialsFromLoginData(originalAuthContext.LoginCredentials));
                // The byte array is stored as a Base64 string in the payload JSON.
                // GetCredentialsFromToken reverses this with Convert.FromBase64String.
                jwtSecurityToken.Payload.Add(JWT_PAYLOAD_EUC_KEY, encryptedCredentials);
                string token = handler.WriteToken(jwtSecurityToken);
                if (prinemexConnection != null)
                {
                    // The connection goes back to the pool only after the user ID and LCID have
                    // been read from it.
                    PrinemexConnectionManager.PutConnectionIntoPool(prinemexConnection, originalAuthContext.LoginCredentials);
                }
                return token;
            }
            catch (Exception exc)
            {
                GlobalLog.Logger.WriteError(exc);
                return string.Empty;
            }
        }

        /// <summary>
        /// Validates the given token.
        /// </summary>
        /// <param name="tokenParameters">The token parameters.</param>
        /// <param name="token">The JWT token.</param>
        /// <returns>Returns an object that contains the information that is required to authenticate with the given JWT.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if the given token parameters are null.</exception>
        /// <exception cref="System.ArgumentException">Is thrown if the given token is null or empty.</exception>
        /// <exception cref="InvalidSigningSecretException">Is thrown if the signing secret is null or empty.</exception>
        public async Task<TokenValidationResult> ValidateTokenAsync(ITokenParameters tokenParameters, string token)
        {
            if (tokenParameters == null)
            {
                throw new ArgumentNullException("tokenParameters");
            }

            if (string.IsNullOrWhiteSpace(token))
            {
                throw new ArgumentException("The token is null or empty.", "token");
            }

            TokenValidationResult result = new TokenValidationResult();

            /* Create the security token that has to be validated. */
            this.logger.Write(
                "Authentication (JWT): Create the security token object from the token string",
                LogLevel.eDebug);
            // Parsing does not check the signature. The username and LCID read below only select
            // the key, and they are confirmed only once ValidateToken succeeds. Callers must check
            // IsValidToken before using User or LCID.
            JwtSecurityToken jsonToken = new JwtSecurityToken(token);
            if (jsonToken.Header == null)
            {
                this.logger.Write(
                    "Authentication (JWT): No header was found within the token",
                    LogLevel.eError);
                // Every early return leaves IsValidToken false.
                return result;
            }

            /* Fetch the username from the token. */
            this.logger.Write(
                "Authentication (JWT): Get the username from the token",
                LogLevel.eDebug);
            object usernameObject;
            if (!jsonToken.Header.TryGetValue(JWT_HEADER_USERNAME_KEY, out usernameObject))
            {
                this.logger.Write(
                    "Authentication (JWT): No username was found within the token",
                    LogLevel.eError);
                return result;
            }
            string username = string.Empty;
            if (usernameObject != null)
            {
                username = Convert.ToString(usernameObject);
            }
            if (string.IsNullOrEmpty(username))
            {
                return result;
            }
            result.User = username;
            this.logger.Write(
                string.Format("Authentication (JWT): Found the username '{0}' within the token", result.User),
                LogLevel.eDebug);

            /* Fetch the LCID from the token. INT32. */
            this.logger.Write(
                "Authentication (JWT): Get the LCID from the token",
                LogLevel.eDebug);
            object lcid = null;
            if (!jsonToken.Header.TryGetValue(JWT_HEADER_LCID_KEY, out lcid))
            {
                this.logger.Write(
                    "Authentication (JWT): No LCID was found within the token",
                    LogLevel.eError);
                return result;
            }
            // -1 marks a missing LCID. GetTokenAsync writes the LCID as a string, so for example
            // "1033" converts to 1033. Non-numeric text throws FormatException, which is not
            // caught here.
            int lcidAsInt = -1;
            if (lcid != null)
            {
                lcidAsInt = Convert.ToInt32(lcid);
            }
            if (lcidAsInt == -1)
            {
                return result;
            }
            result.LCID = lcidAsInt;
            this.logger.Write(
                string.Format("Authentication (JWT): Found the LCID '{0}' within the token", result.LCID),
                LogLevel.eDebug);

            /* Get the key secret based on the current user. */
            string key = await this.keyProvider.GetSecretAsync(username);
            if (string.IsNullOrEmpty(key))
            {
                this.logger.Write(
                    "The signing secret is null or empty.",
                    LogLevel.eError);
                throw new InvalidSigningSecretException("The token could not be validated.");
            }

            this.logger.Write(
                "Authentication (JWT): Create the signing key object from the signing secret string",
                LogLevel.eDebug);
            SymmetricSecurityKey securityKey = new SymmetricSecurityKey(System.Text.Encoding.UTF8.GetBytes(key));
            // The audience is never checked, and the issuer must match tokenParameters.Issuer.
            // With ClockSkew at zero, a token expires exactly at exp instead of getting the
            // library's five-minute grace period.
            TokenValidationParameters parameters = new TokenValidationParameters()
            {
                ValidateAudience = false,
                ValidateIssuer = true,
                ValidIssuer = tokenParameters.Issuer,

                /* The key that was used to create the token. */
                IssuerSigningKey = securityKey,
                RequireExpirationTime = true,
                RequireSignedTokens = true,
                ValidateLifetime = true,
                /* Must be set to zero to be configured values for expiry should be used. I don't know why this is only a bug for localhost http requests but not for intranet http requests (to belabored version). */
                ClockSkew = TimeSpan.Zero
            };
            JwtSecurityTokenHandler handler = this.CreateTokenHandler();
            /* The principal, containing the identity. */
            SecurityClaims.ClaimsPrincipal principal;
            /* This is not used yet. But the validation call sets a value to is. This value could be used to determine the valid configured hash algorithm for example. */
            SecurityToken securityToken;

            try
            {
                this.logger.Write(
                    "Authentication (JWT): Validate token...",
                    LogLevel.eDebug);

                // Any validation failure (bad signature, expiry, wrong issuer, missing exp) is
                // logged at info level. It turns into an invalid result, not an exception.
                principal = handler.ValidateToken(token, parameters, out securityToken);
            }
            catch (Exception exc)
            {
                this.logger.Write(
                    exc.Message,
                    LogLevel.eInfo);
                principal = null;
            }
            result.IsValidToken = (principal != null && principal.Identity != null && principal.Identity.IsAuthenticated);
            this.logger.Write(
                string.Format("Authentication (JWT): Is valid token: {0}", result.IsValidToken),
                LogLevel.eDebug);
            return result;
        }

        #endregion // Public Methods

        #region Private/Protected Methods

        /// <summary>
        /// Creates the end user credentials as string from the given login data object.
        /// </summary>
        /// <param name="loginData">The login data.</param>
        /// <returns>The end user credentials.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if the given login data is null.</exception>
        private string CreateEndUserCredentialsFromLoginData(ILoginData loginData)
        {
            if (loginData == null)
            {
                throw new ArgumentNullException("loginData");
            }
            // CreateLoginDataFromEndUserCredentials splits this string at the first and last
            // colon. So the password may contain colons, but the name and server must not.
            // Example: "DOM\bob:p:w:srv1" gives name "DOM\bob", password "p:w" and server "srv1".
            return string.Format("{0}:{1}:{2}",
                loginData.GetDownLevelLogonName(), loginData.Password, loginData.WMServer);
        }

        /// <summary>
        /// Gets user credentials from the given token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Returns an object containing the user credentials.</returns>
        /// <exception cref="System.ArgumentException">
        /// Is thrown if the given token is null or empty.
        /// or
        /// The WMServer could not be found within the secured payload (PMT WS).
        /// or
        /// The Password could not be found within the secured payload (PMT WS).
        /// or
        /// The User could not be found within the secured payload PMT WS).
        /// </exception>
        /// <exception cref="InvalidSigningSecretException">Is thrown if the signing secret is null or empty.</exception>
        private async Task<ILoginData> GetCredentialsFromToken(string token)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                throw new ArgumentException("The token is null or empty.", "token");
            }

            ILoginData loginData = null;

            /* Create the security token that has to be validated. */
            JwtSecurityToken jsonToken = new JwtSecurityToken(token);
            if (jsonToken != null)
            {
                if (jsonToken.Payload == null)
                {
                    this.logger.Write(
                        "Authentication (JWT): No payload was found within the token",
                        LogLevel.eError);
                    return loginData;
                }

                /* Fetch the username from the token. */
                this.logger.Write(
                    "Authentication (JWT): Read the username",
                    LogLevel.eDebug);
                object headerValueObject;
                jsonToken.Header.TryGetValue(JWT_HEADER_USERNAME_KEY, out headerValueObject);
                string username;
                // A username header that is absent, null or not a string leaves loginData null.
                if ((username = headerValueObject as string) != null)
                {
                    /* Get the key secret based on the current user. */
                    string key = await this.keyProvider.GetSecretAsync(username);
                    if (string.IsNullOrWhiteSpace(key))
                    {
                        this.logger.Write(
                            "The signing secret is null or empty.",
                            LogLevel.eError);
                        throw new InvalidSigningSecretException("The token can not be evaluated.");
                    }

                    /* Read the encrypted end user credentials and decrypt it. */
                    this.logger.Write(
                        "Authentication (JWT): Read the EUC",
                        LogLevel.eDebug);
                    object encryptedEUCCobject;
                    jsonToken.Payload.TryGetValue(JWT_PAYLOAD_EUC_KEY, out encryptedEUCCobject);
                    if (encryptedEUCCobject != null)
                    {
                        string eucString = string.Empty;
                        try
                        {
                            this.logger.Write(
                                "Authentication (JWT): Try to decrypt the EUC",
                                LogLevel.eDebug);
                            // A wrong key, corrupted cipher text or bad Base64 is logged and
                            // leaves eucString empty. That yields null credentials, which the
                            // caller treats as failed authentication.
                            eucString = this.Decrypt(key, Convert.FromBase64String(encryptedEUCCobject.ToString()));
                        }
                        catch (Exception exc)
                        {
                            this.logger.WriteError(exc);
                        }
                        if (!string.IsNullOrWhiteSpace(eucString))
                        {
                            /* Split the decrypted credentials into the login object. */
                            this.logger.Write(
                                "Authentication (JWT): Create the login object from the EUC",
                                LogLevel.eDebug);
                            loginData = this.CreateLoginDataFromEndUserCredentials(eucString);
                        }
                    }
                }
            }
            return loginData;
        }

        /// <summary>
        /// Creates the login data from end user credentials.
        /// </summary>
        /// <param name="endUserCredentials">The end user credentials.</param>
        /// <returns>The login data.</returns>
        /// <exception cref="System.ArgumentException">Is thrown if the given end user credentials is null or empty.</exception>
        public ILoginData CreateLoginDataFromEndUserCredentials(string endUserCredentials)
        {
            if (string.IsNullOrWhiteSpace(endUserCredentials))
            {
                throw new ArgumentException("The end user credentials are null or empty.", "endUserCredentials");
            }
            /* Split the decrypted credentials into the login object. */
            int atpos = endUserCredentials.IndexOf(":");
            int atlastpos = endUserCredentials.LastIndexOf(":");
            return new LoginData()
            {
                Name = endUserCredentials.Substring(0, atpos),
                Password = endUserCredentials.Substring(atpos + 1, atlastpos - atpos - 1),
                WMServer = endUserCredentials.Substring(atlastpos + 1)
            };
        }
        /// <summary>
        /// Creates the token handler.
        /// </summary>
        /// <returns>The created JwtSecurityTokenHandler.</returns>
        private JwtSecurityTokenHandler CreateTokenHandler()
        {
            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            // NameIdentifier is written as the registered sub claim and mapped back when read.
            // That way the user ID from GetUserClaims keeps its claim type on both sides.
            this.AddOutboundClaimTypeMapping(handler, SecurityClaims.ClaimTypes.NameIdentifier, JwtRegisteredClaimNames.Sub);
            this.AddInboundClaimTypeMapping(handler, JwtRegisteredClaimNames.Sub, SecurityClaims.ClaimTypes.NameIdentifier);

            return handler;
        }

        /// <summary>
        /// Adds the outbound claim type mapping to the handler.
        /// </summary>
        /// <param name="handler">The JWT security handler.</param>
        /// <param name="sourceClaim">The source claim.</param>
        /// <param name="targetClaim">The target claim.</param>
        /// <exception cref="System.ArgumentNullException">Is thrown if the given JwtSecurityTokenHandler is null.</exception>
        /// <exception cref="System.ArgumentException">Is thrown if the given claim values are null or empty.</exception>
        private void AddOutboundClaimTypeMapping(JwtSecurityTokenHandler handler, string sourceClaim, string targetClaim)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            if (string.IsNullOrWhiteSpace(sourceClaim))
            {
                throw new ArgumentException("The source claim is null or empty.", "sourceClaim");
            }
            if (string.IsNullOrWhiteSpace(targetClaim))
            {
                throw new ArgumentException("The target claim is null or empty.", "targetClaim");
            }
            // An existing mapping for the source claim is overwritten instead of triggering a
            // duplicate-key exception.
            if (handler.OutboundClaimTypeMap.ContainsKey(sourceClaim))
            {
                handler.OutboundClaimTypeMap[sourceClaim] = targetClaim;
            }
            else
            {
                handler.OutboundClaimTypeMap.Add(sourceClaim, targetClaim);
            }
        }

        /// <summary>
        /// Adds the inbound claim type mapping to the handler.
        /// </summary>
        /// <param name="handler">The JWT security handler.</param>
        /// <param name="sourceClaim">The source claim.</param>
        /// <param name="targetClaim">The target claim.</param>
        /// <exception cref="System.ArgumentNullException">Is thrown if the given JwtSecurityTokenHandler is null.</exception>
        /// <exception cref="System.ArgumentException">Is thrown if the given claim values are null or empty.</exception>
        private void AddInboundClaimTypeMapping(JwtSecurityTokenHandler handler, string sourceClaim, string targetClaim)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            if (string.IsNullOrWhiteSpace(sourceClaim))
            {
                throw new ArgumentException("The source claim is null or empty.", "sourceClaim");
            }
            if (string.IsNullOrWhiteSpace(targetClaim))
            {
                throw new ArgumentException("The target claim is null or empty.", "targetClaim");
            }
            // This overwrites in the same way as the outbound map, so calling it twice with the
            // same source claim is harmless.
            if (handler.InboundClaimTypeMap.ContainsKey(sourceClaim))
            {
                handler.InboundClaimTypeMap[sourceClaim] = targetClaim;
            }
            else
            {
                handler.InboundClaimTypeMap.Add(sourceClaim, targetClaim);
            }
        }
    
        /// <summary>
        /// Gets the user claims off the given userId.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>The created user claims.</returns>
        private IEnumerable<SecurityClaims.Claim> GetUserClaims(int userId)
        {
            // The numeric user ID is the only claim. It is written as text, for example 42 becomes
            // "42".
            return new List<SecurityClaims.Claim>()
            {
                new SecurityClaims.Claim(SecurityClaims.ClaimTypes.NameIdentifier, userId.ToString())
            };
        }

        /// <summary>
        /// Encrypts the given data with a saved key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="data">The data.</param>
        /// <returns>The encrypted data.</returns>
        public byte[] Encrypt(string key, string data)
        {
            using (var aes = CryptoServiceTools.GetAesCryptoService())
            {
                var keyHashes = this.CreateHashKeys(key);
                /* A fresh initialization vector is used for every encryption and stored in front of the cipher text. */
                aes.GenerateIV();
                byte[] iv = aes.IV;
                var encryptor = aes.CreateEncryptor(keyHashes[0], iv);
                using (var memoryStreamEncryption = new System.IO.MemoryStream())
                {
                    // The IV is written unencrypted in front of the cipher text. Decrypt takes
                    // exactly BlockSize/8 bytes back off the front.
                    memoryStreamEncryption.Write(iv, 0, iv.Length);
                    using (var encryptionStream = new System.Security.Cryptography.CryptoStream(memoryStreamEncryption, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        using (var encryptionWriter = new System.IO.StreamWriter(encryptionStream))
                        {
                            encryptionWriter.Write(data);
                        }
                        // ToArray must come after the writer is disposed. Disposing it flushes the
                        // CryptoStream's final padded block, so reading earlier would lose the
                        // last block.
                        return memoryStreamEncryption.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts the given data with a saved key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="data">The data.</param>
        /// <returns>The decrypted data.</returns>
        public string Decrypt(string key, byte[] data)
        {
            using (var aes = CryptoServiceTools.GetAesCryptoService())
            {
                var keyHashes = this.CreateHashKeys(key);
                // For example, a 128-bit block size gives a 16-byte IV. Data shorter than that
                // cannot even contain the IV and is rejected.
                int ivLength = aes.BlockSize / 8;
                if (data == null || data.Length < ivLength)
                {
                    throw new ArgumentException("The encrypted data is invalid.", "data");
                }
                byte[] iv = new byte[ivLength];
                Array.Copy(data, 0, iv, 0, ivLength);
                var decryptor = aes.CreateDecryptor(keyHashes[0], iv);
                using (var memoryStreamDecryption = new System.IO.MemoryStream(data, ivLength, data.Length - ivLength))
                using (var decryptionStream = new System.Security.Cryptography.CryptoStream(memoryStreamDecryption, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                using (var decryptionWriter = new System.IO.StreamReader(decryptionStream))
                {
                    return decryptionWriter.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Creates the hash keys based on the given string value.
        /// </summary>
        /// <param name="key">The key as string.</param>
        /// <returns>Array of byte array for hash key and initialication vector.</returns>
        /// <exception cref="System.ArgumentException">Is thrown if the given value is null or empty.</exception>
        private byte[][] CreateHashKeys(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("'key' cannot be null or whitespace.", "key");
            }
            using (var hash = CryptoServiceTools.GetSHA256CryptoService())
            {
                byte[][] result = new byte[2][];
                System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                byte[] rawKey = encoding.GetBytes(key);
                byte[] rawIV = encoding.GetBytes(key);
                // SHA-256 always gives 32 bytes, so the encryption key is 256 bits whatever the
                // secret's length.
                var hashKey = hash.ComputeHash(rawKey);
                var hashIV = hash.ComputeHash(rawIV);

                /* Initialization vector must be 128 bit (16 bytes). */
                Array.Resize(ref hashIV, 16);

                result[0] = hashKey;
                result[1] = hashIV;

                return result;
            }
        }

        #endregion // Private/Protected Methods
    }
}
