namespace Alnotor
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void SetCustomAppInstanceSettingsListValueCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
