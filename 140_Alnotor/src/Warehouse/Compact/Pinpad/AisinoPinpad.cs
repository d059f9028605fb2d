/*
 * Starts a card payment in a separate Android application through an explicit launch intent. The
 * amount and credentials are packed into a small JSON order. Completion is driven by the owner
 * form's resume event. Purchase subscribes the handler just before starting the external activity.
 * When the user returns to the app, the handler unsubscribes itself, fetches the saved provider
 * JSON and reports a finished purchase through FinishByOk.
 */
using System;
using System.Globalization;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Alnotor.CompactForms;
using Newtonsoft.Json;

namespace Alnotor.Warehouse.Compact.Pinpad
{
    public class AisinoPinpad: PinpadServiceBase
    {

        /// <summary>
        /// These private classes define the order JSON shape. Their lower-case property names
        /// become the JSON keys as written, because the serializer call uses default settings.
        /// </summary>
        private class RootObject
        {
            public string login { get; set; }
            public string password { get; set; }
            public string mail { get; set; }
            public Items items { get; set; }
        }

        private class Items
        {
            public Item[] item { get; set; }
        }

        private class Item
        {
            public string itemName { get; set; }
            public string buyCount { get; set; }
            public string price { get; set; }
        }

        private const string packageName = "ru.m4bank.cct";
        private const string patchActivity = "ru.m4bank.basempos.splash.SplashActivity";
        private const string nameTypeOperation = "ru.m4bank.basempos.extapi.enums.type_operation_name";
        private const string nameExchangeType = "ru.m4bank.basempos.extapi.enums.exchange_type";
        private const string nameJson = "ru.m4bank.basempos.extapi.enums.json_object";

        private readonly string Login;
        private readonly string Password;

        /// <summary>
        /// Credentials are read once, at construction. Changes to the global variables later have
        /// no effect on this instance.
        /// </summary>
        public AisinoPinpad(IPinpadAction pinpadAction) : base(pinpadAction)
        {
            Login = GetFromGlobalVars("AisinoLogin", "");
            Password = DecryptPassword(GetFromGlobalVars("AisinoPassword", ""));
        }

        public override void PaymentReversal(PinpadPaymentReversalArgs args)
        {
        }

        public override void Purchase()
        {
            //Устройство требует запуска с каким-то JSON-ом внутри. Пихнём, чтоб работал
            RootObject jRoot = new RootObject();
            // The order always holds exactly one item: an empty name, a count of "1", and the
            // whole amount as its price.
            jRoot.login = Login;
            jRoot.password = Password;
            jRoot.mail = "";
            jRoot.items = new Items();
            jRoot.items.item = new Item[1];

            // F2 with the invariant culture always gives two decimals with a dot separator. For
            // example, an amount of 1234.5 becomes "1234.50" on any device locale.
            jRoot.items.item[0] = new Item {itemName = "", buyCount = "1", price = GetAmount().ToString("F2", CultureInfo.InvariantCulture)};
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(jRoot);
            Intent intent = new Intent(Intent.ActionMain, null);
            intent.AddCategory(Intent.CategoryLauncher);
            ComponentName comComponent = new ComponentName(packageName, patchActivity);
            intent.SetComponent(comComponent);
            intent.PutExtra(nameTypeOperation, "CardPayment");
            intent.PutExtra(nameJson, json);
            intent.PutExtra(nameExchangeType, "Provider");
            // NewTask lets the intent start from this context. ClearTask replaces any task the
            // external application already has open, so every purchase starts from its launch
            // activity.
            ActivityFlags f = ActivityFlags.NewTask |
                              ActivityFlags.ClearTask;
            intent.SetFlags(f);

            //Подписываемся на автоматический вызов разбора результата при возврате в приложение
            FormStack.OwnerForm.OnActivityResumeEvent -= this.OwnerForm_OnActivityResumeEvent;
            FormStack.OwnerForm.OnActivityResumeEvent +=  this.OwnerForm_OnActivityResumeEvent;
            
            // The activity is started only after the subscription is in place, so the return to
            // the app cannot be missed.
            FormStack.OwnerForm.StartActivity(intent);
        }

        public int Reconciliation()
        {
            return 0;
        }

        private void OwnerForm_OnActivityResumeEvent(object sender, EventArgs e)
        {
            // Unsubscribing first makes the handler one-shot, so later resumes of the form do not
            // report another purchase.
            FormStack.OwnerForm.OnActivityResumeEvent -= this.OwnerForm_OnActivityResumeEvent;
            
            var providerResult = AisinoPinpadContentProvider.GetSavedJson();
            var result = new PinpadPurchaseResult();
            result.IsSuccess = true;
            FinishByOk(result);
        }
        
        
    }
}
