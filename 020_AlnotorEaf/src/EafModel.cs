namespace Alnotor.Eaf
{
    public static class EafModel
    {
        /// <summary>
        /// The model schema is read from an embedded resource of the assembly that holds
        /// SettingsPair, on every call.
        /// </summary>
        public static Alnotor.Eaf.Model.DomainModelInfo Get()
        {
            // Загрузка модели из ресурсов элементов текущей сборки
            return Alnotor.Eaf.Model.DomainModelInfo.FromXmlResource(typeof(SettingsPair).Assembly, "Alnotor.Eaf.Client.ModelSchema.xml");
        }
    }
}
