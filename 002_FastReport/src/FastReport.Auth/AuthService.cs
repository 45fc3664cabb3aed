using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Authentication;
using FastReport.Utils;

// Implementing the OAuth 2.0 Authorization Code Grant with Proof Key for Code Exchange (PKCE)
// as defined in RFC 7636 and best practices defined in the IETF draft
// https://datatracker.ietf.org/doc/draft-ietf-oauth-security-topics/.

namespace FastReport.Auth
{
    /// <summary>
    /// Represents a service that implements the OAuth 2.0 authorization code grant flow for user authentication.
    /// </summary>
    public class AuthService
    {
        /// <summary>
        /// Per-flow values kept from GenerateSignInUri until the callback is processed. Only one
        /// sign-in flow can be pending at a time.
        /// </summary>
        private string nonce;
        private string verifier;
        private string code;
        private string responseUri;
        private string state;
        private string some_state;
        private string scope;
        private string hostUri;

        private static readonly AuthService instance = new AuthService();

        /// <summary>
        /// Gets a static <see cref="AuthService"/> instance.
        /// </summary>
        public static AuthService Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return instance;
            }
        }

        private bool _enable;

        /// <summary>
        /// Gets or sets a value which determines if this <see cref="AuthService"/> instance is enabled.
        /// </summary>
        public bool IsEnable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _enable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _enable = value;
            }
        }

        private readonly AppSettings settings;

        /// <summary>
        /// Gets a <see cref="AppSettings"/> instance that defines the authentication model setup.
        /// </summary>
        public AppSettings Settings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return settings;
            }
        }

        private readonly AppUser user;

        /// <summary>
        /// Gets a <see cref="AppUser"/> instance that represents the user's authentication state. 
        /// </summary>
        public AppUser User
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return user;
            }
        }

        /// <summary>
        /// The endpoint paths are relative and are appended to Host. RedirectSignInUri and
        /// RedirectSignOutUri are appended to the local callback URI instead.
        /// </summary>
        public class AppSettings
        {
            private string endpoint;
            private string authorizationEndpoint;
            private string tokenEndpoint;
            private string endSessionEndpoint;
            private string jwksEndpoint;
            private string callbackHost;
            private string clientId;
            private string clientSecret;
            private string redirectSuccess;
            private string redirectError;
            private string redirectSignInUri;
            private string redirectSignOutUri;
            private string responseType;
            private string scopes;
            private string codeChallengeMethod;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public AppSettings()
            {
                authorizationEndpoint = "/api/Authorization/authorize/";
                callbackHost = "http://localhost:12345";
                clientId = "";           // Needs to be populated
                clientSecret = "";       // Needs to be populated
                redirectSuccess = "https://login.example/";
                redirectError = "https://login.example/";
                redirectSignInUri = "/api/Authorization/login/callback/";
                redirectSignOutUri = "/api/Authorization/logout/callback/";
                responseType = "code";
                scopes = "offline_access openid email profile";
                codeChallengeMethod = "S256";
                tokenEndpoint = "/api/Authorization/token/";
                endSessionEndpoint = "/api/Authorization/end-session/";
                jwksEndpoint = "/api/Authorization/.identity/.well-known/openid-configuration/jwks";
                Host = Res.Get("Misc,AuthHost");
            }
            /// <summary>
            /// Gets or sets a endpoint for Authorization
            /// </summary>
            public string AuthorizationEndpoint
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return authorizationEndpoint;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    authorizationEndpoint = value;
                }
            }

            /// <summary>
            /// Gets or sets a redirect host for OAuth authorization flow.
            /// </summary>
            public string CallbackHost
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return callbackHost;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    callbackHost = value;
                }
            }

            /// <summary>
            /// Gets or sets a unique identifier that represents a client ID for the application.
            /// </summary>
            public string ClientId
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return clientId;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    clientId = value;
                }
            }

            /// <summary>
            /// Gets or sets a unique identifier that represents a client secret for the application.
            /// </summary>
            public string ClientSecret
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return clientSecret;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    clientSecret = value;
                }
            }

            /// <summary>
            /// Gets or sets the transformation method used to create the PKCE code challenge.
            /// </summary>
            public string CodeChallengeMethod
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return codeChallengeMethod;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    codeChallengeMethod = value;
                }
            }

            /// <summary>
            /// Gets or sets a endpoint to signout (OIDC).
            /// </summary>
            public string EndSessionEndpoint
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return endSessionEndpoint;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    endSessionEndpoint = value;
                }
            }

            /// <summary>
            /// Gets or sets a base host for authorization API.
            /// </summary>
            public string Host
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Converted with GetAscii on every read. The setter stores the value
                    // unchanged.
                    return CloudBase.CloudClientBase.GetIdnMapping().GetAscii(endpoint);
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    endpoint = value;
                }
            }

            /// <summary>
            /// Gets or sets a endpoint to JSON Web Key set (JWKS).
            /// </summary>
            public string JwksEndpoint
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return jwksEndpoint;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    jwksEndpoint = value;
                }
            }
            /// <summary>
            /// Gets or sets a URL that the browser will redirect to if the signin action returns an error.
            /// </summary>
            public string RedirectError
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return redirectError;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    redirectError = value;
                }
            }

            /// <summary>
            /// Gets or sets a URL where the browser will be redirected after succesfully completing the authorization.
            /// </summary>
            public string RedirectSignInUri
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return redirectSignInUri;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    redirectSignInUri = value;
                }
            }

            /// <summary>
            /// Gets or sets a URL that the browser will redirect to after the user has signed out from the STS.
            /// </summary>
            public string RedirectSignOutUri
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return redirectSignOutUri;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    redirectSignOutUri = value;
                }
            }

            /// <summary>
            /// Gets or sets a URL that the browser will redirect to after the user closed the authentication tab.
            /// </summary>
            public string RedirectSuccess
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return redirectSuccess;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    redirectSuccess = value;
                }
            }

            /// <summary>
            /// Gets or sets a response type for when specifying a OpenID Connect (OIDC) or OAuth 2.0 authentication request to an OP, 
            /// that causes the Authorization Code Flow to be used.
            /// </summary>
            public string ResponseType
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return responseType;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    responseType = value;
                }
            }

            /// <summary>
            /// Gets or sets a scopes included in the access token.
            /// </summary>
            public string Scopes
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return scopes;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    scopes = value;
                }
            }

            /// <summary>
            /// Gets or sets a token endpoint for Authorization
            /// </summary>
            public string TokenEndpoint
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return tokenEndpoint;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    tokenEndpoint = value;
                }
            }
        }

        /// <summary>
        /// Holds tokens and profile data for the current user. The token setters are internal, so
        /// only AuthService changes the session.
        /// </summary>
        public class AppUser
        {
            private Image avatar;
            private Image unknownAvatar;
            private string email;
            private DateTime expiresIn;
            private string fullName;
            private bool isValid;
            private string[] scopes;
            private string subject;
            private string tokenType;
            private string username;
            private string apiKey;
            private DateTime tokenExpiry;
            private string accessToken;
            private string refreshToken;
            private string idToken;

            /// <summary>
            /// Gets or sets the <see cref="Image"/> of the authenticated user.
            /// If null, a default logo is used instead.
            /// </summary>

            public Image Avatar
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return avatar;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    // Setting a new value disposes the previous image, so references to the old
                    // image must not be used afterwards. Reset goes through this setter and
                    // disposes it as well.
                    if (avatar != null)
                    {
                        avatar.Dispose();
                    }

                    avatar = value;
                }
            }

            /// <summary>
            /// Gets or sets the <see cref="Image"/> to display the profile image of the authenticated user.
            /// </summary>
            public Image DisplayAvatar
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    if (avatar != null)
                    {
                        return avatar;
                    }
                    else
                    {
                        // Loaded once and cached. It is kept apart from avatar, so the Avatar
                        // setter never disposes it.
                        if (unknownAvatar == null)
                            unknownAvatar = ResourceLoader.GetBitmap("Auth.Account.png");
                        return unknownAvatar;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the email assigned to a user of the authenticated user.
            /// </summary>
            public string DisplayEmail
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    if (email == null)
                    {
                        return "";
                    }

                    return email;
                }
            }

            /// <summary>
            /// Gets or sets the display name defined in the end user profile.
            /// </summary>
            public string DisplayName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Fallback order is full name, then username, then subject, then "". An empty
                    // string counts as missing at each step.
                    if (string.IsNullOrEmpty(fullName))
                    {
                        if (string.IsNullOrEmpty(username))
                        {
                            if (string.IsNullOrEmpty(subject))
                            {
                                return "";
                            }
                            return subject;
                        }
                        return username;
                    }
                    return fullName;
                }
            }

            /// <summary>
            /// Gets or sets the email assigned to a user of the authenticated user.
            /// </summary>
            public string Email
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return email;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    email = value;
                }
            }

            /// <summary>
            /// Gets or sets the <see cref="DateTime"/> indicating the date and time the access token will expire.
            /// </summary>
            public DateTime ExpiresIn
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return expiresIn;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    expiresIn = value;
                }
            }

            /// <summary>
            /// Gets or sets the full name or display name of a user.
            /// </summary>
            public string FullName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return fullName;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    fullName = value;
                }
            }

            /// <summary>
            /// Gets the authencation state of the user. Usually <c>true</c> if the user completed the authorization code grant flow or false otherwise.
            /// </summary>
            public bool IsAuthenticated
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Both tokens are required. The empty string set by the failure paths counts
                    // as missing.
                    return !string.IsNullOrEmpty(GetAccessToken()) &&
                           !string.IsNullOrEmpty(GetIdToken());
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasValidSession()
            {
                // A non-empty ApiKey alone is enough, whatever the token state or expiry.
                return (IsAuthenticated && !IsExpired) || !String.IsNullOrEmpty(ApiKey);
            }

            /// <summary>
            /// Gets a value indicating whether the token for this session is expired.
            /// </summary>
            public bool IsExpired
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // check if the time inside the token is out of
                    // the duration that we requested to load it.
                    return GetTokenExpiry() < DateTime.Now;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this instance has been authenticated and
            /// still has a valid authorization in place.
            /// </summary>
            public bool IsValid
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return isValid;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    isValid = value;
                }
            }

            /// <summary>
            /// Gets or sets a list of scopes returned from the token.
            /// </summary>
            public string[] Scopes
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return scopes;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    scopes = value;
                }
            }

            /// <summary>
            /// Gets or sets the unique identifier of the authenticated user.
            /// </summary>
            public string Subject
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return subject;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    subject = value;
                }
            }

            /// <summary>
            /// Gets or sets the type of the token issued.
            /// </summary>
            public string TokenType
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return tokenType;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    tokenType = value;
                }
            }

            /// <summary>
            /// Gets or sets the username assigned of the authenticated user.
            /// </summary>
            public string Username
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return username;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    username = value;
                }
            }

            /// <summary>
            /// Gets or sets the apiKey used as the member-login Basic.
            /// </summary>
            public string ApiKey
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return apiKey;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    apiKey = value;
                }
            }

            /// <summary>
            /// Gets the time after which the token is treated as expired.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal DateTime GetTokenExpiry()
            {
                return tokenExpiry;
            }

            /// <summary>
            /// Sets the time after which the token is treated as expired.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetTokenExpiry(DateTime value)
            {
                tokenExpiry = value;
            }

            /// <summary>
            /// Gets the token indicating an authenticated user.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string GetAccessToken()
            {
                return accessToken;
            }

            /// <summary>
            /// Sets the token indicating an authenticated user.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetAccessToken(string value)
            {
                accessToken = value;
            }

            /// <summary>
            /// Gets the refreshToken to renew accessToken without re-authenticate the user. 
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string GetRefreshToken()
            {
                return refreshToken;
            }

            /// <summary>
            /// Sets the refreshToken to renew accessToken without re-authenticate the user. 
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetRefreshToken(string value)
            {
                refreshToken = value;
            }

            /// <summary>
            /// Gets the id token indicating an authenticated user.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string GetIdToken()
            {
                return idToken;
            }

            /// <summary>
            /// Sets the id token indicating an authenticated user.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetIdToken(string value)
            {
                idToken = value;
            }

            /// <summary>
            /// Resets the user.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Reset()
            {
                this.Avatar = null;
                this.email = null;
                // ApiKey and the token expiry are not touched here, so HasValidSession remains
                // true while an ApiKey is set.
                this.expiresIn = DateTime.MinValue;
                this.fullName = null;
                this.SetAccessToken(null);
                this.isValid = false;
                this.SetRefreshToken(null);
                this.scopes = null;
                this.subject = null;
                this.SetIdToken(null);
                this.tokenType = null;
                this.username = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthService()
        {
            _enable = true;
            settings = new AppSettings();
            user = new AppUser();
        }

        /// <summary>
        /// Generates a authorization URI instance that can be used to redirect the browser to initiate the login flow.
        /// </summary>
        /// <param name="redirectURI">The URL that the browser will redirect to.</param>
        /// <returns>Returns a string which represents the authorization URI.</returns>
        /// <remarks>
        /// <para>This method generates a URI instance that can be used to redirect the browser to initiate the OAuth authorization flow.</para>
        /// </remarks>
        /// <exception cref="AuthenticationException">Thrown if an error occurred while generating the sign-in URI.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GenerateSignInUri(string redirectURI)
        {
            try
            {
                // Generates a 'state'
                nonce = GenerateRandomString(10);

                // Generates a value that the callback has to send back unchanged
                some_state = GenerateRandomString(64);

                // Generates a PKCE code verifier
                verifier = GenerateRandomString(128);

                // Generates a PKCE code challenge as specified in RFC7636, Section 4.2, using S256 transformation method.
                string challenge = GenerateCodeChallenge(verifier);

                StringBuilder sb = new StringBuilder(1024);
                // Uses the configured Host. hostUri is recorded only once the callback arrives.
                sb.Append(Settings.Host + Settings.AuthorizationEndpoint).Append('?')
                    .Append("response_type=").Append(Uri.EscapeDataString(Settings.ResponseType))
                    .Append("&client_id=").Append(Uri.EscapeDataString(Settings.ClientId))
                    .Append("&state=").Append(Uri.EscapeDataString(nonce))
                    .Append("&redirect_uri=").Append(Uri.EscapeDataString(redirectURI))
                    .Append("&scope=").Append(Uri.EscapeDataString(Settings.Scopes))
                    .Append("&code_challenge_method=").Append(Uri.EscapeDataString(Settings.CodeChallengeMethod))
                    .Append("&code_challenge=").Append(Uri.EscapeDataString(challenge))
                    .Append("&some_state=").Append(Uri.EscapeDataString(some_state));
                return sb.ToString();
            }
            catch (Exception exc)
            {
                throw new AuthenticationException("An error occurred while generating the login uri. See inner exception for details.", exc);
            }
        }

        /// <summary>
        /// Generates a logout URI instance that can be used to redirect the browser to initiate the signout flow.
        /// </summary>
        /// <param name="redirectURI">The URL that the browser will redirect to after logout.</param>
        /// <returns>Returns a string which represents the logout URI.</returns>
        /// <remarks>
        /// <para>This method generates a URI instance that can be used to redirect the browser to initiate the logout flow.</para>
        /// </remarks>
        /// <exception cref="AuthenticationException">Thrown if an error occurred while generating the sign-out URI.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GenerateSignOutUri(string redirectURI)
        {
            try
            {
                StringBuilder sb = new StringBuilder(1024);
                sb.Append($"{GetActiveHost()}{Settings.EndSessionEndpoint}")
                    .Append('?')
                    .Append("id_token_hint=").Append(Uri.EscapeDataString(User.GetIdToken()))
                    .Append("&post_log_out_redirect_uri=").Append(Uri.EscapeDataString(redirectURI));
                return sb.ToString();
            }
            catch (Exception exc)
            {
                throw new AuthenticationException("An error occurred while generating the logout uri. See inner exception for details.", exc);
            }
        }

        /// <summary>
        /// Gets a boolean value that describes a <see cref="AppUser"/> can perform refresh operation.
        /// </summary>
        public bool CanRefresh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // only process refresh if this service was authenticated using a auth-code and has the
                // offline_access scope associated
                return !string.IsNullOrEmpty(User.GetRefreshToken()) &&
                        (User.Scopes == null || (User.Scopes != null && ContainsInEnumerable(User.Scopes, "offline_access")));
            }
        }

        /// <summary>
        /// Updates the accessToken if a refresh is available and the scope contains offline_access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Refresh()
        {
            try
            {
                if (CanRefresh)
                {
                    // Targets the host used at sign-in when one was recorded.
                    WebRequest wr = WebRequest.Create(new Uri(GetActiveHost() + Settings.TokenEndpoint));
                    wr.Method = "POST";
                    wr.ContentType = "application/x-www-form-urlencoded";
                    using (Stream stream = wr.GetRequestStream())
                    {
                        byte[] bytes = UTF8Encoding.UTF8.GetBytes(GenerateRefreshRequest());
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    using (var response = wr.GetResponse())
                    {
                        using (var dataStreamResponse = response.GetResponseStream())
                        {
                            using (TextReader tReader = new StreamReader(dataStreamResponse, UTF8Encoding.UTF8))
                            {
                                string resultResponse = tReader.ReadToEnd();
                                SetTokenInformation(resultResponse);
                                // SetTokenInformation must come first, because
                                // UpdateUserFromTokens reads the tokens it stored.
                                ResetUser();
                                UpdateUserFromTokens(false);
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure, including a non-success HTTP status thrown by GetResponse, discards
                // the refresh token. CanRefresh then turns false, and later calls return false
                // without contacting the server.
                User.SetRefreshToken(null);
            }
            return false;
        }

        /// <summary>
        /// Resets the authorization to an unauthenticated state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            User.Reset();
        }

        /// <summary>
        /// Signs a user into a FastReport account.
        /// This method interrupts execution of FastReport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SignIn()
        {
            NameValueCollection responseParams;
            using (CallbackListener listener = new CallbackListener())
            {
                responseUri = listener.GetRedirectUri();
                // Drops the last character of the listener URI before a path is appended. The
                // trimmed value is kept in responseUri because RetrieveToken rebuilds redirect_uri
                // from it later.
                responseUri = responseUri.Remove(responseUri.Length - 1);

                string startURI = GenerateSignInUri(responseUri + Settings.RedirectSignInUri);

                listener.Open();
                ProcessHelper.StartProcess(startURI);

                HttpListenerContext context = listener.GetListener();
                HttpListenerResponse HttpResponse = context.Response;
                HttpListenerRequest request = context.Request;

                // Answers the browser tab and closes the response before the query string is
                // processed, so the tab is not left waiting on the token exchange.
                HttpResponse.Redirect(Settings.Host + Settings.RedirectSignInUri);
                HttpResponse.OutputStream.Close();

                // Records the host used for this sign-in. GetActiveHost prefers it, so Refresh and
                // SignOut keep using the same server even if Settings.Host is changed later.
                hostUri = Settings.Host;
                responseParams = request.QueryString;
            }
            // Runs after the listener has been disposed. The browser has already been answered
            // before the token exchange starts.
            ProcessResponseParams(responseParams);
        }

        /// <summary>
        /// Signs a user out of a FastReport account.
        /// This method interrupts execution of FastReport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SignOut()
        {
            using (CallbackListener listener = new CallbackListener())
            {
                responseUri = listener.GetRedirectUri();

                responseUri = responseUri.Remove(responseUri.Length - 1);

                string startURI = GenerateSignOutUri(responseUri + Settings.RedirectSignOutUri);

                listener.Open();
                ProcessHelper.StartProcess(startURI);

                HttpListenerResponse httpResponse = listener.GetListener().Response;
                httpResponse.Redirect(GetActiveHost() + Settings.RedirectSignInUri);
                httpResponse.OutputStream.Close();
            }
            // The user is cleared only after the browser has come back to the callback listener.
            // If waiting or redirecting throws, the local session stays as it was.
            User.Reset();
        }

        #region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GenerateRandomString(int length)
        {
            string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            var stringBuilder = new StringBuilder(length);
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    random.GetBytes(buffer);
                    uint value = BitConverter.ToUInt32(buffer, 0);
                    // Four fresh random bytes are drawn per character and reduced modulo the
                    // 36-character alphabet.
                    stringBuilder.Append(alphabet[(int)(value % (uint)alphabet.Length)]);
                }
            }
            return stringBuilder.ToString();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetActiveHost()
        {
            // Before any sign-in in this process, hostUri is empty and the configured Host is
            // used.
            return !string.IsNullOrEmpty(hostUri) ? hostUri : Settings.Host;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessResponseParams(NameValueCollection responseParams)
        {
            // access_denied, meaning the user declined, ends the flow quietly with no token
            // request and no exception. Any other error value throws from
            // ValidateResponseException.
            if (!ValidateResponseException(responseParams))
            {
                ValidateUrlParameters(responseParams);
                RetrieveToken();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateResponseException(NameValueCollection nameValueCollection)
        {
            // A callback without an error parameter returns false and continues to code
            // validation.
            string error = nameValueCollection.Get("error");
            if (error != null)
            {
                if (error == "access_denied")
                {
                    return true;
                }
                else
                {
                    throw new AuthenticationException(error);
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FromBase64UrlString(string base64UrlEncodedString)
        {
            string base64 = base64UrlEncodedString.Replace('-', '+').Replace('_', '/');
            if (base64.Length % 4 != 0)
            {
                // Restores the padding that base64url drops. A 22-character segment (22 % 4 = 2)
                // gets "==", and a length divisible by 4 gets none.
                base64 += new string('=', 4 - base64.Length % 4);
            }
            return base64;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Coalesce(object value, string defaultValue)
        {
            // Null gives the default. Any other value is converted with ToString.
            return value != null ? value.ToString() : defaultValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GenerateCodeChallenge(string codeVerifier)
        {
            // An empty or null verifier yields an empty challenge rather than an exception.
            if (!string.IsNullOrEmpty(codeVerifier))
            {
                using (var sha256 = SHA256.Create())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(codeVerifier);
                    // Base64url without padding: '+' becomes '-', '/' becomes '_', and '=' is
                    // removed. The 32-byte SHA-256 hash gives 44 base64 characters ending in one
                    // '=', so the challenge is 43 characters.
                    return Convert.ToBase64String(sha256.ComputeHash(bytes)).Replace('+', '-').Replace('/', '_').Replace("=", "");
                }
            }
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ContainsInEnumerable(IEnumerable<string> value, string testValue)
        {
            foreach (string str in value)
            {
                if (str == testValue) return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Stream FileGet(string url)
        {
            MemoryStream memoryStream = new MemoryStream();

            // se der erro, memoryStream esta vazio.
            try
            {
                WebRequest wr = WebRequest.Create(new Uri(url));
                wr.Method = "GET";

                using (WebResponse response = wr.GetResponse())
                {
                    using (var dataStreamResponse = response.GetResponseStream())
                    {
                        dataStreamResponse.CopyTo(memoryStream);
                    }
                }
            }
            catch
            {
            }

            // Rewound so the caller reads from the start. After a failed request the stream is
            // empty, not null.
            memoryStream.Position = 0;
            return memoryStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GenerateTokenRequest(string redirectUri)
        {
            try
            {
                StringBuilder sb = new StringBuilder(1024);
                // scope here is the value echoed on the callback, not Settings.Scopes. The body is
                // form-urlencoded, so every value is escaped.
                sb.Append($"grant_type=").Append("authorization_code")
                .Append($"&client_id=").Append(Uri.EscapeDataString(Settings.ClientId))
                .Append($"&scope=").Append(Uri.EscapeDataString(scope))
                .Append($"&redirect_uri=").Append(Uri.EscapeDataString(redirectUri))
                .Append($"&code=").Append(Uri.EscapeDataString(code))
                .Append($"&code_verifier=").Append(Uri.EscapeDataString(verifier))
                .Append($"&client_secret=").Append(Uri.EscapeDataString(Settings.ClientSecret));
                return sb.ToString();
            }
            catch (Exception exc)
            {
                throw new AuthenticationException("An unhandled error occurred while processing the request. See inner exception for details.", exc);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GenerateRefreshRequest()
        {
            try
            {
                StringBuilder sb = new StringBuilder(1024);
                sb.Append($"grant_type=").Append("refresh_token")
                .Append($"&client_id=").Append(Uri.EscapeDataString(Settings.ClientId))
                .Append($"&refresh_token=").Append(Uri.EscapeDataString(User.GetRefreshToken()))
                .Append($"&client_secret=").Append(Uri.EscapeDataString(Settings.ClientSecret));

                // scope is added only when scopes are known. Otherwise the server applies the
                // scope of the original grant.
                if (User.Scopes != null && User.Scopes.Length > 0)
                {
                    sb.Append($"&scope=").Append(Uri.EscapeDataString(string.Join(" ", User.Scopes)));
                }
                return sb.ToString();
            }
            catch (Exception exc)
            {
                throw new AuthenticationException("An unhandled error occurred while processing the request. See inner exception for details.", exc);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetMD5Hash(string value)
        {
            //create new instance of md5
            MD5 md5 = System.Security.Cryptography.MD5.Create();

            //convert the input text to array of bytes
            byte[] hashData = md5.ComputeHash(Encoding.Default.GetBytes(value));

            //create new instance of StringBuilder to save hashed data
            StringBuilder returnValue = new StringBuilder("http://gravatar.com/avatar/");

            //loop for each byte and add it to StringBuilder
            for (int i = 0; i < hashData.Length; i++)
            {
                returnValue.Append(hashData[i].ToString("x2"));
            }

            // d=404 makes Gravatar answer 404 for addresses with no image, rather than send a
            // default picture. FileGet then returns an empty stream.
            returnValue.Append("?d=404");
            // return hexadecimal string
            return returnValue.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateUserFromTokens(bool role = false)
        {
            try
            {
                if (!string.IsNullOrEmpty(User.GetAccessToken()))
                {
                    // The second dot-separated segment is the token payload in base64url form. A
                    // token with no '.' throws here and is reported as a profile failure, which
                    // clears the access token.
                    string sentBase64EncodedID = User.GetAccessToken().Split('.')[1];

                    JsonBase jUser = JsonBase.FromString(Encoding.UTF8.GetString(Convert.FromBase64String(FromBase64UrlString(sentBase64EncodedID))));

                    User.Subject = Coalesce(jUser["sub"], "");
                    User.Email = Coalesce(jUser["email"], "");
                    // Falls back to the email when preferred_username is absent.
                    User.Username = Coalesce(jUser["preferred_username"], User.Email);
                    User.FullName = Coalesce(jUser["name"], "");

                    // A missing role claim coalesces to the nonce and passes the check. Any role
                    // value that is present makes this throw, unless the caller passed role =
                    // true. Both callers in this class pass false.
                    if (Coalesce(jUser["role"], nonce) != nonce && !role)
                    {
                        throw new AuthenticationException("The account role does not allow signing in.");
                    }

                    // A missing or unreadable avatar is not an error. Image.FromStream throws on
                    // the empty stream and the avatar is set to null, so DisplayAvatar falls back
                    // to the built-in image.
                    try
                    {
                        string emailHash = GetMD5Hash(User.Email);
                        Stream gravatarResponse = FileGet(emailHash);
                        User.Avatar = Image.FromStream(gravatarResponse);
                    }
                    catch (Exception)
                    {
                        User.Avatar = null;
                    }
                }
            }
            catch (AuthenticationException exc)
            {
                // Emptying the access token makes IsAuthenticated false, so a token whose profile
                // could not be read never counts as a signed-in session.
                User.SetAccessToken("");
                throw exc;
            }
            catch (Exception exc)
            {
                User.SetAccessToken("");
                throw new AuthenticationException("Failed to retrieve the user profile. See inner exception for details.", exc);
            }
            try
            {
                if (!string.IsNullOrEmpty(User.GetIdToken()))
                {
                    string sentBase64EncodedClaims = User.GetIdToken().Split('.')[1];

                    JsonBase jClaims = JsonBase.FromString(Encoding.UTF8.GetString(Convert.FromBase64String(FromBase64UrlString(sentBase64EncodedClaims))));

                    // A missing exp or iat converts to 0, which puts the expiry in 1970, so the
                    // session reads as expired at once.
                    double exp = Convert.ToDouble(jClaims["exp"]);
                    double iat = Convert.ToDouble(jClaims["iat"]);
                    double interval = exp - iat;
                    User.ExpiresIn = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(exp).ToLocalTime();
                    // Expiry is set at 95% of the token's lifetime so a refresh happens before the
                    // server rejects the token. For example, iat = 1000 and exp = 4600 give an
                    // interval of 3600 s, so expiry falls at 1000 + 3420 = 4420 s, 180 s before
                    // exp. This runs after SetTokenInformation, so when an id token is present
                    // these values replace the ones taken from expires_in.
                    User.SetTokenExpiry(new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(iat + interval * 0.95).ToLocalTime());

                    // Scopes are replaced only when the claim is a JSON array. Otherwise the
                    // previous User.Scopes stays in place, which affects CanRefresh and the scope
                    // sent on refresh.
                    JsonBase jArray = jClaims["scope"] as JsonBase;
                    if (jArray != null && jArray.IsArray)
                    {
                        List<string> scopes = new List<string>();
                        for (int i = 0; i < jArray.Count; i++)
                        {
                            scopes.Add(jArray[i].ToString());
                        }
                        User.Scopes = scopes.ToArray();
                    }
                }
            }
            catch (AuthenticationException exc)
            {
                User.SetIdToken("");
                throw exc;
            }
            catch (Exception exc)
            {
                // Emptying the id token likewise makes IsAuthenticated false.
                User.SetIdToken("");
                throw new AuthenticationException("Failed to verify the token claims. See inner exception for details.", exc);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateUrlParameters(NameValueCollection nameValueCollection)
        {
            // Cleared first so that a state left from an earlier callback cannot satisfy the
            // comparison below.
            state = null;
            foreach (string sKey in nameValueCollection.AllKeys)
            {
                string sValue = nameValueCollection[sKey];
                // Keys are matched case-insensitively. Unknown keys are ignored.
                switch (sKey.ToLower())
                {
                    case "code":
                        code = sValue;
                        break;
                    case "scope":
                        scope = sValue;
                        break;
                    case "some_state":
                        if (sValue != some_state)
                        {
                            throw new Exception("Code Verifier mismatch");
                        }
                        break;
                    case "state":
                        state = sValue;
                        break;
                }
            }

            // Fails if no sign-in URI was generated in this process (nonce empty), or if state is
            // absent or differs in any character. The comparison is ordinal.
            if (string.IsNullOrEmpty(nonce) || !string.Equals(state, nonce, StringComparison.Ordinal))
            {
                throw new AuthenticationException("State mismatch");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTokenInformation(string json)
        {
            JsonBase jTokenResponseParams = JsonBase.FromString(json);

            if (jTokenResponseParams.ContainsKey("expires_in"))
            {
                float interval = Convert.ToSingle(jTokenResponseParams["expires_in"]);
                User.ExpiresIn = DateTime.Now.AddSeconds(interval);
                // With expires_in = 3600, ExpiresIn is now + 3600 s and the internal expiry is now
                // + 3420 s (95%). Both are set before the required-field checks below, so they
                // change even when the response is then rejected.
                User.SetTokenExpiry(DateTime.Now.AddSeconds(interval * 0.95));
            }
            else
            {
                // Without expires_in, a lifetime of 5 minutes is assumed, and expiry equals
                // ExpiresIn with no 95% margin.
                User.ExpiresIn = DateTime.Now.AddMinutes(5);
                User.SetTokenExpiry(User.ExpiresIn);
            }

            if (!jTokenResponseParams.ContainsKey("access_token"))
            {
                throw new AuthenticationException("Token response endpoint did not return a valid accessToken");
            }

            if (!jTokenResponseParams.ContainsKey("id_token"))
            {
                throw new AuthenticationException("Token response endpoint did not return a valid idToken");
            }

            if (!jTokenResponseParams.ContainsKey("token_type"))
            {
                throw new AuthenticationException("Token response endpoint did not return a valid tokenType");
            }

            User.SetAccessToken(jTokenResponseParams.ReadString("access_token"));
            User.SetIdToken(jTokenResponseParams.ReadString("id_token"));
            User.TokenType = jTokenResponseParams.ReadString("token_type");
            // Unlike the three fields above, refresh_token is not required. Without one,
            // CanRefresh is false.
            User.SetRefreshToken(jTokenResponseParams.ReadString("refresh_token"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RetrieveToken()
        {
            WebRequest wr = WebRequest.Create(new Uri(Settings.Host + Settings.TokenEndpoint));
            wr.Method = "POST";
            wr.ContentType = "application/x-www-form-urlencoded";
            using (Stream stream = wr.GetRequestStream())
            {
                // This must equal the redirect_uri sent in GenerateSignInUri, which SignIn built
                // from the same responseUri and RedirectSignInUri. Changing either side breaks the
                // code exchange.
                string bodyText = GenerateTokenRequest(responseUri + Settings.RedirectSignInUri);
                var bytes = Encoding.UTF8.GetBytes(bodyText);
                stream.Write(bytes, 0, bytes.Length);
            }
            using (WebResponse response = wr.GetResponse())
            {
                using (var dataStreamResponse = response.GetResponseStream())
                {
                    using (TextReader tReader = new StreamReader(dataStreamResponse, Encoding.UTF8))
                    {
                        string resultResponse = tReader.ReadToEnd();
                        SetTokenInformation(resultResponse);
                        ResetUser();
                        UpdateUserFromTokens(false);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetUser()
        {
            User.IsValid = false;
        }

        #endregion Private Methods
    }
}
