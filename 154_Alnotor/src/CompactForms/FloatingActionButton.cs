/*
 * Wraps a Material floating action button that is added to a form layout, keeps every wrapper in
 * static registries by id, and stores dragged positions in a SQLite file. Create builds the view
 * and places it in a right-hand slot above a given view. Show picks the slot, restores any saved
 * position and shows the button. A nested touch listener turns a long press into drag mode: one
 * release saves the drop point, and the next release returns the button and deletes the saved
 * point. A plain tap raises FloatingButtonClick. Positions are keyed by the button id plus the
 * current form id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Animation;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Mono.Data.Sqlite;
using static Android.Views.View;
using MaterialFab = Google.Android.Material.FloatingActionButton.FloatingActionButton;


namespace Alnotor.CompactForms
{
    /// <summary>
    /// Derives from the Material visibility listener so that Show can pass itself to fab.Show and
    /// receive OnShown and OnHidden.
    /// </summary>
    public class FloatingActionButton : MaterialFab.OnVisibilityChangedListener
    {
        protected FloatingActionButton() { }
        /// <summary>
        /// Registers the new wrapper under its id and in the ordered list. A repeated id replaces
        /// the dictionary entry, while both objects stay in the list that GetFreeSlot counts.
        /// </summary>
        public FloatingActionButton(string id) : this()
        {            
            Id = id;
            allButtons[id] = this;
            allButtonsList.Add(this);
        }
        private InternalListener listener;        

        /// <summary>
        /// These static registries are shared by all forms. They are declared above dflt because
        /// static fields initialize in textual order, and dflt's constructor writes to both.
        /// </summary>
        private static Dictionary<string, FloatingActionButton> allButtons = new Dictionary<string, FloatingActionButton>();
        private static List<FloatingActionButton> allButtonsList = new List<FloatingActionButton>();
        /// <summary>
        /// Created together with the type, but it has no view until Create is called on it.
        /// </summary>
        private static readonly FloatingActionButton dflt = new FloatingActionButton("scanOp");
        /// <summary>
        /// Created lazily on the first NewOp access; GetFreeSlot always gives it slot 1.
        /// </summary>
        private static FloatingActionButton newOp = null; 

        private MaterialFab fab;       

        private RelativeLayout.LayoutParams layoutParams;
        private int xOriginal;

        private int m = 1;

        /// <summary>
        /// These keep the below-view id and sucker resource from the first Create call, so Get can
        /// build later buttons the same way. A value of -1 means no Create has run yet.
        /// </summary>
        private static int dflt_belowViewid = -1;
        private static int dflt_suckerResId = -1;
        public static FloatingActionButton Default { get { return dflt; } }
        public static FloatingActionButton NewOp
        {
            get
            {
                if (newOp == null)
                {
                    newOp = new FloatingActionButton("newOp");
                }
                
                return newOp;
            }
        }
        public static string DbDirectory { get; set; }
        public string Id { get; private set; }
        public object Tag { get; set; }
        public bool Visible { get; private set; }

        private Thread delayShow;

        private Drawable floatingButtonDrw;
        private Color customBackgroundColor;
        private ColorStateList oldBackgroundTint;

        /// <summary>
        /// Key for stored positions: the id, plus an underscore and the current form id when there
        /// is one. For example, id newOp on a form with id Orders gives newOp_Orders; with no form
        /// it gives just newOp.
        /// </summary>
        internal string SaveId
        {
            get
            {
                string formname = string.Empty;
                var form = FormStack.Current;
                if (form != null)
                {
                    formname = form.FormId;
                }

                if (!string.IsNullOrEmpty(formname))
                {
                    formname = "_" + formname;
                }

                return Id + formname;
            }
        }
        /// <summary>
        /// Returns the registered wrapper for the id, or makes a new one on the owner form's main
        /// layout using the defaults from the first Create. If Create fails, the error is logged
        /// and the wrapper is still returned without a view, so its null-checked members do
        /// nothing.
        /// </summary>
        public static FloatingActionButton Get(string id)
        {
            if (allButtons.ContainsKey(id))
            {
                return allButtons[id];
            }
            else
            {
                var fab = new FloatingActionButton(id);
                try
                {
                    fab.Create(FormStack.OwnerForm, FormStack.OwnerForm.LayoutMain, dflt_belowViewid, dflt_suckerResId);
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                }
                return fab;
            }
        }

        public override void OnHidden(MaterialFab fab)
        {
            base.OnHidden(fab);
        }

        /// <summary>
        /// Sets the translation, not an absolute position. Create must have run first, since fab is
        /// not checked here.
        /// </summary>
        public void ChangeVerticalPosition(int yPosition)
        {
            fab.TranslationY = yPosition;
        }

        /// <summary>
        /// Shows the view. When a saved position exists for SaveId, it is applied once the view is
        /// actually on screen.
        /// </summary>
        private void Move(MaterialFab fab)
        {
            if (fab != null)
            {
                var ret = GetPositionForAction(SaveId, "");

                if (ret != null)
                {
                    // Polls every 50 ms on a worker thread until the view reports IsShown. The
                    // position is then applied on the UI thread, and SetPendingUp makes the next
                    // drag release return the button instead of saving it.
                    Task.Factory.StartNew(() =>
                    {
                        while (true)
                        {
                            if (fab.IsShown)
                            {
                                FormStack.InvokeIfNeeded(() => {
                                    fab.SetX(ret.X);
                                    fab.SetY(ret.Y);
                                });
                                listener.SetPendingUp();
                                break;                                
                            }
                            Thread.Sleep(50);
                        }
                    }
                    );
                }

                fab.Show();
                Visible = true;
            }
        }

        public override void OnShown(MaterialFab fab)
        {
            base.OnShown(fab);
        }

        /// <summary>
        /// Handles touch and long click for one button view. A long press enlarges the view and
        /// enables dragging; each release then saves or clears the dragged position, or counts as a
        /// tap.
        /// </summary>
        private class InternalListener : Java.Lang.Object, IOnTouchListener, IOnLongClickListener
        {
            public InternalListener(FloatingActionButton parentButton, View view, int suckerResId)
            {
                this.parentButton = parentButton;
                this.suckerResOut = suckerResId;
                parentView = view;

                view.SetOnLongClickListener(this);
                view.SetOnTouchListener(this);
            }


            /// <summary>
            /// Set on a tap release and cleared on each Down, so OnLongClick ignores the gesture
            /// once a tap has been released.
            /// </summary>
            bool raising;

            View parentView;
            int suckerResOut;
            FloatingActionButton parentButton;

            AnimatorSet anim;
            ObjectAnimator scale;

            /// <summary>
            /// Offset from the finger's raw screen point to the view position, taken on Down, so
            /// dragging keeps the grip point under the finger.
            /// </summary>
            private float dX;
            private float dY;

            private float mainX;
            private float mainY;

            /// <summary>
            /// Last touch point in view-local coordinates. OnLongClick and the tap check test
            /// whether it still lies inside the view.
            /// </summary>
            private float deltaX;
            private float deltaY;

            TimeSpan constSpan = new TimeSpan(0, 0, 2);
            PointF lastMovedPoint;

            /// <summary>
            /// Alternates between drag releases. False means the next release saves the position;
            /// true means it returns the button home and deletes the saved rows.
            /// </summary>
            private bool cancelPendingUp = false;

            DateTime lastMoveTime;
            bool movingFabState = false;

            /// <summary>
            /// Forward enlarges the view from 1 to 1.5 times over 300 ms; reverse shrinks it back.
            /// </summary>
            void Animate(bool reverse = false)
            {
                GetAnimation(reverse).Start();
            }

            /// <summary>
            /// Builds a new set for the forward direction; when a set already exists, reverse
            /// replaces it with a new set holding the shrinking animation.
            /// </summary>
            AnimatorSet GetAnimation(bool reverse = false)
            {
                if (anim == null || !reverse)
                {
                    var animScaleX = PropertyValuesHolder.OfFloat("ScaleX", 1f, 1.5f);
                    var animScaleY = PropertyValuesHolder.OfFloat("ScaleY", 1f, 1.5f);
                    this.scale = ObjectAnimator.OfPropertyValuesHolder(parentView, new PropertyValuesHolder[] { animScaleX, animScaleY });

                    var set = new AnimatorSet();
                    set.SetDuration(300);
                    anim = set;
                    anim.Play(scale);
                }
                else
                {
                    anim.Cancel();
                    anim = new AnimatorSet();
                    anim.SetDuration(300);

                    var animScaleX = PropertyValuesHolder.OfFloat("ScaleX", 1.5f, 1f);
                    var animScaleY = PropertyValuesHolder.OfFloat("ScaleY", 1.5f, 1f);
                    this.scale = ObjectAnimator.OfPropertyValuesHolder(parentView, new PropertyValuesHolder[] { animScaleX, animScaleY });
                    anim.Play(scale);
                }

                return anim;
            }

            public bool OnLongClick(View v)
            {
                if (v == parentView && !raising)
                {
                    // The rectangle is in parent coordinates and the point is Left and Top plus
                    // the local offset. So this is true when the last touch lies within the view's
                    // width and height.
                    if (new Android.Graphics.RectF(v.Left, v.Top, v.Right, v.Bottom).Contains(v.Left + deltaX, v.Top + deltaY))
                    {
                        Animate(false);
                        // From here, Move events drag the view until the next Up.
                        movingFabState = true;

                        // Returning true marks the long click as consumed.
                        return true;
                    }
                    else
                    {

                        return false;
                    }
                }

                return false;
            }

            public void SetPendingUp()
            {
                cancelPendingUp = true;
            }

            /// <summary>
            /// Animating the translation to zero puts the view back at its laid-out position,
            /// undoing any SetX or SetY applied by dragging or by Move.
            /// </summary>
            internal void ReturnFab()
            {
                AnimateMoving(0, 0);
                Console.WriteLine("ReturnFab");
            }

            /// <summary>
            /// Turns an absolute target into its difference from the current position and passes
            /// that difference to AnimateMoving as the translation target.
            /// </summary>
            public void AnimateMovingOffset(int x, int y)
            {
                var currentX = (int)parentView.GetX();
                var currentY = (int)parentView.GetY();
                AnimateMoving(x - currentX, y - currentY);
            }

            /// <summary>
            /// Animates translationX and translationY together to the given values, with an elastic
            /// ease-out over 1200 ms.
            /// </summary>
            public void AnimateMoving(int x = 0, int y = 0)
            {
                TimeSpan end = new TimeSpan(0, 0, 0, 0, 1200);

                var animatorSet = new NineOldAndroids.Animation.AnimatorSet();

                animatorSet.PlayTogether(

                    AndroidEasingFunctions.Glider.Glide(AndroidEasingFunctions.Skill.ElasticEaseOut, (float)end.TotalMilliseconds, NineOldAndroids.Animation.ObjectAnimator.OfFloat(
                       parentView, "translationY", y)
                    ),
                    AndroidEasingFunctions.Glider.Glide(AndroidEasingFunctions.Skill.ElasticEaseOut, (float)end.TotalMilliseconds, NineOldAndroids.Animation.ObjectAnimator.OfFloat(
                      parentView, "translationX", x)
                    ));

                animatorSet.SetDuration((long)end.TotalMilliseconds);
                animatorSet.Start();
            }

            public bool OnTouch(View v, MotionEvent e)
            {
                switch (e.ActionMasked)
                {
                    // Down resets the tap state and records the start position. Returning false
                    // lets the view's own handling run, and that handling is what detects the long
                    // click.
                    case MotionEventActions.Down:
                        raising = false;
                        mainX = v.GetX();
                        mainY = v.GetY();
                        // For example, a view at x 300 touched at raw x 320 gives dX -20; when the
                        // finger reaches raw x 400, the view moves to 380.
                        dX = mainX - e.RawX;
                        dY = mainY - e.RawY;
                        deltaX = e.GetX();
                        deltaY = e.GetY();
                        return false;
                    case MotionEventActions.Move:

                        // The view moves only after a long press has entered drag mode; otherwise
                        // the code just tracks the touch point.
                        if (movingFabState)
                        {

                            var newX = e.RawX + dX;
                            var newY = e.RawY + dY;
                           
                            v.SetY(newY);
                            v.SetX(newX);
                        }

                        deltaX = e.GetX();
                        deltaY = e.GetY();
                        break;
                    case MotionEventActions.Up:

                        // Ending a drag: the release saves or clears the position depending on
                        // cancelPendingUp, then the view shrinks back and drag mode ends.
                        if (movingFabState)
                        {
                            if (cancelPendingUp)
                            {
                                cancelPendingUp = false;
                                ReturnFab();
                                parentButton.RemovePositionInAction(parentButton.SaveId, "");
                            }
                            else
                            {
                                cancelPendingUp = true;
                                parentButton.SavePositionInAction(parentButton.SaveId, "");                                
                            }
                            Animate(true);
                            movingFabState = false;
                        }
                        else
                        {
                            // A release without a drag is a tap. It raises the click event only
                            // when the finger lifted inside the view.
                            raising = true;                           

                            if (new Android.Graphics.RectF(v.Left, v.Top, v.Right, v.Bottom).Contains(v.Left + deltaX, v.Top + deltaY))
                            {
                                parentButton.RaiseFloatingButtonClickEvent();
                            }

                        }

                        break;
                    // A ButtonPress event only shows a short toast.
                    case MotionEventActions.ButtonPress:
                        var toast = Android.Widget.Toast.MakeText(parentView.Context, "Pressed!", Android.Widget.ToastLength.Short);
                        toast.Show();
                        break;

                    default: return false;
                }

                // Every handled case returns false, so the view keeps processing the touch as
                // well.
                return false;
            }
        }
        /// <summary>
        /// Converts dip to whole pixels using the view's display metrics, truncating the result;
        /// for example, 2 dip at density 1.5 gives 3. Requires fab to exist.
        /// </summary>
        private int GetDipPixels(float dipPixels)
        {
            return (int)TypedValue.ApplyDimension(
                ComplexUnitType.Dip,
                dipPixels,
                fab.Context.Resources.DisplayMetrics
            );
        }

        /// <summary>
        /// Builds the view hidden, with a fresh id, anchored to the parent's right edge above
        /// belowViewid. It then applies the slot margins and attaches the touch listener. Must run
        /// before any call that touches fab.
        /// </summary>
        public void Create(Android.Content.Context context, ViewGroup parentLayout, int belowViewid, int suckerResId, int posNum = 0)
        {
            // Only the first call's values are kept, for Get to reuse.
            if (dflt_suckerResId == -1)
            {
                dflt_suckerResId = suckerResId;
            }
            if (dflt_belowViewid == -1)
            {
                dflt_belowViewid = belowViewid;
            }
            fab = new MaterialFab(context);
            fab.Id = Common.GetNextId();
            fab.Visibility = ViewStates.Gone;            

            fab.CompatElevation = 10f;
            m = GetDipPixels(2);
            layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.AlignParentRight);
            layoutParams.AddRule(LayoutRules.Above, belowViewid);

            SetSlot(posNum);
            
            parentLayout.AddView(fab, layoutParams);

            // Records X right after AddView; SetSlot2 offsets from this value.
            xOriginal = (int)fab.GetX();

            listener = new InternalListener(this, fab, suckerResId);

            fab.SetOnTouchListener(listener);
            fab.SetOnLongClickListener(listener);
           
        }

        /// <summary>
        /// The right margin grows with the slot: 20 dip plus 72 dip per slot, so slot 0 gets 20,
        /// slot 1 gets 92 and slot 2 gets 164. The bottom margin is always 15 dip.
        /// </summary>
        private void SetSlot(int posNum)
        {
            if (layoutParams != null)
            {               
                layoutParams.SetMargins(0, 0, GetDipPixels(20 + posNum * 56 + (posNum > 0 ? 16 * posNum : 0)), GetDipPixels(15));                
            }  
        }

        /// <summary>
        /// Alternative placement that shifts X from xOriginal by 35 dip per slot; slot 0 leaves the
        /// view unchanged.
        /// </summary>
        private void SetSlot2(int posNum)
        {
            if (posNum > 0)
            {
                fab.SetX(xOriginal + GetDipPixels(posNum * 35));               
            }
        }

        /// <summary>
        /// Default always gets slot 0 and NewOp slot 1. Any other button gets the count of other
        /// visible registered buttons, which includes Default and NewOp when they are visible. For
        /// example, with Default and one more button visible, a third button gets slot 2.
        /// </summary>
        static int GetFreeSlot(FloatingActionButton forButton)
        {
            if (forButton == dflt)
            {
                return 0;
            }
            else if (forButton == newOp)
            {
                return 1;
            }

            int res = 0;

            foreach (var item in allButtonsList)
            {
                if (item != forButton && item.Visible)
                {
                    res++;
                }
            }
            return res;
        }

        /// <summary>
        /// A hidden or not-yet-visible button is re-slotted and shown with this object as its
        /// visibility listener. An already showing button just reapplies its saved position through
        /// Move. Errors are logged.
        /// </summary>
        public void Show()
        {
            try
            {
                if (fab != null)
                {
                    if (!fab.IsShown || !Visible)
                    {
                        int slot = GetFreeSlot(this);
                        SetSlot(slot);

                        Move(fab);
                        fab.Show(this);
                        Visible = true;
                        return;
                    }
                }
                Move(fab);
            }
            catch (Exception ex)
            {
                Log.Write("Show round btn", ex);
            }
        }

        /// <summary>
        /// Visible is cleared first, so GetFreeSlot stops counting this button even if hiding
        /// throws.
        /// </summary>
        public void Hide()
        {
            try
            {
                if (fab != null)
                {
                    Visible = false;
                    fab.Hide();
                }
            }
            catch (Exception ex)
            {
                Log.Write("Hide round btn", ex);
            }
        }

        public void BringToFront()
        {
            fab?.BringToFront();
        }

        /// <summary>
        /// Returns the view's absolute X and Y, or 0,0 when there is no view.
        /// </summary>
        public PointF GetCurrentPosition()
        {
            PointF ret = new PointF();

            if (fab != null)
            {
                ret.X = fab.GetX();
                ret.Y = fab.GetY();
            }

            return ret;
        }

        public void RestorePositionOnActionIfAvaliable(string actionId, string user = "")
        {
        }

        /// <summary>
        /// Stores the current position, truncated to integers, under actionId. A wrapper without an
        /// id stores nothing.
        /// </summary>
        public void SavePositionInAction(string actionId, string user = "")
        {
            if (string.IsNullOrEmpty(Id))
            {
                return;
            }
            var pos = GetCurrentPosition();

            SetFloatingButtonSettings((int)pos.X, (int)pos.Y, actionId, user);
        }

        /// <summary>
        /// Deletes every saved row for actionId, limited to user when one is given.
        /// </summary>
        public void RemovePositionInAction(string actionId, string user = "")
        {
            RemoveFileLastWriteTime(actionId, user);
        }

        public void SetFloatingButtonDrawable(Drawable drawable)
        {
            FloatingButtonDrawable = drawable;
        }

        public void SetFloatingButtonResorceImage(int resId)
        {
            if (fab != null)
            {
                fab.SetImageResource(resId);
            }
        }

        public Drawable FloatingButtonDrawable
        {
            get
            {
                return floatingButtonDrw;
            }
            set
            {
                if (floatingButtonDrw != value)
                {
                    floatingButtonDrw = value;
                    if (fab != null)
                    {
                        fab.SetImageDrawable(value);
                    }
                }
            }
        }

        /// <summary>
        /// Changes apply only when the view exists. Each change records the tint in place just
        /// before it, so ResetCustomBackgroundColor restores the state from before the latest
        /// change.
        /// </summary>
        public Color CustomBackgroundColor
        {
            get
            {
                return customBackgroundColor;
            }
            set
            {
                if (customBackgroundColor != value)
                {
                    if (fab != null)
                    {
                        customBackgroundColor = value;

                        oldBackgroundTint = ViewCompat.GetBackgroundTintList(fab);

                        ViewCompat.SetBackgroundTintList(fab, ColorStateList.ValueOf(customBackgroundColor));
                    }
                }
            }
        }

        public void ResetCustomBackgroundColor()
        {
            if (fab != null)
            {
                if (oldBackgroundTint != null)
                {
                    fab.BackgroundTintList = oldBackgroundTint;
                }
            }
        }

        /// <summary>
        /// Native handle of the underlying view, or IntPtr.Zero before Create.
        /// </summary>
        public IntPtr Handle {
            get
            {
                if (fab != null)
                {
                    return fab.Handle;
                }

                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Raises the event with this wrapper as sender, and only when a view exists.
        /// </summary>
        public void RaiseFloatingButtonClickEvent()
        {
            if (fab != null)
            {
                FloatingButtonClick?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler FloatingButtonClick;

        /// <summary>
        /// Флоатинг баттон
        /// </summary>
        private const string FloatingButtonFilename = @"InterfaceSettings.db";

        private const string FloatingButtonTableName = "FloatingButtonSettings";

        private static SqliteConnection connection;

        /// <summary>
        /// On first use, opens the database file in DbDirectory and creates the table. DbDirectory
        /// must be set beforehand, because Path.Combine rejects null. The field is assigned before
        /// CreateTableIfNotExist, so that call's nested Connection read returns this same
        /// connection instead of opening another.
        /// </summary>
        private static SqliteConnection Connection
        {
            get 
            {
                if (connection == null)
                {
                    connection = new SqliteConnection("Data Source=" +
                        System.IO.Path.Combine(DbDirectory, FloatingButtonFilename) + ";Version=3;");

                    connection.Open();
                    CreateTableIfNotExist();                   
                }

                return connection;
            }            
        }
        
        private static void ExecCommand(string commandText)
        {
            var createTableCmd = CreateCommand(commandText);
            if (createTableCmd != null)
            {
                createTableCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns a command on the shared connection.
        /// </summary>
        private static SqliteCommand CreateCommand(string commandText)
        {
            var conn = Connection;
            if (conn != null)
            {
                var createTableCmd = conn.CreateCommand();
                createTableCmd.CommandText = commandText;
                return createTableCmd;
            }
            return null;
        }

        /// <summary>
        /// Returns the most recent saved point for actionId, or null when no row matches or the
        /// query fails (the error is logged). An empty user matches rows for any user. Columns 1
        /// and 2 are CoordX and CoordY in the table's declared order.
        /// </summary>
        public static PointF GetPositionForAction(string actionId, string user = "")
        {
            PointF ret = null;
            try
            {
                string command = "SELECT * FROM FloatingButtonSettings WHERE ActionId = @actionId";

                if (!string.IsNullOrEmpty(user))
                {
                    command += " AND User = @user";
                }
                // Newest first, so the single row read is the latest save.
                command += " ORDER BY Timestamp DESC";
                var commandSelect = CreateCommand(command);

                if (commandSelect != null)
                {
                    commandSelect.Parameters.AddWithValue("@actionId", actionId ?? string.Empty);
                    if (!string.IsNullOrEmpty(user))
                    {
                        commandSelect.Parameters.AddWithValue("@user", user);
                    }

                    var reader = commandSelect.ExecuteReader(System.Data.CommandBehavior.SingleRow);

                    if (reader.Read())
                    {                        
                        var x = reader.GetInt32(1);
                        var y = reader.GetInt32(2);

                        ret = new PointF(x, y);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            
            return ret;
        }

        /// <summary>
        /// Timestamp is the primary key, so each save with a new time adds a row rather than
        /// replacing the previous one for the same action.
        /// </summary>
        private static void CreateTableIfNotExist()
        {
            ExecCommand(
                "CREATE TABLE IF NOT EXISTS FloatingButtonSettings ("
                + "Timestamp INTEGER NOT NULL PRIMARY KEY, "
                + "CoordX INTEGER NOT NULL, "
                + "CoordY INTEGER NOT NULL, "
                + "ActionId TEXT NOT NULL, " 
                + "User TEXT" 
                + ")");
        }

        /// <summary>
        /// Inserts a row keyed by the current UTC file time; a null actionId or user is stored as
        /// an empty string. Older rows for the action stay, and GetPositionForAction picks the
        /// newest.
        /// </summary>
        public static void SetFloatingButtonSettings(int x, int y, string actionId, string user = "")
        {
            var command = CreateCommand(string.Format("INSERT OR REPLACE INTO {0} (Timestamp, CoordX, CoordY, ActionId, User) " +
                "VALUES (@timestamp, @x, @y, @actionId, @user)",
                FloatingButtonTableName));

            if (command != null)
            {
                command.Parameters.AddWithValue("@timestamp", DateTime.UtcNow.ToFileTime().ToString());
                command.Parameters.AddWithValue("@x", x);
                command.Parameters.AddWithValue("@y", y);
                command.Parameters.AddWithValue("@actionId", actionId ?? string.Empty);
                command.Parameters.AddWithValue("@user", user ?? string.Empty);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes saved position rows: all rows for actionId, narrowed to user when one is given.
        /// </summary>
        public static void RemoveFileLastWriteTime(string actionId, string user = "")
        {
            string commandText = "DELETE FROM FloatingButtonSettings WHERE ActionId = @actionId";

            if (!string.IsNullOrEmpty(user))
            {
                commandText += " AND User = @user";
            }

            var command = CreateCommand(commandText);
            if (command != null)
            {
                command.Parameters.AddWithValue("@actionId", actionId ?? string.Empty);
                if (!string.IsNullOrEmpty(user))
                {
                    command.Parameters.AddWithValue("@user", user);
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes every saved position for all buttons and actions.
        /// </summary>
        public static void Clear()
        {
            ExecCommand("DELETE FROM FloatingButtonSettings");
        }
    }
}
