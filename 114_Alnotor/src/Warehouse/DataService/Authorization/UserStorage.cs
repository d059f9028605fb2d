/*
 * Exposes the global authorization user collection and re-raises its OnPersist event as
 * OnStorageChanged while initialized.
 */
using System;

namespace Alnotor.Warehouse.DataService.Authorization
{
    public class UserStorage : IUserStorage
    {
        public UserCollection Users
        {
            get
            {
                return Alnotor.Warehouse.Authorization.Users;
            }
        }

        public event EventHandler OnStorageChanged;

        public void DeInit()
        {
            Alnotor.Warehouse.Authorization.OnPersist -= Authorization_OnPersist;
        }

        /// <summary>
        /// Unsubscribing first means repeated Init calls leave a single handler, so each persist
        /// raises OnStorageChanged once. DeInit removes that handler.
        /// </summary>
        public void Init()
        {
            Alnotor.Warehouse.Authorization.OnPersist -= Authorization_OnPersist;
            Alnotor.Warehouse.Authorization.OnPersist += Authorization_OnPersist;
        }

        /// <summary>
        /// Forwards the event with this storage as sender and empty arguments.
        /// </summary>
        private void Authorization_OnPersist(object sender, EventArgs e)
        {
            if (OnStorageChanged != null)
            {
                OnStorageChanged.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
