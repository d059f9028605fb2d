/*
 * Builds the status strip shown at the bottom of forms. The current user's name sits on the left,
 * and a chain of icons on the right shows connection, Wi-Fi strength, data exchange, messages and
 * RFID. Each icon is anchored LeftOf the one before it, starting from the rightmost connection
 * icon. State comes from app-wide events (online and folder-exchange changes, user changes,
 * message delivery, DataStorage and AdvDataExchanger start, finish and abort) and from a 3-second
 * Wi-Fi timer. These can fire off the UI thread, so view changes go through
 * FormStack.InvokeIfNeeded or View.Post. The bar never takes focus and swallows key events.
 */
using System;
using System.Timers;

using Java.Util;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Net.Wifi;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Alnotor.CompactForms;
using Alnotor.CompactReporting;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Compact.Controls
{
    public class BottomBar : RelativeLayout
    {
        #region Wifi status images

        /// <summary>
        /// Decoded on first use by the getters below and kept for the life of the view. _nowifi is
        /// decoded eagerly in Init because it is the starting Wi-Fi image.
        /// </summary>
        private Bitmap _exwifi;
        private Bitmap _medwifi;
        private Bitmap _goodwifi;
        private Bitmap _lowwifi;
        private Bitmap _nowifi;

        public Bitmap Exwifi
        {
            get
            {
                if (_exwifi == null)
                {
                    _exwifi = BitmapFactory.DecodeResource(Resources, Resource.Drawable.wififull);
                }
                return _exwifi;
            }
        }
        public Bitmap Goodwifi
        {
            get
            {
                if (_goodwifi == null)
                {
                    _goodwifi = BitmapFactory.DecodeResource(Resources, Resource.Drawable.wifi3);
                }
                return _goodwifi;
            }
        }
        public Bitmap Medwifi
        {
            get
            {
                if (_medwifi == null)
                {
                    _medwifi = BitmapFactory.DecodeResource(Resources, Resource.Drawable.wifi2);
                }
                return _medwifi;
            }
        }
        public Bitmap Lowwifi
        {
            get
            {
                if (_lowwifi == null)
                {
                    _lowwifi = BitmapFactory.DecodeResource(Resources, Resource.Drawable.wifi1);
                }
                return _lowwifi;
            }
        }

        private Bitmap _upd1Image;
        public Bitmap Upd1Image
        {
            get
            {
                if (_upd1Image == null)
                    _upd1Image = BitmapFactory.DecodeResource(Resources, Resource.Drawable.exchange);
                return _upd1Image;
            }
        }
        private Bitmap _errupdImage;
        public Bitmap ErrupdImage
        {
            get
            {
                if (_errupdImage == null)
                {
                    _errupdImage = BitmapFactory.DecodeResource(Resources, Resource.Drawable.exchange_red);
                }
                return _errupdImage;
            }
        }

        /// <summary>
        /// Null if the animation resource fails to load; exchanger_Started checks for this before
        /// starting it.
        /// </summary>
        private Animation _rotateAnimation;

        private Animation LoadRotateAnimation()
        {
            try
            {
                return AnimationUtils.LoadAnimation(Context, Resource.Animation.rotate);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        #endregion

        private Label _infoDownLabel;
        private ImageView _connectedPictureBox;
        private ImageView _wifiPictureBox;
        private ImageView _messagePictureBox;

        /// <summary>
        /// Every constructor, including this JNI one, runs Init, so the child views and
        /// subscriptions exist however the view is created.
        /// </summary>
        public BottomBar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Init();
        }
        public BottomBar(Context context) : base(context)
        {
            Init();
        }
        public BottomBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }
        public BottomBar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        private void Init()
        {
            Focusable = false;
            FocusableInTouchMode = false;
            _nowifi = BitmapFactory.DecodeResource(Resources, Resource.Drawable.wifioff);
            _rotateAnimation = LoadRotateAnimation();

            try
            {
                SetBackgroundResource(Resource.Color.ActionColorPrimary);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            // Converts 2 dp to pixels and truncates. At density 1.5 this is 3 px, so the 3 *
            // MarginSide right margin of the connection icon is 9 px.
            int MarginSide = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics);

            // The label is full width; the icons added after it are drawn over its right end.
            RelativeLayout.LayoutParams param = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            param.SetMargins(MarginSide, 0, 0, 0);
            param.AddRule(LayoutRules.AlignParentLeft);
            param.AddRule(LayoutRules.CenterVertical);

            _infoDownLabel = new Label(Context);
            _infoDownLabel.Id = Common.GetNextId();
            _infoDownLabel.SetBackgroundColor(Android.Graphics.Color.Transparent);
            _infoDownLabel.ForeColor = FormStyle.CurrentStyle.ForeColor;
            _infoDownLabel.TextAlign = Common.ContentAlignment.MiddleLeft;
            _infoDownLabel.LayoutParameters = param;
            AddView(_infoDownLabel);

            param = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            // The connection icon is the rightmost anchor that the other icons are positioned
            // from.
            param.SetMargins(0, 5 * MarginSide, 3 * MarginSide, 3 * MarginSide);
            param.AddRule(LayoutRules.AlignParentRight);
            param.AddRule(LayoutRules.CenterVertical);

            _connectedPictureBox = new ImageView(Context);
            _connectedPictureBox.Id = Common.GetNextId();
            _connectedPictureBox.SetScaleType(ImageView.ScaleType.FitCenter);
            _connectedPictureBox.SetAdjustViewBounds(false);
            _connectedPictureBox.LayoutParameters = param;
            AddView(_connectedPictureBox);

            param = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            param.SetMargins(0, 5 * MarginSide, (2 * MarginSide), 3 * MarginSide);
            // Each following icon's LeftOf rule points at the previous icon's Id, so that Id must
            // be assigned before the rule is built.
            param.AddRule(LayoutRules.LeftOf, _connectedPictureBox.Id);
            param.AddRule(LayoutRules.CenterVertical);

            _wifiPictureBox = new ImageView(Context);
            _wifiPictureBox.Id = Common.GetNextId();
            _wifiPictureBox.SetScaleType(ImageView.ScaleType.FitCenter);
            _wifiPictureBox.SetAdjustViewBounds(false);
            _wifiPictureBox.SetImageBitmap(_nowifi);
            _wifiPictureBox.LayoutParameters = param;
            AddView(_wifiPictureBox);
            
            param = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            param.SetMargins(0, 5 * MarginSide, (2 * MarginSide), 3 * MarginSide);
            param.AddRule(LayoutRules.LeftOf, _wifiPictureBox.Id);
            param.AddRule(LayoutRules.CenterVertical);

            _exchangePictureBox = new ImageView(Context);
            _exchangePictureBox.Id = Common.GetNextId();
            _exchangePictureBox.SetScaleType(ImageView.ScaleType.CenterCrop);
            _exchangePictureBox.SetAdjustViewBounds(false);
            _exchangePictureBox.LayoutParameters = param;
            _exchangePictureBox.Click += exchangePictureBox_Click;
            _exchangePictureBox.Focusable = false;
            AddView(_exchangePictureBox);

            param = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            param.SetMargins(0, 5 * MarginSide, (2 * MarginSide), 3 * MarginSide);
            param.AddRule(LayoutRules.LeftOf, _exchangePictureBox.Id);
            param.AddRule(LayoutRules.CenterVertical);

            _messagePictureBox = new ImageView(Context);
            _messagePictureBox.Id = Common.GetNextId();
            _messagePictureBox.SetScaleType(ImageView.ScaleType.FitCenter);
            _messagePictureBox.SetAdjustViewBounds(false);
            _messagePictureBox.Touch += messagePictureBox_Touch;
            _messagePictureBox.LayoutParameters = param;
            AddView(_messagePictureBox);

            param = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            param.SetMargins(0, 5 * MarginSide, (2 * MarginSide), 3 * MarginSide);
            param.AddRule(LayoutRules.LeftOf, _messagePictureBox.Id);
            param.AddRule(LayoutRules.CenterVertical);

            _rfidPictureBox = new ImageView(Context);
            _rfidPictureBox.Id = Common.GetNextId();
            _rfidPictureBox.SetScaleType(ImageView.ScaleType.FitCenter);
            _rfidPictureBox.SetAdjustViewBounds(false);
            _rfidPictureBox.Touch += _rfidPictureBox_Touch;
            _rfidPictureBox.LayoutParameters = param;
            // The RFID icon starts Gone. Because it is leftmost, showing or hiding it moves no
            // other icon.
            _rfidPictureBox.Visibility = ViewStates.Gone;
            AddView(_rfidPictureBox);

            InitWifiTimer();

            MessageCenter.Delivered += MessageCenter_Delivered;
            // Removing before adding keeps these two handlers from being stacked. The other
            // subscriptions in this block are added directly, and OnAttachedToWindow later makes
            // them unique.
            MainApp.OnlineChanged -= OnlineChanged;
            MainApp.OnlineChanged += OnlineChanged;
            MainApp.FolderBasedExchangeChanged -= OnlineChanged;
            MainApp.FolderBasedExchangeChanged += OnlineChanged;
            DataStorage.Started += exchanger_Started;
            DataStorage.Finished += exchanger_Ended;
            // Captures the exchanger current at construction; these subscriptions stay with that
            // object.
            _exchanger = AdvDataExchanger.CurrentExchanger;
            _exchanger.ExchangeStateChanged += exchanger_ExchangeStateChanged;
            _exchanger.Finished += exchanger_Ended;
            _exchanger.Aborted += exchanger_Ended;
            _exchanger.Started += exchanger_Started;
            MainApp.CurrentUserChanged += MainApp_CurrentUserChanged;
            UpdateBottomPanel();
        }

        #region RFID images
        private ImageView _rfidPictureBox;
        /// <summary>
        /// Only changes visibility, marshalled to the UI thread; level is not read.
        /// </summary>
        public void ShowRfidPicture(int level)
        {
            FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(delegate
            {
                _rfidPictureBox.Visibility = ViewStates.Visible;
            }), false);
        }
        public void HideRfidPicture()
        {
            FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(delegate
            {
                _rfidPictureBox.Visibility = ViewStates.Gone;
            }), false);
        }

        /// <summary>
        /// Reacts only to the Down action and marks it handled, so one tap raises one RFID click.
        /// </summary>
        private void _rfidPictureBox_Touch(object sender, TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                FormStack.OwnerForm.InvokeRfidClick();
                e.Handled = true;
            }
        }
        #endregion

        #region OnlineChanged handling
        private void OnlineChanged(object sender, EventArgs e)
        {
            UpdateConnectionState();
        }
        /// <summary>
        /// Folder-based exchange takes precedence: the home icon is shown whatever the Online value
        /// is.
        /// </summary>
        private void UpdateConnectionState()
        {
            if (MainApp.FolderBasedExchange)
            {
                FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(delegate
                {
                    _connectedPictureBox.SetImageResource(Resource.Drawable.home);
                }), false);
                return;
            }

            FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(delegate
            {
                _connectedPictureBox.SetImageResource(MainApp.Online ? Resource.Drawable.screen : Resource.Drawable.screen_red);
            }), false);
        }
        #endregion

        #region MessageCenter events
        private void MessageCenter_Delivered(object sender, EventArgs e)
        {
            UpdateMessagePicture();
        }
        private void messagePictureBox_Touch(object sender, TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                MessageCenter.ShowMessagesWindow();
                e.Handled = true;
            }
        }
        /// <summary>
        /// While messages are pending and the window is not shown, every delivery plays the sound
        /// and reopens the window, even if the user closed it earlier.
        /// </summary>
        public void UpdateMessagePicture()
        {
            if (MessageCenter.Messages.Count > 0 && !MessageCenter.MessagesViewFormShown)
            {
                AudioPlayer.PlayMessage();
                MessageCenter.ShowMessagesWindow();
            }

            UpdateMessagePictureOnly();
        }
        /// <summary>
        /// Holds the last image applied: 1 means the envelope and 0 means empty. Repeated calls
        /// with the same state post nothing; it starts at 0, matching the empty image.
        /// </summary>
        int isPicsetted = 0;
        public void UpdateMessagePictureOnly()
        {
            if (MessageCenter.Messages.Count > 0)
            {
                if (isPicsetted != 1)
                {
                    FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(delegate
                    {
                        _messagePictureBox.SetImageResource(Resource.Drawable.envelope);
                    }), false);
                    isPicsetted = 1;
                }
            }
            else
            {
                if (isPicsetted != 0)
                {
                    FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(delegate
                    {
                        _messagePictureBox.SetImageBitmap(null);
                    }), false);
                    isPicsetted = 0;
                }
            }
        }
        #endregion

        #region WiFi singal level showing 

        private System.Timers.Timer _timerWiFi;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, which is why the handler posts its
        /// result back to the view.
        /// </summary>
        private void InitWifiTimer()
        {
            _timerWiFi = new System.Timers.Timer();
            _timerWiFi.Elapsed += _timerWiFi_Elapsed;
            _timerWiFi.Interval = 3000;
            _timerWiFi.Start();
        }

        private void _timerWiFi_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Skips the work when there is no device or the bar is not visible.
            if (CommonDevice.Current == null) return;
            if (Visibility != ViewStates.Visible) return;

            int speed = CommonDevice.Current.NetworkInfo.SignalStrengthInDecibels;
            Bitmap picture;
            // The signal is read in decibels. For example -95 gives no Wi-Fi, -80 gives low, -70
            // gives medium, -60 gives good and -50 gives excellent. A reading of exactly 0 is
            // treated as no signal.
            if (speed == 0 || speed < -90)
            {
                picture = _nowifi;
            }
            else if (speed < -71)
            {
                picture = Lowwifi;
            }
            else if (speed < -67)
            {
                picture = Medwifi;
            }
            else if (speed < -57)
            {
                picture = Goodwifi;
            }
            else
            {
                picture = Exwifi;
            }
            _wifiPictureBox.Post(() => _wifiPictureBox.SetImageBitmap(picture));
        }

        #endregion

        void MainApp_CurrentUserChanged(object sender, EventArgs e)
        {
            UpdateDownLabel();
            UpdateConnectionState();
        }

        /// <summary>
        /// Every redraw request also refreshes the label and the message icon; base.Invalidate runs
        /// first.
        /// </summary>
        public override void Invalidate()
        {
            base.Invalidate();
            
            UpdateDownLabel();
            UpdateMessagePictureOnly();
        }

        /// <summary>
        /// Uses " " when nobody is logged in. The text is compared first, so an unchanged name
        /// posts nothing.
        /// </summary>
        private void UpdateDownLabel()
        {
            var newText = MainApp.CurrentUser != null
                ? MainApp.CurrentUser.Name
                : " ";
            if (_infoDownLabel.Text != newText)
            {

                FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(delegate
                {
                    _infoDownLabel.Font = FormStyle.CurrentStyle.NormalFont;
                    _infoDownLabel.Text = newText;
                }), false);
            }

        }

        #region Exchange status stuff

        ImageView _exchangePictureBox;
        private AdvDataExchanger _exchanger;
        /// <summary>
        /// In folder-based mode a click does nothing; otherwise it reopens the last progress form.
        /// </summary>
        void exchangePictureBox_Click(object sender, EventArgs e)
        {
            if (!MainApp.FolderBasedExchange)
                ProgressForm.ShowLast();
        }
        /// <summary>
        /// True only between an AdvDataExchanger start and its finish or abort. DataStorage events
        /// do not set it because their sender is a different type.
        /// </summary>
        bool _exchangerStarted = false;
        void exchanger_Started(object sender, EventArgs e)
        {
            // The spinning icon starts only when no exchanger run is marked active, so a
            // DataStorage start during a run does not restart the animation.
            if (!_exchangerStarted)
            {
                _exchangePictureBox.Post(() =>
                {
                    _exchangePictureBox.SetImageBitmap(Upd1Image);
                    _exchangePictureBox.Invalidate();
                    if (_rotateAnimation != null)
                        _exchangePictureBox.StartAnimation(_rotateAnimation);
                });
            }
            // Only an exchanger start clears the error flag left by an earlier run.
            if (sender is AdvDataExchanger)
            {
                _errorExchange = false;
                _exchangerStarted = true;
            }
        }

        internal void ClearExchangeImage()
        {
            _exchangePictureBox.Post(() =>
            {
                _exchangePictureBox.SetImageBitmap(null);
                _exchangePictureBox.Invalidate();
            });
        }

        bool _errorExchange = false;
        /// <summary>
        /// A DataStorage finish during an exchanger run changes nothing. Otherwise, after 100 ms,
        /// the handler stops the animation and shows the red icon or clears it. If an exchanger
        /// start arrives within that delay, the second check keeps the spinner going. For example,
        /// an aborted run that reported Error shows the red icon until the next exchanger start.
        /// </summary>
        void exchanger_Ended(object sender, EventArgs e)
        {
            if (sender is AdvDataExchanger)
                _exchangerStarted = false;

            if (!_exchangerStarted)
            {
                _exchangePictureBox.PostDelayed(() =>
                {
                    if (!_exchangerStarted)
                    {
                        _exchangePictureBox.ClearAnimation();
                        _exchangePictureBox.SetImageBitmap(_errorExchange ? ErrupdImage : null);
                        _exchangePictureBox.Invalidate();
                    }
                }, 100);
            }
        }

        /// <summary>
        /// True only when the active session has a document whose type name starts with
        /// "#clinternal".
        /// </summary>
        bool IsCurrentDocumentInternal()
        {
            bool result = false;
            ActionSession session = ActionSession.ActiveSession;
            if (session != null && session.Document != null)
            {
                result = session.Document.DocumentTypeName.StartsWith("#clinternal");
            }
            return result;
        }

        /// <summary>
        /// Reads the exchanger's LastStateEventArgs rather than e, and only ever sets the flag;
        /// exchanger_Started is what clears it.
        /// </summary>
        void exchanger_ExchangeStateChanged(object sender, ExchangeEventArgs e)
        {
            ExchangeEventArgs lastArgs = _exchanger.LastStateEventArgs;
            if (lastArgs != null && lastArgs.MessageState == ExchangeMessageState.Error)
            {
                _errorExchange = true;
            }
        }

        #endregion

        /// <summary>
        /// Also goes through UpdateMessagePicture, so it can play the message sound and open the
        /// messages window.
        /// </summary>
        public void UpdateBottomPanel()
        {
            UpdateConnectionState();
            UpdateDownLabel();
            UpdateMessagePicture();
        }

        /// <summary>
        /// Unsubscribes before subscribing, so a re-attach, or the subscriptions made in Init,
        /// never leave a handler attached twice; the Wi-Fi timer is restarted too.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            UnsubscribeAppEvents();
            MessageCenter.Delivered += MessageCenter_Delivered;
            MainApp.OnlineChanged += OnlineChanged;
            MainApp.FolderBasedExchangeChanged += OnlineChanged;
            DataStorage.Started += exchanger_Started;
            DataStorage.Finished += exchanger_Ended;
            _exchanger.ExchangeStateChanged += exchanger_ExchangeStateChanged;
            _exchanger.Finished += exchanger_Ended;
            _exchanger.Aborted += exchanger_Ended;
            _exchanger.Started += exchanger_Started;
            MainApp.CurrentUserChanged += MainApp_CurrentUserChanged;
            _timerWiFi.Start();
        }

        /// <summary>
        /// Stops the timer and drops every subscription, so a detached bar gets no updates until it
        /// is attached again.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            _timerWiFi.Stop();
            UnsubscribeAppEvents();
            base.OnDetachedFromWindow();
        }

        private void UnsubscribeAppEvents()
        {
            MessageCenter.Delivered -= MessageCenter_Delivered;
            MainApp.OnlineChanged -= OnlineChanged;
            MainApp.FolderBasedExchangeChanged -= OnlineChanged;
            DataStorage.Started -= exchanger_Started;
            DataStorage.Finished -= exchanger_Ended;
            _exchanger.ExchangeStateChanged -= exchanger_ExchangeStateChanged;
            _exchanger.Finished -= exchanger_Ended;
            _exchanger.Aborted -= exchanger_Ended;
            _exchanger.Started -= exchanger_Started;
            MainApp.CurrentUserChanged -= MainApp_CurrentUserChanged;
        }

        /// <summary>
        /// This override, HasFocusable and the constructor flags together keep the bar and its
        /// children out of focus navigation.
        /// </summary>
        [return: GeneratedEnum]
        public override ViewFocusability GetFocusable()
        {
            return ViewFocusability.NotFocusable;
        }

        public override bool HasFocusable
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true without calling base, so every key event stops here and none reaches the
        /// child views.
        /// </summary>
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            return true;
        }

        protected override void OnFocusChanged(
            bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
        }
    }
}
