/*
 * Declares a shared constant naming the quick-login intent parameter.
 */
namespace Alnotor.Warehouse.Compact.Intents
{
    public class IntentStartuper
    {
        public const string QUICK_LOGIN_PARAMETER = "QuickLogin";
    }
}
