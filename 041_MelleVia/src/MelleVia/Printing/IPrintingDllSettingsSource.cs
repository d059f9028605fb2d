namespace MelleVia.Printing
{
    public interface IPrintingDllSettingsSource
    {
        /// <value>
        ///   <c>true</c> if [использовать данные пользователя]; otherwise, <c>false</c>.
        /// </value>
        bool? UsingForUser { get; set; }

        bool ExistUserSettigns();
    }
}
