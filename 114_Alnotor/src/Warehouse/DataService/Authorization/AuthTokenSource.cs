/*
 * Keeps in memory a set of users, each with its own set of tokens, plus a separate set of token
 * strings. AddToken either adds a token to an existing user or creates the user with that first
 * token. Lookups, deletion and cleanup all walk every user's token list through the private Find
 * helper. No member locks, so callers that share an instance must serialize their calls, as
 * AuthorizationTokenSource does. Items and ItemSet return new collections, but the UserItem
 * objects inside them are the stored ones.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using Alnotor.Security;

#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    // Хранит связки юзер-токен, соответствует структуре файла авторизации 
    public class AuthTokenSource : IAuthTokenSource
    {
        /// <summary>
        /// One entry per user name. Name uniqueness comes from the FirstOrDefault lookup in
        /// AddToken, not from the set itself.
        /// </summary>
        private HashSet<UserItem> _items;
        /// <summary>
        /// Token strings are recorded here only when AddToken creates a new user, and removed only
        /// by DeleteUserItem.
        /// </summary>
        private HashSet<string> _tokens;

        public AuthTokenSource()
        {
            _items = new HashSet<UserItem>();
            _tokens = new HashSet<string>();
        }

        public UserItem[] Items
        {
            get
            {
                return _items.ToArray();
            }
        }

        public HashSet<UserItem> ItemSet
        {
            get
            {
                return new HashSet<UserItem>(_items);
            }
        }

        /// <summary>
        /// Replaces the user set with a copy of items, and null leaves it empty. _tokens is not
        /// touched.
        /// </summary>
        public void Init(HashSet<UserItem> items)
        {
            _items.Clear();
            if (items != null)
                _items = new HashSet<UserItem>(items);
        }

        public bool AddToken(string user, string token, RoleUserGroup role)
        {
            TokenInfo tokenInfo = new TokenInfo(token, role);
            return AddToken(user, tokenInfo); 
        }

        public bool AddToken(string user, TokenInfo tokenInfo)
        {
            // A null token, or one whose Token string is empty, is rejected before any state
            // changes.
            if (tokenInfo == null || string.IsNullOrEmpty(tokenInfo.Token)) return false;
            UserItem containedItem = _items.FirstOrDefault(i => i.Name == user);
            if (containedItem != null) // пользователь есть
            {
                // For a known user the result is whatever TokenList.Add returns. _tokens is
                // neither checked nor updated on this path.
                return containedItem.TokenList.Add(tokenInfo);
            }
            else
            {
                // если признается возможным, что данный класс не является потокобезопасным , то необходиом контролировать глобальное состояение списка токенов
                if (_tokens.Contains(tokenInfo.Token)) return false; 
                // Reaching this line means the token string was not in _tokens. The new user
                // starts with this single token, and the string is recorded only if the set really
                // accepted the user.
                UserItem newItem = new UserItem
                {
                    Name = user
                };
                newItem.TokenList.Add(tokenInfo);
                if (_items.Add(newItem))
                {
                    _tokens.Add(tokenInfo.Token);
                    return true;
                }
                else return false;
            }
        }

        public FindedUserInfo FindUserAtToken(string token)
        {
            FindedUserInfo finded = null;
            UserItem userItem;
            TokenInfo tokenInfo;
            if (Find(ti => ti.Token == token, out userItem, out tokenInfo))
            {
                string name = userItem.Name;
                TokenInfo token2 = tokenInfo;
                finded = new FindedUserInfo(name, token2, token2.Role);
                return finded;
            }
            return finded;
        }
        public FindedUserInfo FindUserAtRefreshToken(string tokenRefresh)
        {
            FindedUserInfo finded = null;
            UserItem userItem;
            TokenInfo tokenInfo;
            if (Find(ti => ti.TokenRefresh == tokenRefresh, out userItem, out tokenInfo))
            {
                string name = userItem.Name;
                TokenInfo token = tokenInfo;
                finded = new FindedUserInfo(name, token, token.Role);
                return finded;
            }
            return finded;
        }

        public bool DeleteToken(string tokenAcces)
        {
            UserItem userItem;
            TokenInfo tokenInfo;

            // Returns false when no user holds this access token; otherwise returns the result of
            // removing it from that user's list. The string stays in _tokens.
            return Find(ti => ti.Token == tokenAcces, out userItem, out tokenInfo) ? userItem.TokenList.Remove(tokenInfo) : false;
        }

        public bool DeleteUserItem(UserItem userItem)
        {
            foreach (var token in userItem.TokenList)
            {
                _tokens.Remove(token.Token); // ассоциированные с удаляемым элементом токены удалить из гибального списка
            }
            return _items.Remove(userItem);
        }

        /// <summary>
        /// Drops from every user the tokens whose IsActual() is false. Users left with no tokens
        /// stay in the set.
        /// </summary>
        public void ClearIrrelevant()
        {
            foreach (var item in _items)
            {
                item.TokenList.RemoveWhere(t => !t.IsActual());
            }
        }

        // сам собой напрашивается метод FindAll, но в методах вызова поступал один единстенный результат. 
        // не исключается появление нескольких токенов у одного пользователя или одного токена у нескольких пользователей.
        private bool Find(Func<TokenInfo, bool> ff, out UserItem userItem, out TokenInfo tokenInfo)
        {
            // Stops at the first user whose list has a match, so a match shared by several users
            // returns whichever comes first in set order. SingleOrDefault throws
            // InvalidOperationException if two tokens in one user's list match ff.
            userItem = null;
            tokenInfo = null;
            foreach (var item in _items)
            {
                tokenInfo = item.TokenList.SingleOrDefault(ff);
                if (tokenInfo != null)
                {
                    userItem = item;
                    return true;
                }
            }
            return false;
        }
    }
}
