using Special.LocalizationService;

namespace Special.Design
{
    /// <summary>
    /// Contains static common services that should be accessible to design time functionality providers.
    /// Services should be registered by loader before other designer's code will be invoked.
    /// </summary>
    public sealed class DesignServices
    {
        /// <summary>
        /// A private constructor means the class is used only through its static members.
        /// </summary>
        private DesignServices()
        {
        }

        /// <summary>
        /// Nothing shown here assigns this field, so Resources stays null until something sets it.
        /// </summary>
        private static ResourceAdmin resources;
        public static ResourceAdmin Resources
        {
            get { return resources; }
        }
    }
}
