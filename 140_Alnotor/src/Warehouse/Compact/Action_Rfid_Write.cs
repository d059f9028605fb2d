/*
 * Runs an RFID tag-write screen. On entry it parses and data-binds the write command, brings the
 * reader up, subscribes to the reader's state and write-result events, and hands the command to
 * the reader. If the reader is off, this happens on a long action with a polling wait; if it is
 * already on, it happens inline. While the reader reports ProcessingTags, a thread-pool loop
 * alternates two images until a ManualResetEventSlim is set. A write result stops that loop, shows
 * a success or error picture and finishes the action. Bitmaps come from a static holder that
 * decodes one picture at a time and keeps PNG bytes per resource.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms;
using MelleVia;
using System;
using System.Collections.Generic;
using System.Threading;
using static Alnotor.Warehouse.Compact.RfidSearchInfo;

namespace Alnotor.Warehouse.Compact
{
    public class RfidWriteActionImpl: RfidActionBaseImpl,  IRfidWriteActionImplementation
    {
        /// <summary>
        /// All durations are in milliseconds. Each result picture is held for one second by a
        /// sleeping thread. Each animation frame lasts 200 ms, so the two saving frames swap five
        /// times a second.
        /// </summary>
        const int SUCCESS_IMAGE_SHOWING_DURATION = 1000;
        const int ERROR_IMAGE_SHOWING_DURATION = 1000;
        const int RFID_WRITING_ANIMATION_FRAME_DURATION = 200;

        StringCollection readedTags = new StringCollection();
        /// <summary>
        /// The same key object is passed to WaitMessage.Show and WaitMessage.Hide, pairing the hide
        /// with the show.
        /// </summary>
        object waitobj = new object();
        /// <summary>
        /// Guards clearing infoLabel in DisposeInternalResources.
        /// </summary>
        object _lockInternalResources = new object();

        public RfidWriteActionImpl()
        {
        }

        #region Published properties

        /// <summary>
        /// Флаг, указывающий, что мы должны начать запись сразу же при входжении в форму
        /// </summary>
        public bool StartImmediately { get; set; }

        /// <summary>
        /// Текс сообщения при попытке успешной записи
        /// </summary>
        public string OnWriteFailed { get; set; }

        /// <summary>
        /// Флаг, указывающий, что мы должны проигрывать звук при некорректном завершении записи
        /// </summary>
        public bool PlayErrorSound { get; set; }

        /// <summary>
        /// Флаг, указывающий, что мы должны проигрывать звук при удачной записи
        /// </summary>
        public bool PlaySuccessSound { get; set; }

        #endregion


        #region RFID RW

        void InitCommand()
        {
        }

        /// <summary>
        /// Has two paths. When the reader is off, the setup runs inside RunLongAction behind a wait
        /// message, and its finally block starts working and restarts the timer even after a
        /// failure. When the reader is already on, the same steps run inline, without Initialize
        /// and without waiting for power-on.
        /// </summary>
        protected override void InitReader()
        {
            // Инициализируем RFID читатель
            if (!RfidReader.IsTurnedOn)
                RunLongAction(delegate
                {
                    // Set by an exception or by the power-on wait timing out. It decides both
                    // whether WriteTags is called and whether the error balloon appears.
                    bool error = false;
                    RfidWriteCommand writeCommand = null;
                    try
                    {
                        WaitMessage.Show(LR.Get("...Initializing RFID reader..."), waitobj);

                        // Parsing and binding come before the reader starts. A parse failure or a
                        // command of another type lands in the catch, leaving writeCommand null,
                        // so no write is issued.
                        writeCommand = (RfidWriteCommand)RFID.RfidCommand.Parse(this.RfidCommand);
                        writeCommand.DataBind();

                        RfidReader.Initialize();
                        RfidReader.Enabled = true;
                        RfidReader.TurnOn();
                        SetReaderPower();
                        RfidReader.OnEnterRfidAction();
                        SetRfidDefaultIcon();

                        // Removing before adding keeps at most one subscription of each handler,
                        // even when the screen is entered repeatedly.
                        RemoveEventHandlers();
                        AddEventHandlers();

                        // Polls IsTurnedOn every 500 ms and adds 500 to trays each time. The check
                        // runs before the sleep, so trays first exceeds 15000 after 31 sleeps
                        // (about 15.5 s), and then the wait gives up with an error.
                        int trays = 0;
                        while (!RfidReader.IsTurnedOn)
                        {
                            if (trays > 15000)
                            {
                                error = true;
                                break;
                            }
                            System.Threading.Thread.Sleep(500);
                            trays += 500;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Write("RFID init failed!", e);
                        error = true;
                    }
                    finally
                    {
                        // Runs whether or not initialization succeeded, so the screen still enters
                        // its working state and its timer runs after a failure.
                        StartWorking();
                        RestartTimer();

                        if (!error && writeCommand != null)
                            RfidReader.WriteTags(writeCommand, StartImmediately);
                        WaitMessage.Hide(waitobj);
                    }
                    // The balloon is shown only after the finally block, once the wait message is
                    // already hidden.
                    if (error)
                        Baloon.ShowErrorAnyway(LR.Get("Error enabling RFID tag reading! For details, view errors.log"));
                });
            // Устройство уже включено, возможно, другой экран уже его инициализировал
            else
            {
                // Exceptions from parsing or binding here are not caught in this method and
                // propagate to its caller.
                var writeCommand = (RfidWriteCommand)RFID.RfidCommand.Parse(this.RfidCommand);
                writeCommand.DataBind();

                RfidReader.Enabled = true;
                RfidReader.TurnOn();
                SetReaderPower();
                RfidReader.OnEnterRfidAction();
                SetRfidDefaultIcon(); // устанавливаем такой же иконку как в RFID чтении=

                RemoveEventHandlers();
                AddEventHandlers();

                StartWorking();
                RestartTimer();
                RfidReader.WriteTags(writeCommand, StartImmediately);
            }
        }

        /// <summary>
        /// Controls are built before InitReader. Rfid_StateChanged ignores events while infoLabel
        /// is null, and the animation needs aniImage to exist.
        /// </summary>
        protected override void BeginImpl(bool repeatedly)
        {
            SetControls();
            LocateControls();
            LoadSettings();
            
            InitReader();
        }

        #endregion

        void TagError(string errorMessage)
        {
            Baloon.ShowError(errorMessage, this.Session);
        }

        void TagSuccess()
        {
            if (PlaySuccessSound)
                AudioPlayer.PlayCell();

            OnFinished();
        }

        #region AfterInit, BeforeRemove

        /// <summary>
        /// HidePower always runs. The rest runs only on a permanent leave: the transmit power is
        /// stored back into the session, controls and bitmaps are released, the reader is told of
        /// the exit, and it is switched off.
        /// </summary>
        public override void BeforeLeave(bool temporarily)
        {
            HidePower();
            // Дополнительно выключаем RFID (но только если это не временный уход со страницы, например, полезть в настройки
            if (!temporarily)
            {
                // Only a value wrapped in braces is treated as a template name. Any failure while
                // storing it is swallowed, so leaving still proceeds.
                if (!string.IsNullOrEmpty(PowerValue) && PowerValue.StartsWith("{") && PowerValue.EndsWith("}"))
                    try
                    {
                        Session.SetTemplateValue(PowerValue, RfidReader.TxPower, out _);
                    }
                    catch
                    { }
                RemoveControls();

                RfidReader.OnLeaveRfidAction();

                RfidReader.TurnOff();
            }

        }

        /// <summary>
        /// Only drops the label reference under the lock; the views themselves are removed in
        /// RemoveControls.
        /// </summary>
        protected override void DisposeInternalResources()
        {
            lock (_lockInternalResources)
            {
                infoLabel = null;
            }
        }

        #endregion

        #region UI elements


        /// <summary>
        /// Both views are created together in SetControls and set to null in RemoveControls. The
        /// handlers below test them for null before touching the screen.
        /// </summary>
        Label infoLabel;
        ImageView aniImage;

        /// <summary>
        /// КЭШ ресурсов, состоящих из одного битмапа (а не из анимации) - когда больше не нужны - ошибки не было, если каждый раз рисуем бит-мапы, то как GC ни убирает их пямять все равно течет, 
        /// такая схема работает без ошибок
        /// Если же мы рисуем drawables из них - зависания не будет, но анимация ломается и тормозит, нужно форсить очищение памяти, из-за этого до такого полного отключения от биимапов не доходит
        /// </summary>
        static ResourceBitmapCollectionHolderOneUse _picHolder;


        /// <summary>
        /// The bitmap getters dereference _picHolder without a null check, so this must run first,
        /// as SetControls does.
        /// </summary>
        static void LoadBmp()
        {
            if (_picHolder == null)
                _picHolder = new ResourceBitmapCollectionHolderOneUse();
        }

        /// <summary>
        /// After this, the next LoadBmp builds a fresh holder with an empty byte cache.
        /// </summary>
        static void RemoveBmp()
        {
            if (_picHolder != null)
            {
                _picHolder.Dispose();
                _picHolder = null;
            }
        }

        /// <summary>
        /// Each getter goes through the holder, which keeps one decoded Bitmap at a time.
        /// Requesting a different resource disposes the Bitmap it returned before.
        /// </summary>
        static Bitmap saving1 { get { return _picHolder.Get(Resource.Drawable.rfidSaving1); } }
        static Bitmap saving2 { get { return _picHolder.Get(Resource.Drawable.rfidSaving2); } }
        static Bitmap saved { get { return _picHolder.Get(Resource.Drawable.rfidSaved); } }
        static Bitmap saved_err { get { return _picHolder.Get(Resource.Drawable.rfidSaveError); } }

        BitmapDrawable saving1Drawable;
        BitmapDrawable saving2Drawable;
        /// <summary>
        /// Each drawable is built once and then cached, so the animation swaps between the same two
        /// objects. Both are disposed and cleared in RemoveControls.
        /// </summary>
        BitmapDrawable Saving1Drawable { get { if (saving1Drawable == null) saving1Drawable = new BitmapDrawable(saving1); return saving1Drawable; } }
        BitmapDrawable Saving2Drawable { get { if (saving2Drawable == null) saving2Drawable = new BitmapDrawable(saving2); return saving2Drawable; } }

        static TransitionDrawable transission;
        /// <summary>
        /// Views are created only while infoLabel is null. Later calls just show them again, clear
        /// the animation stop signal and end flag, and put the first saving frame back.
        /// </summary>
        void SetControls()
        {
            // Отображаем фоновую картинку для этого режима
            LoadBmp();
            if (infoLabel == null)
            {
                infoLabel = new Label(Common.Context);
                infoLabel.Id = Common.GetNextId();
                infoLabel.Font = FormStyle.CurrentStyle.BiggerFont;
                RelativeLayout.LayoutParams ParamsLabel = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
                ParamsLabel.AddRule(LayoutRules.AlignParentTop);
                this.AddControl(infoLabel, ParamsLabel);

                aniImage = new ImageView(Common.Context);
                aniImage.Id = Common.GetNextId();
                RelativeLayout.LayoutParams ParamsImage = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
                // The image is anchored under the label by the label's id, so the label must
                // receive its id before this rule is added.
                ParamsImage.AddRule(LayoutRules.Below, infoLabel.Id);
                this.AddControl(aniImage, ParamsImage);
            }
            infoLabel.Visible = true;

            if (aniImage != null)
            {
                // Clears a stop signal left set by an earlier write, so a new animation loop can
                // run.
                _animationStoppedEvent.Reset();
                _endAnimation = false;
                aniImage.Visibility = ViewStates.Visible;
                var bmp = Saving1Drawable;
                if (bmp != null)
                    aniImage.SetImageDrawable(bmp);
            }

            // Unsubscribing first keeps exactly one GotFocus subscription across repeated calls.
            Flow.GotFocus -= Flow_GotFocus;
            Flow.GotFocus += Flow_GotFocus;
        }

        /// <summary>
        /// Undoes SetControls in this order: event handlers, views, the shared bitmap holder and
        /// the two cached drawables, then the base class's controls.
        /// </summary>
        protected override void RemoveControls()
        {
            RemoveEventHandlers();
            if (Flow != null)
                Flow.GotFocus -= Flow_GotFocus;

            if (infoLabel != null)
            {
                infoLabel.Visible = false;
                if (Flow != null)
                    Flow.RemoveView(infoLabel);
                infoLabel = null;
            }

            // Убираем картинку с анимацией
            if (aniImage != null)
            {
                aniImage.Visibility = ViewStates.Gone;
                aniImage.SetImageDrawable(null);
                if (Flow != null)
                    Flow.RemoveView(aniImage);
                aniImage = null; // важно иметь одну и ту же картинку, иначе нет освобождения памяти
            }

            // Disposing the holder frees the current decoded bitmap and the PNG byte cache. The
            // drawables built from those bitmaps are disposed right after.
            RemoveBmp();
            if (saving1Drawable != null)
            {
                saving1Drawable.Dispose();
                saving1Drawable = null;
            }
            if (saving2Drawable != null)
            {
                saving2Drawable.Dispose();
                saving2Drawable = null;
            }

            base.RemoveControls();
        }

        /// <summary>
        /// Each subscription has a matching unsubscription in RemoveEventHandlers. Nothing is
        /// attached while RfidReader is null.
        /// </summary>
        protected override void AddEventHandlers()
        {
            if (RfidReader != null)
            {
                RfidReader.StateChanged += this.Rfid_StateChanged;
                RfidReader.SuccessfulWrite += this.Rfid_SuccessfulWrite;
                RfidReader.FailedWrite += this.Rfid_FailedWrite;
            }
        }

        protected override void RemoveEventHandlers()
        {
            if (RfidReader != null)
            {
                RfidReader.StateChanged -= this.Rfid_StateChanged;
                RfidReader.SuccessfulWrite -= this.Rfid_SuccessfulWrite;
                RfidReader.FailedWrite -= this.Rfid_FailedWrite;
            }
        }

        /// <summary>
        /// ProcessingTags starts the frame animation. Any other state signals the animation to stop
        /// and refreshes the footer.
        /// </summary>
        protected override void Rfid_StateChanged(object sender, EventArgs e)
        {
            // Может возникать сбивание с толку когда смена состояния (синхронизация) может проихойти до создания нагнрвавших форм
            if (infoLabel == null)
                return;
            LocateControls();
            if (RfidReader != null && RfidReader.State == RfidReaderState.ProcessingTags)
                StartAnimationAndShow();
            else
            {
                StopAnimationAndHide();
                UpdateFooter();
            }
        }
        #endregion

        #region RFID-событие удачного и неудачного чтения метки, поиск по RSSI, итд

        /// <summary>
        /// True from the moment Animate claims the worker until that worker finishes. A second
        /// Animate call returns while it is set.
        /// </summary>
        bool _isAnimating;

        /// <summary>
        /// A write result sets this flag so the finishing worker does not put the first saving
        /// frame back over the result picture.
        /// </summary>
        bool _endAnimation;
        /// <summary>
        /// _endAnimation is set before the stop signal, so the worker skips restoring frame one
        /// when it wakes. The success picture is then started, and OnFinished is dispatched through
        /// FormStack.InvokeIfNeeded.
        /// </summary>
        void Rfid_SuccessfulWrite(object sender, RfidSuccessEventArgs e)
        {
            _endAnimation = true;
            StopAnimationAndHide(); // если идет анимация, но уже все готово - сообщение об ошибке продублируется, это плохо
            if (PlaySuccessSound)
                AudioPlayer.PlayCell();

            ShowSuccess();
            FormStack.InvokeIfNeeded(
            delegate
            {
                OnFinished();
            });
        }

        /// <summary>
        /// Uses the same stop sequence as a successful write, then takes the error path.
        /// </summary>
        void Rfid_FailedWrite(object sender, RfidFailEventArgs e)
        {
            _endAnimation = true;
            StopAnimationAndHide(); // если идет анимация, но уже все готово - сообщение об ошибке продублируется, это плохо
            FinishWithError(e.Error);
        }

        /// <summary>
        /// With an exception, its message is shown in a balloon. Without one, only the optional
        /// error sound plays. After the error picture, OnFinished receives OnWriteFailed and false
        /// when that text is set; otherwise it is called with no arguments.
        /// </summary>
        void FinishWithError(Exception e)
        {
            if (e != null)
                Baloon.ShowError(e.Message);
            else
            {
                if (PlayErrorSound)
                    AudioPlayer.PlayError();
            }

            ShowError();
            FormStack.InvokeIfNeeded(delegate
            {
                if (!string.IsNullOrEmpty(OnWriteFailed))
                    OnFinished(OnWriteFailed, false);
                else
                    OnFinished();
            });
        }


        #endregion

        #region Manipulating led and power

        /// <summary>
        /// Keys the base class already handled are ignored. Otherwise the down-power key, 4 or
        /// D-pad left lowers the power, and the up-power key, 6 or D-pad right raises it. Each call
        /// passes 1000 and marks the key handled.
        /// </summary>
        public override void ProcessKey(View.KeyEventArgs e)
        {
            base.ProcessKey(e);

            if (e.Handled)
                return;

            if (RfidReader == null)
                return;


            if (e.KeyCode == downPowerKey
                || e.KeyCode == Keycode.Num4
              
               || e.KeyCode == Keycode.DpadLeft)
            {
                DownPower(1000);
                e.Handled = true;
            }
            else
            if (e.KeyCode == upPowerKey
                        || e.KeyCode == Keycode.Num6
               
              || e.KeyCode == Keycode.DpadRight)
            {
                UpPower(1000);
                e.Handled = true;
            }
        }
        #endregion

        #region Working with background image of scanning state

        /// <summary>
        /// Флаг, указывающий, что нужно остановить анимацию процесса записи метки
        /// </summary>
        readonly ManualResetEventSlim _animationStoppedEvent = new ManualResetEventSlim();
        /// <summary>
        /// Guards only the check-and-set of _isAnimating, so two callers cannot both claim the
        /// worker.
        /// </summary>
        readonly object _animationLock = new object();

        /// <summary>
        /// Only sets the event. The worker's 200 ms wait returns at once, so the loop ends within
        /// one iteration. Does nothing once the views are gone.
        /// </summary>
        void StopAnimationAndHide()
        {
            if (aniImage != null)
            {
                _animationStoppedEvent.Set();
            }
        }

        /// <summary>
        /// Начинает анимацию на форме с отображением двух картинок
        /// </summary>
        void Animate()
        {
            // The reset happens before the running check, so a repeated call also withdraws a stop
            // signal that a running worker has not yet seen.
            _animationStoppedEvent.Reset();
            _endAnimation = false;
            lock (_animationLock)
            {
                if (_isAnimating) // два потока быть не может 
                    return;
                _isAnimating = true;
            }
            // Each pass posts the current frame to the UI thread, then waits up to 200 ms on the
            // stop event. A set event breaks out at once; otherwise the frame flips. For example,
            // frames go 1, 2, 1, 2 at 0, 200, 400 and 600 ms until a stop.
            ThreadPool.QueueUserWorkItem(
            (x) =>
            {
                bool one = true;
                while (!_animationStoppedEvent.IsSet)
                {
                    // Ставим необходимую кратинку
                    FormStack.InvokeIfNeeded(
                    delegate
                    {
                        if (aniImage != null)
                        {
                            // важно использовать только два пикчера, иначе кидает между ними во время плавной смены, заметная разница на сяоме
                            var bmp = one? Saving1Drawable:Saving2Drawable ;
                            if (bmp != null)
                                aniImage.SetImageDrawable(bmp);
                        }
                    });
                    if (_animationStoppedEvent.Wait(RFID_WRITING_ANIMATION_FRAME_DURATION))
                        break;
                    one = !one;
                }
                // Without a write result, the first saving frame is restored, as long as its
                // drawable still exists.
                if (!_endAnimation)
                {
                    FormStack.InvokeIfNeeded(
                    delegate
                    {
                        if (aniImage != null && saving1Drawable != null)
                            aniImage.SetImageDrawable(Saving1Drawable);
                    });
                }
                    // Cleared outside the lock after the last frame is posted. This lets the next
                    // Animate start a new worker.
                    _isAnimating = false;
            });
        }

        /// <summary>
        /// Sets a new drawable from the saved bitmap on the UI thread. The delegate then sleeps
        /// SUCCESS_IMAGE_SHOWING_DURATION, holding the picture for one second.
        /// </summary>
        void ShowSuccess()
        {
            if (aniImage != null)
                RunThreadWait(delegate
                {
                    FormStack.InvokeIfNeeded(delegate
                    {
                        aniImage.SetImageDrawable(new BitmapDrawable(saved));
                    });

                    System.Threading.Thread.Sleep(SUCCESS_IMAGE_SHOWING_DURATION);
                });
        }

        /// <summary>
        /// Works like ShowSuccess, using the error bitmap and ERROR_IMAGE_SHOWING_DURATION.
        /// </summary>
        void ShowError()
        {
            if (aniImage != null)
                RunThreadWait(delegate
                {
                    FormStack.InvokeIfNeeded(delegate
                    {
                        aniImage.SetImageDrawable(new BitmapDrawable(saved_err));
                    });

                    System.Threading.Thread.Sleep(ERROR_IMAGE_SHOWING_DURATION);
                });
        }

        /// <summary>
        /// Makes the image visible before the loop starts; without views, nothing starts.
        /// </summary>
        void StartAnimationAndShow()
        {
            if (aniImage != null)
            {
                aniImage.Visibility = ViewStates.Visible;
                this.Animate();
            }
        }

        
        #endregion

        private void Flow_GotFocus(object sender, EventArgs e)
        {
        }

        delegate void TagErrorDelegate(string errorMessage);
    }

    /// <summary>
    /// Холдер ресурсов с картинками с жесткой привязкой к одному конкретному ресурсу (мы грузим дорогие для памяти ресурсы и меняем их на анимации, то есть будет замедляться, да еще и текст будет мигать)
    /// Для этого фулл отключение от битмапов (обнуление переменных) дает прирост примерно 10-15 мегабайт памяти - но чтобы это работало - надо каждый раз
    /// ставить новый рисунок - тогда память отлично чистится
    /// Если мы выносим синхронно тейк пикчер и наполнение дрейблов и сразу убираем битмапы - работает очень стабильно и не требует лишения создания раздуваний памяти GC
    /// без проблем
    /// 
    /// </summary>
    public class ResourceBitmapCollectionHolderOneUse:IDisposable
    {
        /// <summary>
        /// Asking for the same id twice in a row returns the cached Bitmap. Otherwise the current
        /// one is freed, and the new one is decoded from resources the first time, when its PNG
        /// bytes are also stored. Later requests decode from those bytes. Example: requests A, B, A
        /// decode A from resources, then B from resources, then A from stored bytes.
        /// </summary>
        public Bitmap Get(int resourceId)
        {
            try
            {
                if (_currentPicId == resourceId)
                    return _currentPic;
                this.FreePic();
                if (!_pics.ContainsKey(resourceId))
                {
                    _currentPic = BitmapFactory.DecodeResource(Common.Context.Resources, resourceId);
   
                    using (var stream = new System.IO.MemoryStream())
                    {
                        // PNG is lossless, so the stored bytes decode back to the same pixels.
                        _currentPic.Compress(Bitmap.CompressFormat.Png, 100, stream);
                        stream.Position = 0;
                        var buffer = new byte[stream.Length];
                        stream.Read(buffer, 0, buffer.Length);
                        _pics[resourceId] = buffer;
                    }
                    _currentPicId = resourceId;
                    return _currentPic;
 
                }
                _currentPic = BitmapFactory.DecodeByteArray(_pics[resourceId], 0, _pics[resourceId].Length);
                _currentPicId = resourceId;
                return _currentPic;
            }
            catch (Exception e)
            {
                // On any failure, the error is logged, the current bitmap is freed and a 1x1 ARGB
                // bitmap is returned, so callers still receive a Bitmap.
                Log.Write(LR.Get("Image receiving error") + resourceId, e, Log.LogType.Server);
                FreePic();
                _currentPic = Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888);
                return _currentPic;
            }
        }

        /// <summary>
        /// Get refills both the byte cache and the current bitmap, so the holder can still be used
        /// after this call.
        /// </summary>
        public void Dispose()
        {
            _pics.Clear();
            FreePic();
        }

        private Dictionary<int, byte[]> _pics = new Dictionary<int, byte[]>();
        private Bitmap _currentPic;
        /// <summary>
        /// -1 means no bitmap is current, so the first Get always decodes.
        /// </summary>
        int _currentPicId = -1;

        /// <summary>
        /// Errors from Dispose are swallowed, but both fields are reset either way, so the next Get
        /// decodes afresh.
        /// </summary>
        private void FreePic()
        {
            try
            {
                if (_currentPic != null)
                    _currentPic.Dispose();
            }
            catch { }
            _currentPic = null;
            _currentPicId = -1;
        }
    }
}
