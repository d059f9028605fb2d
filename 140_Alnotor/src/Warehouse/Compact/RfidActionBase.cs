/*
 * Base for RFID actions that hand their real work to an inner VisualAction built by a CreateImpl
 * override. OnStartupInitialize creates that inner action if none exists yet. It copies in the
 * welcome text, the command, the power value, the auto-close settings and the next direction, then
 * starts it. Session changes, timer ticks, later auto-close changes and disposal are all passed on
 * to the inner action. When not running async, the action bar gets an "RFID Power" menu item whose
 * click asks the implementation to show its power. The item and its handler are removed when the
 * action is left for good.
 */
using Android.Views;
using Alnotor.CompactForms;
using System;

namespace Alnotor.Warehouse.Compact
{
    public abstract class RfidActionBase : VisualAction
    {
        /// <summary>
        /// Used as the menu item's group, id and order, and checked in the click handler.
        /// </summary>
        public const int MenuRfidPow = 1003;
        protected VisualAction rfidImpl;

        private const string defaultRfidCommand = "READ tagid";
        /// <summary>
        /// A template that shows RFID.StateString and, when RFID.ErrorText has a value, a small red
        /// error line. "Error:" is localized once, when the instance is created.
        /// </summary>
        private string welcomeText = "RFID: {RFID.StateString}" + "{RFID.ErrorText: <red size=\"10\">\n\r" + LR.Get("Error:")  + " (0)</red>}";
        private string rfidCommand = defaultRfidCommand;
        private string powerValue = "";

        protected RfidActionBase()
        {
        }

        protected override bool NeedScrollView
        {
            get { return false; }
        }

        protected override void BeginImpl(bool repeatedly)
        {
            base.BeginImpl(repeatedly);
            // StartWorking is called here only on a repeated begin.
            if (repeatedly)
                StartWorking();
        }

        protected override void OnTimerTick()
        {
            // Ticks go to the inner action; base.OnTimerTick is not called.
            if (rfidImpl != null)
                rfidImpl.AcceptTimerTick();
        }

        public override void UpdateFooter()
        {
            if (!RunAsync)
                base.UpdateFooter();
        }


        public override void UpdateActionBar(bool repeatedly)
        {
            // An async instance or a repeated begin leaves the action bar as it is.
            if (RunAsync || repeatedly) return;

            // A search implementation gets the standard action bar without the power item.
            if(rfidImpl is RfidSearchActionImpl)
            {
                FormStack.InvokeIfNeeded(() => { base.UpdateActionBar(repeatedly);});
                return;
            }

            FormStack.InvokeIfNeeded(() =>
                {
                    var item = FormStack.OwnerForm.Menu.Add(MenuRfidPow, MenuRfidPow, MenuRfidPow, "RFID Power");
                    if (item == null)
                        throw new Exception("Coulnd't add RFID menu item!");

                    item.SetShowAsAction(ShowAsAction.Always);
                    item.SetIcon(Resource.Drawable.outline_sensors_off_24);
                    // Unsubscribing before subscribing keeps one handler attached even when the
                    // action bar is rebuilt several times.
                    FormStack.OwnerForm.OnIMenuItemSelectedEvent -= OwnerFormOnOnIMenuItemSelectedEvent;
                    FormStack.OwnerForm.OnIMenuItemSelectedEvent += OwnerFormOnOnIMenuItemSelectedEvent;

                    base.UpdateActionBar(repeatedly);

                    (rfidImpl as RfidActionBaseImpl)?.SetRfidDefaultIcon();
                });
        }
        
        public override void BeforeLeave(bool temporarily)
        {
            base.BeforeLeave(temporarily);

            // On a temporary leave, or when running async, the power item and its handler stay in
            // place.
            if (RunAsync || temporarily) return;

            FormStack.InvokeIfNeeded(() =>
            {
                FormStack.OwnerForm.OnIMenuItemSelectedEvent -= OwnerFormOnOnIMenuItemSelectedEvent;
                FormStack.OwnerForm.Menu.RemoveItem(MenuRfidPow);
            });   
        }

