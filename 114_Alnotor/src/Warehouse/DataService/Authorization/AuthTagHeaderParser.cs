/*
 * Parses an authorization header value into a schema and its credential. TryParseLoginPass is the
 * public entry: it hands TryParse the Basic handler, while Bearer and RefreshToken values are
 * stored directly. Results live in the properties and are cleared at the start of each parse and
 * again on failure, so after a false return they are null.
 */
using System;

using Alnotor.Security;

namespace Alnotor.Warehouse.DataService.Authorization
{
    public class AuthTagHeaderParser
    {
        public const string SCHEMA_BASIC = "Basic";
        public const string SCHEMA_BEARER = "Bearer";
        public const string SCHEMA_REFRESH_TOKEN = "RefreshToken";

        public AuthTagHeaderParser(string headerValue)
        {
            HeaderValue = headerValue;
        }

        public string HeaderValue { get; private set; }

        public string Schema { get; private set; }
        public string Login { get; private set; }
        public string Password { get; private set; }

        public string HashLoginPass { get; private set; }
        public string Token { get; private set; }
        public string RefreshToken { get; private set; }

        /// <summary>
        /// Returns true for "Bearer abc" (Token = "abc"), for "RefreshToken abc" (RefreshToken =
        /// "abc"), or for a Basic value that AuthParserHelper.ParsePairColon accepts.
        /// </summary>
        public bool TryParseLoginPass()
        {
            return TryParse(BasicSchemaLogin);
        }

        private bool TryParse(Func<string, bool> basicSchemaAction)
        {
            bool parsed = false;

            ResetResultProperty();
            if (string.IsNullOrEmpty(HeaderValue))
            {
                return false;
            }

            // Trims only the ends, then splits on single spaces, so exactly one space must
            // separate schema and value: "Bearer  abc" gives three parts and fails.
            var headerParts = HeaderValue.Trim().Split(' ');
            if (headerParts.Length == 2)
            {
                Schema = headerParts[0];
                var authValue = headerParts[1];
                // The string switch matches exactly, so "bearer" falls to default and the parse
                // fails.
                switch (Schema)
                {
                    case SCHEMA_BASIC:
                        parsed = basicSchemaAction(authValue);
                        break;
                    case SCHEMA_BEARER:
                        Token = authValue;
                        parsed = true;
                        break;
                    case SCHEMA_REFRESH_TOKEN:
                        RefreshToken = authValue;
                        parsed = true;

                        break;
                    default:
                        break;
                }

            }
            // Clears the Schema left set by an unknown or rejected schema.
            if (!parsed) ResetResultProperty();

            return parsed;
        }

        private void ResetResultProperty()
        {
            Schema = null;
            Login = null;
            Password = null;
            Token = null;
            RefreshToken = null;
        }

        private bool BasicSchemaLogin(string authValue)
        {
            string loginHashCache, password;

            // Login and Password are assigned only when the pair parse succeeds.
            if (AuthParserHelper.ParsePairColon(authValue, out loginHashCache, out password))
            {
                Login = loginHashCache;
                Password = password;
                return true;
            }

            return false;
        }

        private bool BasicSchemaLoginPassHash(string authValue)
        {
            HashLoginPass = authValue;
            return true;
        }
    }
}
