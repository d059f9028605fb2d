/*
 * Turns grip drags into rotation steps: for each offset it measures the angle of the grip centre
 * around the grip's rotation centre before and after the move, sums the difference, and publishes
 * it in 3-degree steps through RotationAngleChanged. Starting a move resets both angles and raises
 * RotationStarted; ending raises RotationEnds. The grip itself still moves by every offset.
 */
using System;
using Special.Gui;
using Special.Drawing;
using Special.Design;

namespace Alnotor.GlyphDesigner
{
	public class ShapeRotatingGripInspector : ShapeSizingGripInspector
	{
		/// <summary>
		/// rotationAngle is the last step published, not a running total; pendingAngle keeps the
		/// remainder below one step.
		/// </summary>
		private float rotationAngle;
		private float pendingAngle;
		public ShapeRotatingGripInspector(ShapeSizingGrip shapeSizingGrip) : base(shapeSizingGrip)
		{
		}
		
		public event EventHandler RotationStarted;
		public event EventHandler RotationEnds;
		public event EventHandler RotationAngleChanged;
		
		public float RotationAngle
		{
			get
			{
				return rotationAngle;
			}
		}
		
		protected override void OnMovingStarted()
		{
			rotationAngle = 0;
			pendingAngle = 0;
			if(RotationStarted != null)
			{
				RotationStarted(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// Returns degrees from -180 to 180, measured from the downward y axis and positive towards
		/// +x; e.g. a point straight right gives asin 90 and acos 90, so 90, and one straight above
		/// gives acos 180, so 180.
		/// </summary>
		private float GetAngle(Point rotationCenterPoint, Point parentPoint)
		{
			double distance = Math.Sqrt(
				(parentPoint.X - rotationCenterPoint.X) * (parentPoint.X - rotationCenterPoint.X) + 
				(parentPoint.Y - rotationCenterPoint.Y) * (parentPoint.Y - rotationCenterPoint.Y)
				);
			float sin = (float)(Math.Asin((parentPoint.X - rotationCenterPoint.X)/(distance)) * 180 / Math.PI);
			float cos = (float)(Math.Acos((parentPoint.Y - rotationCenterPoint.Y)/(distance)) * 180 / Math.PI);
			float angle = 0;
			if(sin >= 0)
			{
				if(sin <= 90 && cos <= 90)
				{
					angle = sin;
				}
				else if(cos >= 90)
				{
					angle = cos;
				}
			}
			else
			{
				if(cos <= 90)
				{
					angle = sin;
				}
				else
				{
					angle = -cos;
				}
			}
			return angle;
		}
		
		protected override void ChangeLocation(int dx, int dy)
		{
			//Высчитываю позицию центра.
			float oldAngle = GetAngle(ShapeSizingGrip.RotationCenter,
			                          new Point(ShapeSizingGrip.CenterPoint.X,
			                                    ShapeSizingGrip.CenterPoint.Y));
			Point gspFuture = 
				new Point(dx + ShapeSizingGrip.CenterPoint.X, 
				          dy + ShapeSizingGrip.CenterPoint.Y);
			float newAngle = GetAngle(ShapeSizingGrip.RotationCenter, gspFuture);
			// Changes below 3 degrees are carried over to later steps. The angle snaps to multiples
			// of 3 toward zero, for example 7.9 becomes 7 and then 6.
			float delta = oldAngle - newAngle;
			// A point on the rotation centre gives zero distance and a NaN angle; such a step is
			// skipped so the pending sum stays a number.
			if(!float.IsNaN(delta))
			{
				pendingAngle += delta;
			}
			if(Math.Abs(pendingAngle) >= 3)
			{
				float angle = ((int)pendingAngle)/3 * 3;
				pendingAngle -= angle;
				rotationAngle = angle;
				if(RotationAngleChanged != null)
				{
					RotationAngleChanged(this, EventArgs.Empty);
				}
			}
			// The grip moves here directly, since this override does not raise LocationChanging as
			// the sizing inspector does.
			ShapeSizingGrip.Location += new Point(dx, dy);
		}
		
		protected override void OnMovingEnds()
		{
			if(RotationEnds != null)
			{
				RotationEnds(this, EventArgs.Empty);
			}
		}
	}
}
