/*
 * Turns grip drags into events: it reports when a move starts and ends and, instead of moving the
 * grip, passes each offset out as LocationChanging so listeners decide how the shape resizes.
 */
using System;
using Special.Gui;
using Special.Drawing;
using Special.Design;

namespace Alnotor.GlyphDesigner
{
	public class ShapeSizingGripInspector : MovingGripInspector
	{
		public ShapeSizingGripInspector(ShapeSizingGrip shapeSizingGrip) 
			:base(shapeSizingGrip)
		{
		}
		public ShapeSizingGrip ShapeSizingGrip
		{
			get
			{
				return movingGrip as ShapeSizingGrip;
			}
		}

		public event EventHandler MovingStarted;
		public event EventHandler MovingEnds;
		public event LocationChangingEventHandler LocationChanging;
		
		protected override void OnMovingStarted()
		{
			base.OnMovingStarted();
			if(MovingStarted != null)
			{
				MovingStarted(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// With no handler attached the offset is simply dropped and nothing moves.
		/// </summary>
		protected override void ChangeLocation(int dx, int dy)
		{
			if(LocationChanging != null)
			{
				LocationChanging(this, new LocationChangingEventArgs(dx, dy));
			}
		}
		
		protected override void OnMovingEnds()
		{
			if(MovingEnds != null)
			{
				MovingEnds(this, EventArgs.Empty);
			}
		}
	}
}
