/*
 * Value kinds for settings items, each tagged with an ml_Description attribute holding a key and
 * English text.
 */
using MultiLang;

namespace Alnotor.ZalvaVik.Desktop.ViewModels
{
    public enum SettingsItemType
    {
        [ml_Description("AkTYfg-1402", "Integer number")] IntType,
        [ml_Description("AkTYfA-1401", "Fractional number")] DoubleType,
        [ml_Description("AkTYew-1400", "Yes/No")] BoolType,
        [ml_Description("AV4PNQ-119", "String")] StringType
    }
}
