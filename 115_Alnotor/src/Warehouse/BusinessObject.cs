using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.Reflect;
using System.IO;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Provides a base class for all entities of the business logic
    /// </summary>
    [ComVisible(true)]
    public class BusinessObject : ReflectBase
    {
        /// <summary>
        /// Indicates whether the reflection aliases have been loaded
        /// </summary>
        internal static bool AliasesLoaded = false;
        /// <summary>
        /// Standard constructor
        /// </summary>
        public BusinessObject()
        {
        }
        /// <summary>
        /// Class constructor
        /// </summary>
        static BusinessObject()
        {
            // The static constructor runs once, before BusinessObject is first used. The flag is
            // reset just before the check, so the aliases are always loaded here.
            AliasesLoaded = false;
            if (AliasesLoaded == false)
            {
                // The resource is looked up by its full manifest name. Renaming the resource or
                // its namespace changes that name.
                Stream ralias_stream = typeof(BusinessObject).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Reflection.ReflectionAliases.xml");
                ReflectionAliases.LoadAliasXml(ralias_stream);
                AliasesLoaded = true;
            }
        }
    }

}
