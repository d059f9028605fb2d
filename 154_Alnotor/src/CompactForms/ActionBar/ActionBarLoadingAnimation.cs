/*
 * Draws a loading indicator of diagonal translucent white stripes that slide across the host view,
 * used as that view's drawable. Stripe position comes from the wall clock, while a repeating
 * ValueAnimator only paces redraws by invalidating the view on each update. Init creates the
 * paints and the animator, Start runs the animator, and Draw paints only while it is running. Stop
 * merely records a request, and the update listener cancels the animator once a second has passed
 * without a new Start.
 */
using System;
using Android.Animation;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;

namespace Alnotor.CompactForms.ActionBar
{
	internal class ActionBarLoadingAnimation : Android.Graphics.Drawables.Drawable
	{
		/// <summary>
		/// One full cycle in which the stripes shift by one tile width (twice the view height).
		/// </summary>
		private static long STRIPE_CYCLE_MS = 1500;
		/// <summary>
		/// Length of one animator repeat; the animated value is never read, so this only sets how
		/// the repeats run, not how fast the stripes move.
		/// </summary>
		private static long UPDATE_ANIM_MS = 300;

		private View mainView;
		private Paint tilePaint;
		private Paint stripePaint;

		Canvas progressCanvas;
		Bitmap progressBitmap;
		Bitmap stripeTile;

		ValueAnimator progressAnimator;
		private bool _animationRequested = false;
		/// <summary>
		/// Time of the latest Start or Stop; the update listener measures the one-second grace
		/// period from it.
		/// </summary>
		private DateTime requestTime = DateTime.MinValue;

		public ActionBarLoadingAnimation(View mainView)
		{
			this.mainView = mainView;
			this.Init();
		}

		~ActionBarLoadingAnimation()
		{
			if (progressBitmap != null)
			{
				progressBitmap.Dispose();
				progressBitmap = null;
			}

			if (stripeTile != null)
			{
				stripeTile.Dispose();
				stripeTile = null;
			}
		}

		/// <summary>
		/// The animator is created here but not started, so Draw paints nothing until Start is
		/// called.
		/// </summary>
		public void Init()
		{
			ValueAnimator.FrameDelay = 15L;
			this.tilePaint = new Paint();

			stripePaint = new Paint();
			stripePaint.SetStyle(Paint.Style.Fill);
			stripePaint.AntiAlias = true;
			stripePaint.Color = Color.White;
			stripePaint.Alpha = 70;

			this.InvalidateDrawCache();
			this.mainView.Invalidate();

			StartStripedAnimation();
		}

		private void InvalidateDrawCache()
		{
			stripeTile = null;
			progressBitmap = null;
			progressCanvas = null;
		}

		#region implemented abstract members of Drawable

		public override int Opacity => 0;

		public override void Draw(Canvas canvas)
		{
			float vWidth = mainView.Width;
			float vHeight = mainView.Height;

			if (vWidth <= 0 || vHeight <= 0)
				return;

			// Once StopImmediately cancels the animator, later draws leave the view without
			// stripes.
			if (!this.progressAnimator.IsRunning)
				return;

			if (progressBitmap == null)
				progressBitmap = Bitmap.CreateBitmap((int)vWidth * 2, (int)vHeight, Bitmap.Config.Argb8888);

			if (progressCanvas == null)
				progressCanvas = new Canvas(progressBitmap);

			progressCanvas.DrawColor(Color.Transparent, PorterDuff.Mode.Clear);

			// Example: with the clock at 750 ms into a cycle, cyclePoint is 0.5, and for a view 40
			// px high totalAnimDx is 40.
			var cycleOffset = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() % STRIPE_CYCLE_MS;
			var cyclePoint = (float)cycleOffset / (float)STRIPE_CYCLE_MS;

			float totalAnimDx = vHeight * 2 * cyclePoint;

			if (stripeTile == null)
				stripeTile = CreateTile(vHeight, stripePaint);

			// Tiles are 2h wide, so with h = 40 and dx = 40 the tiles land at -40, 40, 120 and so
			// on, starting left of zero so the left edge stays covered.
			for (float x = -(vHeight * 2 - totalAnimDx); x < vWidth; x += stripeTile.Width)
			{
				progressCanvas.DrawBitmap(stripeTile, x, 0, tilePaint);
			}

			canvas.DrawBitmap(progressBitmap, 0, 0, tilePaint);
		}

