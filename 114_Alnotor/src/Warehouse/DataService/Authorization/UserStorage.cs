using System;

namespace Alnotor.Warehouse.DataService.Authorization
{
    public class UserStorage : IUserStorage
    {
        public UserCollection Users
        {
            get
            {
                return Warehouse.Authorization.Users;
            }
        }

        public event EventHandler OnStorageChanged;

        public void DeInit()
        {
            Warehouse.Authorization.OnPersist -= Authorization_OnPersist;
        }

        public void Init()
        {
            Warehouse.Authorization.OnPersist -= Authorization_OnPersist;
            Warehouse.Authorization.OnPersist += Authorization_OnPersist;
        }

        private void Authorization_OnPersist(object sender, EventArgs e)
        {
            if (OnStorageChanged != null)
            {
                OnStorageChanged.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
