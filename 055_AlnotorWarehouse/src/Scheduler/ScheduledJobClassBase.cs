/*
 * Base for job classes that read their settings from a storage object by reflection. The
 * non-public instance method GetJobValue is looked up on the storage object's type once and then
 * cached.
 */
using System;
using System.ServiceProcess;
using System.Security;
using System.Reflection;

namespace Alnotor.Warehouse.Scheduler
{
    public class ScheduledJobClassBase
    {
        object dataStorage;
        MethodInfo getMethod;

        public ScheduledJobClassBase(object dataStorage)
        {
            this.dataStorage = dataStorage;
        }

        protected string GetSettingsValue(string name, bool need = false)
        {
            if (getMethod == null)
            {
                if (dataStorage != null)
                {
                    Type type = dataStorage.GetType();
                    if (type != null)
                    {
                        MethodInfo mi = type.GetMethod("GetJobValue",
                            BindingFlags.Instance | BindingFlags.NonPublic);
                        if (mi != null)
                        {
                            getMethod = mi;
                        }
                    }
                }
            }
            // Passes name and need as the two arguments; a result that is not a string comes back
            // as null.
            return getMethod.Invoke(dataStorage, new object[] { name, need }) as string;
        }
    }
}
