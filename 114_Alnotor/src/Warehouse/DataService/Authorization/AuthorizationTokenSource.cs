/*
 * Serializes access to an AuthTokenSource and persists it through ProtectedFile. Every public call
 * takes the _lock inherited from the base class and forwards to the inner store. Save and Load are
 * the base class's file operations, reachable only through IAuthorizationTokenSource. The
 * ProtectedFile overrides hand the base a copy of the user set with expired tokens removed, and
 * replace the inner set with loaded content.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Alnotor.Security;

#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    // Управляет создание, хранением и удалением связи(ями) пользователей и токенов доступа
    // Используется экземпляр класса ProtectedFile - шифрует в файл
    public class AuthorizationTokenSource : ProtectedFile<HashSet<UserItem>>, IAuthorizationTokenSource, IAuthTokenSource
    {
        /// <summary>
        /// The inner store. Outside the two ProtectedFile overrides it is touched only under _lock.
        /// </summary>
        private AuthTokenSource _tokenSource;

        public AuthorizationTokenSource(string path)
            : base(path)
        {
            _tokenSource = new AuthTokenSource();
        }

        public UserItem[] Items
        {
            get
            {
                lock (_lock)
                {
                    return _tokenSource.Items;
                }
            }
        }

        public bool AddToken(string user, string token, RoleUserGroup role)
        {
            lock (_lock)
            {
                return _tokenSource.AddToken(user, token, role);                
            }
        }

        public bool AddToken(string user, TokenInfo token)
        {
            lock (_lock)
            {
                return _tokenSource.AddToken(user, token);                
            }
        }

        public FindedUserInfo FindUserAtToken(string token)
        {
            lock (_lock)
            {
                return _tokenSource.FindUserAtToken(token);
            }
        }

        public bool DeleteToken(string tokenAcces)
        {
            lock (_lock)
            {
                return _tokenSource.DeleteToken(tokenAcces);
            }
        }

        public FindedUserInfo FindUserAtRefreshToken(string token)
        {
            lock (_lock)
            {
                return _tokenSource.FindUserAtRefreshToken(token);
            }
        }

        protected override HashSet<UserItem> GetOriginalValue()
        {
            // Expired tokens are removed from the live data as well, not only from the returned
            // copy.
            _tokenSource.ClearIrrelevant();
            return _tokenSource.ItemSet;
        }

        protected override void SetLoadedValue(HashSet<UserItem> loaded)
        {
            // Null loaded content leaves the inner set empty.
            _tokenSource.Init(loaded);
        }

        public void ClearIrrelevant()
        {
            lock (_lock)
            {
                _tokenSource.ClearIrrelevant();
            }
        }

        #region IAuthorizationTokenSource implementation

        public void ClearNotExistInList(IEnumerable<string> list)
        {
            lock (_lock)
            {
                // Items is an array copy, so users can be removed while looping. list is
                // enumerated again for each user, so a lazy query passed in is re-run each time.
                // Names compare with case-sensitive string equality.
                foreach (var userItem in _tokenSource.Items)
                {
                    if (!list.Contains(userItem.Name))
                    {
                        _tokenSource.DeleteUserItem(userItem);
                    }
                }
            }
        }

        /// <summary>
        /// These explicit implementations make the base file operations callable only through the
        /// interface.
        /// </summary>
        void IAuthorizationTokenSource.Save() { base.Save(); }

        void IAuthorizationTokenSource.Load() { base.Load(); }

        #endregion
    }
}
