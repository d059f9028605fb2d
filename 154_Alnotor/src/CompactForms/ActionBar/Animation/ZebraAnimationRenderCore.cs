/*
 * Renders an animated band of slanted white stripes as an Android drawable, sized from a host
 * view. Start posts creation of an endlessly repeating one-second ValueAnimator whose ticks let
 * the shared animation parameters advance the frame. Draw tiles a cached stripe bitmap into an
 * offscreen buffer at the current offset, then copies that buffer to the target canvas.
 * AnimateStripeCycle runs a separate one-second eased transition that moves the parameters toward
 * a new cycle time and stripe width, and it drops the cached bitmaps on every step. Redraw
 * requests from both animators are coalesced to about one per 16 ms, and separate locks guard the
 * animators, the bitmaps and the invalidate flag.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Java.Lang;

namespace Alnotor.CompactForms.ActionBar.Animation;

/// <summary>
/// Paints nothing until Start has been called and the host view has a positive size; every Draw
/// reads the view's Width and Height rather than the drawable's own bounds.
/// </summary>
public class ZebraAnimationRenderCore : Drawable, IDisposable
{
    /// <summary>
    /// Host view: supplies the drawing size, the thread for posted work and the target of
    /// Invalidate calls.
    /// </summary>
    private readonly View _mainView;
    /// <summary>
    /// Guards _speedTransitionAnimator while it is replaced, started or torn down.
    /// </summary>
    private readonly object _speedTransitionAnimatorLock = new object();
    /// <summary>
    /// Guards the offscreen bitmap, its canvas and the stripe tile. Draw holds it for the whole
    /// frame, and the nested locks in the dispose helpers are re-entered by the same thread, which
    /// Monitor allows.
    /// </summary>
    private readonly object _bitmapLock = new object();
    /// <summary>
    /// Guards _isInvalidating so only one caller at a time can claim the pending redraw slot.
    /// </summary>
    private readonly object _invalidateLock = new object();

    /// <summary>
    /// Used only for the final copy of the offscreen buffer, so SetAlpha fades the whole band at
    /// once.
    /// </summary>
    private Paint _tilePaint;
    private Paint _stripePaint;

    /// <summary>
    /// Draws into _progressBitmap and is recreated whenever that bitmap is.
    /// </summary>
    private Canvas? _progressCanvas;
    /// <summary>
    /// Offscreen buffer, twice the view width by the view height; Draw clears and refills it each
    /// frame.
    /// </summary>
    private Bitmap? _progressBitmap;
    /// <summary>
    /// One period of the stripe pattern, two stripe widths wide; rebuilt when the expected width
    /// changes by a pixel or more.
    /// </summary>
    private Bitmap? _stripeTile;

    /// <summary>
    /// Endless 0 to 1 ticker that drives frame advancement; created by StartStripedAnimation and
    /// guarded by _animationLock.
    /// </summary>
    private ValueAnimator? _progressAnimator;
    /// <summary>
    /// Short-lived eased transition from AnimateStripeCycle; released on end, cancel, replacement
    /// or stop.
    /// </summary>
    private ValueAnimator? _speedTransitionAnimator;

    // Флаг состояния инвалидации
    private volatile bool _isInvalidating = false;

    /// <summary>
    /// Set at the end of Dispose; public entry points and callbacks return early once it is true.
    /// </summary>
    private bool _disposed = false;
    /// <summary>
    /// True between Start and Stop; Draw and the progress tick do nothing while it is false.
    /// </summary>
    private bool _animationRequested = false;

    private ZebraAnimationParameters _animationParameters = new ZebraAnimationParameters();
    private readonly object _animationLock = new object();
    /// <summary>
    /// Easing for the width and speed transition, chosen by API level in CreateCustomInterpolator.
    /// </summary>
    private ITimeInterpolator _stripeChangeInterpolator;
    
    
    /// <summary>
    /// Shared duration: the length of one progress animator repeat and of each transition started
    /// by AnimateStripeCycle.
    /// </summary>
    private const int STRIPE_CYCLE_CHANGE_INTERVAL_MS = 1000;
    /// <summary>
    /// Init runs here, so paints and parameters exist before the first Draw; failures in it are
    /// logged, not thrown.
    /// </summary>
    public ZebraAnimationRenderCore(View mainView)
    {
        _mainView = mainView;
        Init();
    }

    public void Dispose()
    {
        Dispose(true);
        base.Dispose();
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls are no-ops.
        if (_disposed) return;

        if (disposing)
        {
            // Clearing the request first makes any Draw or tick that runs during teardown return
            // early.
            _animationRequested = false;
            StopImmediately();
            // Cleared again because StopImmediately ends with an invalidate request that sets the
            // flag.
            lock (_invalidateLock)
            {
                _isInvalidating = false;
            }
            
            SafeDisposeBitmap(ref _progressBitmap!);
            SafeDisposeBitmap(ref _stripeTile!);
            SafeDisposeCanvas(ref _progressCanvas!);
            SafeDisposePaint(ref _tilePaint!);
            SafeDisposePaint(ref _stripePaint!);
            _speedTransitionAnimator?.Dispose();
            _speedTransitionAnimator = null;
        }

        _disposed = true;
    }

    /// <summary>
    /// Recycles the native pixels before disposing the wrapper. The reference is nulled in every
    /// branch, even when recycling throws, so callers can rely on a null check afterwards.
    /// </summary>
    private void SafeDisposeBitmap(ref Bitmap? bitmap)
    {
        lock (_bitmapLock)
        {
            if (bitmap != null && !bitmap.IsRecycled)
            {
                try
                {
                    bitmap.Recycle();
                    bitmap.Dispose();
                }
                catch (System.Exception e)
                {
                    Log.Write("Error disposing bitmap", e, Log.LogType.Error);
                }
                finally
                {
                    bitmap = null;
                }
            }
            else if (bitmap != null)
            {
                // An already recycled bitmap only needs its reference dropped.
                bitmap = null;
            }
        }
    }

    /// <summary>
    /// Takes no lock itself; the calls in Draw and InvalidateDrawCache already hold _bitmapLock.
    /// </summary>
    private void SafeDisposeCanvas(ref Canvas? canvas)
    {
        if (canvas != null)
        {
            try
            {
                canvas.Dispose();
            }
            catch (System.Exception e)
            {
                Log.Write("Error disposing canvas", e, Log.LogType.Error);
            }
            finally
            {
                canvas = null;
            }
        }
    }

    private void SafeDisposePaint(ref Paint? paint)
    {
        if (paint != null)
        {
            try
            {
                paint.Dispose();
            }
            catch (System.Exception e)
            {
                Log.Write("Error disposing paint", e, Log.LogType.Error);
            }
            finally
            {
                paint = null;
            }
        }
    }

    private void Init()
    {
        try
        {
            // FrameDelay is a static ValueAnimator setting, so it applies to every animator in the
            // process, not only to this drawable's animators.
            ValueAnimator.FrameDelay = 16; // ~60fps

            _tilePaint = new Paint();
            _stripePaint = new Paint();
            _stripePaint.SetStyle(Paint.Style.Fill);
            _stripePaint.AntiAlias = true;
            _stripePaint.Color = Color.White;
            // Alpha 70 of 255 keeps the white stripes translucent over whatever lies beneath.
            _stripePaint.Alpha = 70;
            _stripeChangeInterpolator = CreateCustomInterpolator(); // Сохраняем интерполятор

            // Инициализируем параметры анимации
            _animationParameters.Init();

            // Starts with no cached bitmaps; Draw builds them lazily on the first frame that has a
            // known size.
            InvalidateDrawCache();
        }
        catch (System.Exception e)
        {
            Log.Write("Error initializing LoadingAnimation", e);
        }
    }

    /// <summary>
    /// Drops the tile, the offscreen bitmap and its canvas so the next Draw rebuilds them at the
    /// current size and width; called on start and on every transition step.
    /// </summary>
    private void InvalidateDrawCache()
    {
        lock (_bitmapLock)
        {
            SafeDisposeBitmap(ref _stripeTile!);
            SafeDisposeBitmap(ref _progressBitmap!);
            SafeDisposeCanvas(ref _progressCanvas!);
        }
    }

    /// <summary>
    /// 0 is the value of PixelFormat.Unknown among Android's opacity constants.
    /// </summary>
    public override int Opacity => 0;
    
    /// <summary>
    /// Example: h = 40 and multiplier 1.5 give an expected width of 120, so an 80-pixel tile is
    /// rebuilt and a 120-pixel tile is kept. When the expected width is invalid (-1), an existing
    /// tile is kept.
    /// </summary>
    private bool NeedCreateNewStripeBitmap(float h, ZebraAnimationFrameParameters animationParameters)
    {
        if (_stripeTile == null || _stripeTile.IsRecycled)
        {
            return true;
        }

        int totalBitmapStripeWidth = CalcTotalStripeBitmapWidth( h, animationParameters.CurrentStripeWidthMultiplier);
        if (totalBitmapStripeWidth < 0)
        {
            return false;
        }

        if (System.Math.Abs(totalBitmapStripeWidth - _stripeTile.Width) >= 1)
        {
            return true;
        }

        return false;
    }

    public override void Draw(Canvas canvas)
    {
        if (_disposed || _mainView == null) return;

        try
        {
            float w = _mainView.Width;
            float h = _mainView.Height;
            // Uses the host view's size, so a view not yet laid out or a stopped animation draws
            // nothing.
            if (w <= 0 || h <= 0 || !_animationRequested) return;

            lock (_bitmapLock)
            {
                // A change in either dimension of the view forces a new buffer and canvas.
                if (_progressBitmap == null || _progressBitmap.IsRecycled ||
                    _progressBitmap.Width != (int)w * 2 ||
                    _progressBitmap.Height != (int)h)
                {
                    SafeDisposeBitmap(ref _progressBitmap!);
                    try
                    {
                        _progressBitmap = Bitmap.CreateBitmap((int)w * 2, (int)h, Bitmap.Config.Argb8888!);
                        if (_progressBitmap != null)
                        {
                            SafeDisposeCanvas(ref _progressCanvas!);
                            _progressCanvas = new Canvas(_progressBitmap);
                        }
                    }
                    catch (System.OutOfMemoryException)
                    {
                        Log.Write("OutOfMemoryException when creating progress bitmap", Log.LogType.Error);
                        return;
                    }
                }

                if (_progressCanvas == null || _progressBitmap == null) return;

                // Clear mode wipes the previous frame's stripes, leaving full transparency.
                _progressCanvas.DrawColor(Color.Transparent, PorterDuff.Mode.Clear!);
                
                // One snapshot of the parameters serves the whole frame, so the tile width and the
                // offset agree.
                var frameParameters = _animationParameters.GetCurrentFrameParameters();

                if(NeedCreateNewStripeBitmap(h, frameParameters))
                {
                    try
                    {
                        // A null result (invalid size) leaves _stripeTile null, and the check
                        // below skips the frame.
                        _stripeTile = CreateTile(h, _stripePaint, frameParameters.CurrentStripeWidthMultiplier);
                    }
                    catch (System.OutOfMemoryException)
                    {
                        Log.Write("OutOfMemoryException when creating stripe tile", Log.LogType.Error);
                        return;
                    }
                }

                if (_stripeTile == null) return;

                float tw = _stripeTile.Width;
                if (tw <= 0) return;

                // Example: tw = 80 and offset 0.25 give shift 20, so tiles land at -60, 20, 100
                // and onward until x reaches the view width. Starting one tile left of zero keeps
                // the left edge covered when the offset lies between 0 and 1.
                float shift = tw * frameParameters.CurrentOffset;
                float x = -tw + shift;

                using var matrix = new Matrix();
                while (x < w)
                {
                    matrix.SetTranslate(x, 0);
                    _progressCanvas.DrawBitmap(_stripeTile, matrix, null);
                    x += tw;
                }

                // Copied at the origin through _tilePaint, which carries the alpha from SetAlpha.
                canvas.DrawBitmap(_progressBitmap, 0, 0, _tilePaint);
            }
        }
        catch (System.Exception e)
        {
            Log.Write("Error in Draw method", e);
        }
    }
    
    /// <summary>
    /// Eases the cycle time and stripe width toward new targets over
    /// STRIPE_CYCLE_CHANGE_INTERVAL_MS. Any transition in progress is unhooked and released first,
    /// the target is stored, and only then is the new animator built; its start is posted to the
    /// view's thread.
    /// </summary>
    public void AnimateStripeCycle( int targetCycleMs, float targetWidthMultiplier = 1.0f)
    {
        if (_disposed || _mainView == null) return;

        try
        {
            lock (_speedTransitionAnimatorLock)
            {
                if (_speedTransitionAnimator != null)
                {
                    // Handlers come off before disposal so the cancel inside SafeDisposeAnimator
                    // cannot run OnSpeedAndWidthTransitionEnd and null out the animator that
                    // replaces this one.
                    _speedTransitionAnimator.Update -= OnSpeedAndWidthTransitionUpdate;
                    _speedTransitionAnimator.AnimationEnd -= OnSpeedAndWidthTransitionEnd;
                    _speedTransitionAnimator.AnimationCancel -= OnSpeedAndWidthTransitionEnd;
                    SafeDisposeAnimator(_speedTransitionAnimator);
                    _speedTransitionAnimator = null;
                }
                
                _animationParameters.UpdateTarget(targetCycleMs,  targetWidthMultiplier);

                _speedTransitionAnimator = ValueAnimator.OfFloat(0f, 1f);

                if (_speedTransitionAnimator == null)
                    return;
                
                _speedTransitionAnimator.SetDuration(STRIPE_CYCLE_CHANGE_INTERVAL_MS);
                _speedTransitionAnimator.SetInterpolator(_stripeChangeInterpolator);
                
                _speedTransitionAnimator.Update += OnSpeedAndWidthTransitionUpdate;

                _speedTransitionAnimator.AnimationEnd += OnSpeedAndWidthTransitionEnd;
                _speedTransitionAnimator.AnimationCancel += OnSpeedAndWidthTransitionEnd;
            }

            // Re-checked under the lock inside the posted action, since Stop or Dispose may clear
            // the animator before the action runs.
            _mainView.SafePost(() =>
            {
                lock (_speedTransitionAnimatorLock)
                {
                    if(!_disposed && _speedTransitionAnimator != null) 
                        _speedTransitionAnimator.Start();
                }
            });
        }
        catch (System.Exception e)
        {
            Log.Write("Error in AnimateStripeCycle", e);
        }
    }

    /// <summary>
    /// Each step passes the eased fraction to the parameters, then discards the cached bitmaps,
    /// because the stripe width may have changed, and requests a redraw.
    /// </summary>
    private void OnSpeedAndWidthTransitionUpdate(object? sender, ValueAnimator.AnimatorUpdateEventArgs e)
    {
        if (_disposed || _mainView == null) return;
        try
        {
            var value = e.Animation?.AnimatedValue;
            if (value != null)
            {
                // The cast holds because the animator was built with OfFloat(0, 1).
                float t = (float)value;
                _animationParameters.CalcNextAnimationFrameWidth(t);
                
                InvalidateDrawCache();
                RequestSafeInvalidate();
            }
        }
        catch (System.Exception ex)
        {
            Log.Write("Error in OnSpeedAndWidthTransitionUpdate", ex, Log.LogType.Error);
        }
    }

    /// <summary>
    /// The first caller claims the flag and either invalidates at once on the main looper or posts
    /// the invalidate; ResetInvalidateFlag frees the slot about 16 ms later. Requests arriving
    /// while the flag is set return without being queued, so at most one invalidate is issued per
    /// window.
    /// </summary>
    private void RequestSafeInvalidate()
    {
        if (_disposed || _mainView == null) return;

        lock (_invalidateLock)
        {
            if (_isInvalidating) return; // Уже есть запланированная инвалидация
            _isInvalidating = true;
        }

        if (Looper.MyLooper() == Looper.MainLooper)
        {
            _mainView.Invalidate();
            ResetInvalidateFlag();
        }
        else
        {
            _mainView.SafePost(() =>
            {
                if (!_disposed && _mainView != null)
                {
                    _mainView.Invalidate();
                }
                ResetInvalidateFlag();
            });
        }
    }

    // Сброс флага после короткой задержки
    private void ResetInvalidateFlag()
    {
        // The delay is the window during which further RequestSafeInvalidate calls are dropped.
        _mainView.SafePostDelayed(() =>
        {
            lock (_invalidateLock)
            {
                _isInvalidating = false;
            }
        }, 16); // ~1 кадр
    }
    
    /// <summary>
    /// Handles both end and cancel: tells the parameters the transition is over, detaches and
    /// releases the animator, then redraws with the final values.
    /// </summary>
    private void OnSpeedAndWidthTransitionEnd(object? sender, System.EventArgs e)
    {
        if (_disposed || _mainView == null) return;
        
        try
        {
            _animationParameters.SetAnimationEnd();
            lock (_speedTransitionAnimatorLock)
            {
                if (_speedTransitionAnimator != null)
                {
                    var animatorToDispose = _speedTransitionAnimator;
                    _speedTransitionAnimator = null;

                    animatorToDispose.Update -= OnSpeedAndWidthTransitionUpdate;
                    animatorToDispose.AnimationEnd -= OnSpeedAndWidthTransitionEnd;
                    animatorToDispose.AnimationCancel -= OnSpeedAndWidthTransitionEnd;

                    SafeDisposeAnimator(animatorToDispose);
                }
            }

            RequestSafeInvalidate();
        }
        catch (System.Exception ex)
        {
            Log.Write("Error in OnSpeedAndWidthTransitionEnd", ex, Log.LogType.Error);
        }
    }

    /// <summary>
    /// The tile is two stripe widths, each h times the multiplier. Example: h = 40 and multiplier
    /// 1.5 give 60 + 60 = 120. The method returns -1 when the width or height is not positive or
    /// exceeds 2048 pixels, which callers treat as no valid tile.
    /// </summary>
    private int CalcTotalStripeBitmapWidth(float h, float widthMultiplier)
    {
        float stripeWidth = h * widthMultiplier;

        float lockWidth = stripeWidth;
        float totalWidth = stripeWidth + lockWidth;

        if (totalWidth <= 0 || h <= 0 || totalWidth > 2048 || h > 2048)
        {
            return -1;
        }

        return (int)totalWidth;
    }
    
    /// <summary>
    /// Draws a slanted parallelogram plus copies shifted one tile width left and right, so any part
    /// lying past one edge also appears at the opposite edge. Example with h = 40 and multiplier 1:
    /// an 80×40 tile with corners (40,0), (80,0), (40,40) and (0,40). Returns null on invalid size,
    /// after disposal or on any error.
    /// </summary>
    private Bitmap CreateTile(float h, Paint stripePaint, float widthMultiplier)
    {
        if (h <= 0 || stripePaint == null || _disposed) return null;

        try
        {
            int tw = CalcTotalStripeBitmapWidth(h, widthMultiplier);
            if (tw < 0) return null;
            float stripeWidth = h * widthMultiplier;

            Bitmap tile = Bitmap.CreateBitmap(tw, (int)h, Bitmap.Config.Argb8888!);
            if (tile == null) return null;

            using (var canvas = new Canvas(tile))
            {
                float lockWidth = h;
                using var path = new Path();
                path.MoveTo(lockWidth, 0);
                path.LineTo(stripeWidth + lockWidth, 0);
                path.LineTo(stripeWidth, h);
                path.LineTo(0, h);
                path.Close();

                canvas.DrawPath(path, stripePaint);
                using var matrix = new Matrix();
                using (var leftPath = new Path(path))
                {
                    matrix.SetTranslate(-tw, 0);
                    leftPath.Transform(matrix);
                    canvas.DrawPath(leftPath, stripePaint);
                }

                using (var rightPath = new Path(path))
                {
                    matrix.SetTranslate(tw, 0);
                    rightPath.Transform(matrix);
                    canvas.DrawPath(rightPath, stripePaint);
                }
            }

            return tile;
        }
        catch (System.Exception e)
        {
            Log.Write("Error creating tile", e);
            return null;
        }
    }

    /// <summary>
    /// Builds, but does not start, a fresh endless linear ticker after clearing the view's own
    /// animation and the cached bitmaps. StartInternal calls this while holding _animationLock, and
    /// the nested lock re-enters it.
    /// </summary>
    private void StartStripedAnimation()
    {
        if (_disposed || _mainView == null) return;

        try
        {
            _mainView.ClearAnimation();
            InvalidateDrawCache();
            
            lock (_animationLock)
            {
                if (_progressAnimator != null)
                {
                    SafeDisposeAnimator(_progressAnimator);
                    _progressAnimator = null;
                }

                _progressAnimator = ValueAnimator.OfFloat(0f, 1f);

                if (_progressAnimator == null) 
                    return;
                
                _progressAnimator.SetDuration(STRIPE_CYCLE_CHANGE_INTERVAL_MS);
                // Infinite restart turns it into a steady per-frame tick; only the update event is
                // used, never the animated value.
                _progressAnimator.RepeatCount = ValueAnimator.Infinite;
                _progressAnimator.RepeatMode = ValueAnimatorRepeatMode.Restart!;
                _progressAnimator.SetInterpolator(new LinearInterpolator());
                
                _progressAnimator.Update += OnProgressAnimatorUpdate;
            }
        }
        catch (System.Exception e)
        {
            Log.Write("Error starting striped animation", e);
        }
    }

    /// <summary>
    /// CalcNextFrame advances the shared parameters, and its result decides whether a redraw is
    /// requested. Calls arriving off the main looper are re-posted to the view, so the parameters
    /// advance on that thread.
    /// </summary>
    private void OnProgressAnimatorUpdate(object? sender, ValueAnimator.AnimatorUpdateEventArgs e)
    {
        if(_disposed || !_animationRequested || _mainView == null) return;
        
        if (Looper.MyLooper() != Looper.MainLooper)
        {
            _mainView.SafePost(() => OnProgressAnimatorUpdate(sender, e));
            return;
        }

        try
        {
            if (_animationParameters.CalcNextFrame())
            {
                RequestSafeInvalidate();
            }
        }
        catch (System.Exception ex)
        {
            Log.Write("Error in OnProgressAnimatorUpdate", ex, Log.LogType.Error);
        }
    }

    /// <summary>
    /// Sets the request flag and, unless the ticker is already running, posts StartInternal to the
    /// view.
    /// </summary>
    public void Start()
    {
        if (_disposed || _mainView == null) return;

        _animationRequested = true;
        lock (_animationLock)
        {
            if (_progressAnimator != null && _progressAnimator.IsRunning)
            {
                return;
            }
        }
            
        _mainView.Post(StartInternal);
    }

    /// <summary>
    /// On the view's thread, creates the ticker if it is missing, then resets the frame parameters
    /// and starts it unless it is already running.
    /// </summary>
    private void StartInternal()
    {
        if (_disposed || _mainView == null) return;
        try
        {
            lock(_animationLock)
            {
                if (_progressAnimator == null)
                {
                     StartStripedAnimation();
                }

                if (_progressAnimator != null && !_progressAnimator.IsRunning)
                {
                    _animationParameters.ResetFrameParametersOnNewAnimationStart();
                    _progressAnimator.Start();
                }
            }
        }
        catch (System.Exception e)
        {
            Log.Write("Error in StartInternal", e, Log.LogType.Error);
        }
    }

    public void Stop()
    {
        if (_disposed) return;
        
        _animationRequested = false;
        _animationParameters.SetAnimationEnd();
        
        StopImmediately();
    }

    /// <summary>
    /// Releases both animators, then frees the redraw slot so the closing RequestSafeInvalidate is
    /// not dropped. In that redraw, Draw sees _animationRequested false and paints nothing.
    /// </summary>
    private void StopImmediately()
    {
        try
        {
            lock (_animationLock)
            {
                _animationRequested = false;

                if (_progressAnimator != null)
                {
                    SafeDisposeAnimator(_progressAnimator);
                    _progressAnimator = null;
                }
            }

            // Останавливаем анимацию скорости
            lock (_speedTransitionAnimatorLock)
            {
                if (_speedTransitionAnimator != null)
                {
                    _speedTransitionAnimator.Update -= OnSpeedAndWidthTransitionUpdate;
                    _speedTransitionAnimator.AnimationEnd -= OnSpeedAndWidthTransitionEnd;
                    _speedTransitionAnimator.AnimationCancel -= OnSpeedAndWidthTransitionEnd;
                    SafeDisposeAnimator(_speedTransitionAnimator);
                    _speedTransitionAnimator = null;
                }
            }

            lock (_invalidateLock)
            {
                _isInvalidating = false;
            }

            _animationParameters.SetAnimationEnd();

            if (_mainView != null)
            {
                RequestSafeInvalidate();
            }
        }
        catch (System.Exception e)
        {
            Log.Write("Error in StopImmediately", e, Log.LogType.Error);
        }
    }
    
    /// <summary>
    /// Applies to the composite copy, so it combines with the stripe paint's own alpha of 70.
    /// </summary>
    public override void SetAlpha(int alpha)
    {
        if (_tilePaint != null) _tilePaint.Alpha = alpha;
    }

    public override void SetColorFilter(ColorFilter? colorFilter)
    {
    }

    /// <summary>
    /// Cancels the animator if it is running, strips its listeners and disposes it. This runs
    /// inline on the main looper; elsewhere it is posted to the view, or runs inline when there is
    /// no view. Cancel comes before listener removal, so any still-subscribed end or cancel
    /// handlers fire during it.
    /// </summary>
    private void SafeDisposeAnimator(ValueAnimator? animator)
    {
        if (animator == null) return;

        System.Action disposeAction = () =>
        {
            try
            {
                if (animator == null) return;
                
                if (animator.IsRunning)
                {
                    animator.Cancel();
                }

                animator.RemoveAllUpdateListeners();
                animator.RemoveAllListeners();
                animator.Dispose();
                animator = null;
            }
            catch (System.ObjectDisposedException e)
            {
                Log.Write("Error disposing animator",  e, Log.LogType.Error);
                animator = null;
            }
            catch (System.Exception e)
            {
                Log.Write("Error disposing animator", e, Log.LogType.Error);
            }
        };

        if (Looper.MyLooper() == Looper.MainLooper)
        {
            disposeAction();
        }
        else
        {
            if (_mainView != null)
            {
                _mainView.Post(disposeAction);
            }
            else
            {
                disposeAction();
            }
        }
    }
    
    /// <summary>
    /// PathInterpolator exists from API 21. Control points (0.4, 0) and (0.2, 1) give an
    /// ease-in-out curve, and older versions fall back to AccelerateDecelerateInterpolator.
    /// </summary>
    private ITimeInterpolator CreateCustomInterpolator()
    {
        if ((int)Build.VERSION.SdkInt >= 21) // Android 5.0+
        {
            return new PathInterpolator(0.4f, 0f, 0.2f, 1f);
        }
        else
        {
            return new AccelerateDecelerateInterpolator();
        }
    }
}
