/*
 * Registry that maps each TokenType to one ITokenStrategy and forwards token requests by type to
 * the registered strategy. GetToken, AvoidToken, Add and Remove share one lock. As a result,
 * refreshes made through the manager run one at a time, even for different types, and each blocks
 * the others while its network calls run.
 */
using System.Collections.Generic;

namespace Alnotor.Marcyronia
{
    public class TokenManager
    {
        private Dictionary<TokenType, ITokenStrategy> _tokensStrategy = new Dictionary<TokenType, ITokenStrategy>();
        private object _locker = new object();

        public TokenManager() { }

        public string GetToken(TokenType tokenType)
        {
            lock (_locker)
            {
                if (_tokensStrategy.ContainsKey(tokenType))
                    return _tokensStrategy[tokenType].GetToken();

                // An unregistered type raises TokenException code 1001 naming the type, while
                // AvoidToken and Remove ignore such types without error.
                throw new TokenException("1001", $"Сервис авторизации не найден. Тип авторизации: {tokenType}", "tokenType");
            }
        }
        public void AvoidToken(TokenType tokenType)
        {
            lock (_locker)
            {
                if (_tokensStrategy.ContainsKey(tokenType))
                    _tokensStrategy[tokenType].AvoidToken();
            }
        }
        public void Add(TokenType tokenType, ITokenStrategy tokenStrategy)
        {
            lock (_locker)
            {
                // Removing first lets Add replace an existing registration instead of failing on a
                // duplicate key.
                if (_tokensStrategy.ContainsKey(tokenType))
                    _tokensStrategy.Remove(tokenType);

                _tokensStrategy.Add(tokenType, tokenStrategy);
            }
        }
        public bool Contains(TokenType tokenType)
        {
            if (_tokensStrategy.ContainsKey(tokenType))
                return true;

            return false;
        }
        public void Remove(TokenType tokenType)
        {
            lock (_locker)
            {
                if (_tokensStrategy.ContainsKey(tokenType))
                    _tokensStrategy.Remove(tokenType);
            }
        }
    }
}
