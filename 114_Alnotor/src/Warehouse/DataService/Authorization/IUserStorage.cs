/*
 * Contract for a source of users that reports changes through OnStorageChanged after Init.
 */
using System;
using System.Net;
using System.Web.Caching;

namespace Alnotor.Warehouse.DataService.Authorization
{
    public interface IUserStorage
    {
        event EventHandler OnStorageChanged;

        UserCollection Users { get; }

        void Init();

        void DeInit();
    }

}
