/*
 * Base for shape glyphs, keeping a pen and a brush built from border colour, border width, fill
 * colour and hatch style. Each setter rebuilds the matching drawing object only when the value
 * really changes and then invalidates the glyph, so subclasses just read Pen and Brush when
 * rendering. Defaults are a black border 1.2 wide and a transparent fill.
 */
using System;
using Special.Gui;
using Special.Drawing;
using System.Drawing;
using DevExpress.XtraPrinting;
using System.Xml.Serialization;

namespace Alnotor.GlyphDesigner
{
	public abstract class ShapeGlyph : Glyph, IGlyphVisible
	{
		private Special.Drawing.Pen pen;
		private Special.Drawing.Brush brush;
		private Color borderColor = Color.Black;
        private float borderWidth = 1.2f;
		private Color brushColor = Color.Transparent;
		private HatchStyle hatchStyle = HatchStyle.None;

		public ShapeGlyph():base()
		{
			pen = new Special.Drawing.Pen(borderColor, borderWidth);
			brush = new Special.Drawing.Brush(brushColor);
		}

		[XmlIgnore]
		public SizeF SizeInMillimeter
		{
			get
			{
				// Size is treated as hundredths of an inch (100 dpi) and converted to millimetres.
				return GraphicsUnitConverter.Convert(Size, 100, GraphicsDpi.Millimeter);
			}
			set
			{
				SizeF sizeInSystemUnit = GraphicsUnitConverter.Convert(value, GraphicsDpi.Millimeter, 100);
				// The setter truncates to whole units, so reading back after a set can give a
				// slightly smaller size.
				this.Size = new Size((int)sizeInSystemUnit.Width, (int)sizeInSystemUnit.Height);
			}
		}


		public Special.Drawing.Pen Pen
		{
			get
			{
				
				return pen;
			}
		}
		public Special.Drawing.Brush Brush
		{
			get
			{
				return brush;
			}
		}
		
		public System.Drawing.Color BorderColor
		{
			get
			{
				return borderColor;
			}
			set
			{
				if(borderColor != value)
				{
					borderColor = value;
					OnPenChanged();
				}
			}
		}
		public float BorderWidth
		{
			get
			{
				return borderWidth;
			}
			set
			{
				if(borderWidth != value)
				{
					borderWidth = value;
					OnPenChanged();
				}
			}
		}
		
		public System.Drawing.Color BrushColor
		{
			get
			{
				return brushColor;
			}
			set
			{
				if(brushColor != value)
				{
					brushColor = value;
					OnBrushChanged();
				}
			}
		}
		
		public HatchStyle HatchStyle
		{
			get
			{
				return hatchStyle;
			}
			set
			{
				if(hatchStyle != value)
				{
					hatchStyle = value;
					OnBrushChanged();
				}
			}
		}
		
		protected virtual void OnPenChanged()
		{
			// A new pen replaces the old one rather than changing it, so code holding the previous
			// Pen keeps the old colour and width.
			pen = new Special.Drawing.Pen(borderColor, borderWidth);
			
			Invalidate();
		}
		
		protected virtual void OnBrushChanged()
		{
			// Any hatch style but None gives a hatch brush in the fill colour, its enum value cast
			// to the System.Drawing hatch style.
			if(hatchStyle != HatchStyle.None)
			{
				brush = new Special.Drawing.HatchBrush(brushColor, (System.Drawing.Drawing2D.HatchStyle)hatchStyle);
			}
			else
			{
				brush = new Special.Drawing.Brush(brushColor);
			}
			Invalidate();
		}

		[XmlIgnore]
		public string GlyphVisible 
		{
			get;set;
		}
	}
}
