using System.Runtime.InteropServices;
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.Reflect;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Коллекция приложений системы.
    /// </summary>
    [EntityType(EntityTypeCode.Application)]
    [ComVisible(false)]    
    public class AppCollection : ThreadSafeCollection<App>
    {
        /// <summary>
        /// Поиск в коллекции по идентификатору.
        /// </summary>
        /// <param name="strId">Идентификатор приложения</param>
        public App FindById(string strId)
        {
            // This is a linear scan, and the first match wins if ids repeat.
            foreach (App oApp in this)
            {
                if (oApp.Id == strId)
                {
                    return oApp;
                }
            }
            // A miss returns a new blank App instead of null, so callers cannot detect a miss by a
            // null check.
            return new App("", "");            
        }

        /// <summary>
        /// Поиск в коллекции по синониму.
        /// </summary>
        /// <param name="strName">Синоним приложения</param>
        public App FindByName(string strName)
        {            
            foreach (App oApp in this)
            {
                if (oApp.Name == strName)
                {
                    return oApp;
                }
            }
            // Unlike FindById, a miss here returns null, so callers must check for it.
            return null;
        }        
    }   
}
