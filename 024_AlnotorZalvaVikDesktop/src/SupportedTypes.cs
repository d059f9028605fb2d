namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// A document type a 1C configuration template supports (a Support element of 1CConfigs.xml). Written from its
    /// caller, OneCConfigurationElement.
    /// </summary>
    public class SupportedTypes
    {
        public string Name { get; set; }
        public string TemplateName { get; set; }
    }
}