        private void OwnerFormOnOnIMenuItemSelectedEvent(object sender, EventArgs e)
        {
            // The form raises this event for every menu item, so anything other than the power
            // item is ignored.
            if (((IMenuItem)sender).ItemId != MenuRfidPow)
                return;

            ProcessRfidPowerButton();
        }

        internal override void DeinitializeMenu()
        {
            // An async instance leaves the shared form menu alone.
            if (!RunAsync)
            {
                FormStack.OwnerForm.OnIMenuItemSelectedEvent -= OwnerFormOnOnIMenuItemSelectedEvent;
                base.DeinitializeMenu();
            }
        }

        internal override void InitializeMenu()
        {
            if (!RunAsync)
                base.InitializeMenu();
        }

        public override void SetSession(ActionSession session)
        {
            base.SetSession(session);

            // The inner action then works on the same session as this wrapper.
            if (rfidImpl != null)
                rfidImpl.SetSession(session);
        }

        public override bool Interactive
        {
            get { return true; }
        }

        public override bool NeedScanner
        {
            get { return false; }
        }

        protected override bool NeedScanButton
        {
            get { return false; }
        }

        public VisualAction Implementation
        {
            get { return rfidImpl; }
        }

        /// <summary>
        /// Requires rfidImpl to implement IRfidActionImplementation, since the cast result is used
        /// without a null check.
        /// </summary>
        protected virtual void InitImplementation()
        {
            var rIm = rfidImpl as IRfidActionImplementation;
            rIm.PowerValue = PowerValue;
            rIm.RfidCommand = RfidCommand;
            rIm.WelcomeText = WelcomeText;

            var vIm = rIm as VisualAction;
            if (vIm != null)
            {
                vIm.AutoCloseTime = AutoCloseTime;
                vIm.AutoCloseDirection = AutoCloseDirection;
            }
        }


        public override int AutoCloseTime
        {
            get { return base.AutoCloseTime; }
            set 
            { 
                base.AutoCloseTime = value;
                // Keeps an inner action that already exists in step; one created later gets these
                // values from InitImplementation.
                if (rfidImpl != null)
                    rfidImpl.AutoCloseTime = value;
            }
        }

        public override string AutoCloseDirection
        {
            get { return base.AutoCloseDirection; }
            set
            {
                base.AutoCloseDirection = value;
                if (rfidImpl != null)
                    rfidImpl.AutoCloseDirection = value;
            }
        }

        protected override void OnStartupInitialize()
        {
            base.OnStartupInitialize();
            // The implementation is created here only once; later calls reuse it.
            if (rfidImpl == null)
                TryLoadImplementation();

            if (rfidImpl != null)
            {
                InitImplementation();
                // The inner action gets its settings and next direction before StartupInitialize,
                // so they are set when it starts.
                rfidImpl.NextDirection = NextDirection;
                rfidImpl.StartupInitialize();
            }
        }

        protected virtual VisualAction CreateImpl()
        {
            // Without an override no implementation exists, and all forwarding in this class is
            // skipped.
            return null;
        }

        private void TryLoadImplementation()
        {
            try
            {
                rfidImpl = CreateImpl();
            }
            catch (Exception e)
            {
                // A failure is logged and swallowed, which leaves rfidImpl null and the action
                // without an implementation.
                Log.Write(LR.Get("Couldn't load the RFID action"), e);
            }
        }

        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        public string RfidCommand
        {
            get { return rfidCommand; }
            set { rfidCommand = value; }
        }

        public string PowerValue
        {
            get { return powerValue; }
            set { powerValue = value; }
        }

        protected override void DisposeInternalResources()
        {
            // Disposes the inner action's resources.
            if (rfidImpl != null)
                rfidImpl.DisposeResources();
        }

        public void ProcessRfidPowerButton()
        {
            (Implementation as RfidActionBaseImpl)?.ShowPower();
        }
    }
}