		/// <summary>
		/// The tile is 2h by h with two opposite triangles; placed side by side, they join into
		/// continuous diagonal bands.
		/// </summary>
		static Bitmap CreateTile(float h, Paint stripePaint)
		{
			var tile = Bitmap.CreateBitmap((int)h * 2, (int)h, Bitmap.Config.Argb8888);
			var tileCanvas = new Canvas(tile);
			var path = new Path();

			//треугольник слева вверху
			path.MoveTo(0, 0);
			path.LineTo(0, h);
			path.LineTo(h, 0);
			tileCanvas.DrawPath(path, stripePaint);
			path.Reset();

			//треугольник справа внизу
			path.MoveTo(h, h);
			path.LineTo(h * 2, 0);
			path.LineTo(h * 2, h);
			tileCanvas.DrawPath(path, stripePaint);

			return tile;
		}

		private void StartStripedAnimation()
		{
			mainView.ClearAnimation();
			this.progressAnimator = ValueAnimator.OfFloat(0, 1);
			this.progressAnimator.SetDuration(UPDATE_ANIM_MS);
			this.progressAnimator.RepeatCount = ValueAnimator.Infinite;
			this.progressAnimator.RepeatMode = ValueAnimatorRepeatMode.Restart;
			this.progressAnimator.SetInterpolator(new LinearInterpolator());
		}

		public void Start()
		{
			this.requestTime = DateTime.Now;
			_animationRequested = true;

			// A repeated Start only refreshes the request, so the animator keeps a single
			// listener.
			if (this.progressAnimator.IsRunning)
				return;

			this.progressAnimator.AddUpdateListener(new AnimatorUpdateListener(delegate (global::Android.Animation.ValueAnimator animation)
			{
				// A new Start within the second sets the flag again and keeps the animation alive.
				if (!_animationRequested)
				{
					//если нового запроса на запуск анимации нет в течении некоторого времени
					//то останавливаю анимацию (чтобы канвас перестал перерисовываться и жрать ненужные ресурсы)
					var passed = DateTime.Now - requestTime;
					if (passed.TotalMilliseconds >= 1000)
						this.StopImmediately();
				}

				mainView.Invalidate();
			}));

			this.progressAnimator.Start();
		}

		public void Stop()
		{
			//просто помечаем что запрошено состояние остановки анимации
			//анимация будет фактически остановлена через некоторое время при отсуствии нового запроса на запуск
			this.requestTime = DateTime.Now;
			this._animationRequested = false;
		}

		//эта функция вызывается только если после метода stop не получаем нового запроса старта анимации
		public void StopImmediately()
		{
			this._animationRequested = false;
			this.progressAnimator.RemoveAllListeners();
			this.progressAnimator.Cancel();
		}

		public override void SetAlpha(int alpha)
		{
			this.tilePaint.Alpha = alpha;
		}

		public override void SetColorFilter(ColorFilter colorFilter)
		{
		}

		#endregion

		/// <summary>
		/// Wraps a C# delegate so it can be passed where Android expects an update listener object.
		/// </summary>
		private class AnimatorUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
		{
			Del function;

			internal AnimatorUpdateListener(Del func)
			{
				function = func;
			}

			public void OnAnimationUpdate(global::Android.Animation.ValueAnimator animation)
			{
				function(animation);
			}

			internal delegate void Del(global::Android.Animation.ValueAnimator animation);
		}
	}
}
