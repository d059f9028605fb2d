// Stand-in for DevExpress.Utils, DevExpress.LookAndFeel and DevExpress.Data (DevExpress WinForms): appearances,
// tool tips, formats and enums. Only the members the designer (073) and the label designer (061) call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }
	public enum FormatType { None, Numeric, DateTime, Custom }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum VertAlignment { Default, Top, Center, Bottom }
	public enum WordWrap { Default, NoWrap, Wrap }
	public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
	public enum ToolTipType { Default, Standard, SuperTip }

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }
		public WordWrap WordWrap { get; set; }
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
		public bool UseBorderColor { get; set; }
		public bool UseImage { get; set; }
	}

	/// <summary>Colours, font and text layout of a painted element; draws its background and text.</summary>
	public class AppearanceObject
	{
		public Color BackColor { get; set; } = Color.Empty;
		public Color BackColor2 { get; set; } = Color.Empty;
		public Color ForeColor { get; set; } = Color.Empty;
		public Color BorderColor { get; set; } = Color.Empty;
		public Font Font { get; set; } = Control.DefaultFont;
		public TextOptions TextOptions { get; } = new TextOptions();
		public AppearanceOptions Options { get; } = new AppearanceOptions();

		public void Assign(AppearanceObject source)
		{
			BackColor = source.BackColor; BackColor2 = source.BackColor2; ForeColor = source.ForeColor; BorderColor = source.BorderColor; Font = source.Font;
		}

		StringFormat Format()
		{
			var f = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
			f.Alignment = TextOptions.HAlignment == HorzAlignment.Center ? StringAlignment.Center
				: TextOptions.HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
			if (TextOptions.WordWrap != WordWrap.Wrap) f.FormatFlags |= StringFormatFlags.NoWrap;
			return f;
		}

		public void DrawBackground(GraphicsCache cache, Rectangle bounds) { DrawBackground(cache.Graphics, cache, bounds); }

		public void DrawBackground(Graphics graphics, GraphicsCache cache, Rectangle bounds)
		{
			Color c = BackColor.IsEmpty ? SystemColors.Window : BackColor;
			using (var b = new SolidBrush(c)) graphics.FillRectangle(b, bounds);
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
		{
			using (var b = new SolidBrush(ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor)) DrawString(cache, text, bounds, b);
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush foreBrush)
		{
			using (StringFormat f = Format()) cache.Graphics.DrawString(text ?? "", Font ?? Control.DefaultFont, foreBrush, bounds, f);
		}

		public SizeF CalcTextSize(Graphics g, string text, int width)
		{
			return g.MeasureString(text ?? "", Font ?? Control.DefaultFont, width);
		}
	}

	/// <summary>The graphics of one paint, with cached brushes and pens.</summary>
	public class GraphicsCache : IDisposable
	{
		readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
		public GraphicsCache(Graphics graphics) { Graphics = graphics; }
		public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { }
		public Graphics Graphics { get; private set; }

		public Brush GetSolidBrush(Color color)
		{
			SolidBrush b;
			if (!brushes.TryGetValue(color, out b)) brushes[color] = b = new SolidBrush(color);
			return b;
		}

		public void FillRectangle(Brush brush, Rectangle r) { Graphics.FillRectangle(brush, r); }
		public void DrawString(string text, Font font, Brush brush, Rectangle r, StringFormat format) { Graphics.DrawString(text, font, brush, r, format); }
		public void Dispose() { foreach (SolidBrush b in brushes.Values) b.Dispose(); brushes.Clear(); }

		readonly Dictionary<KeyValuePair<Font, FontStyle>, Font> fonts = new Dictionary<KeyValuePair<Font, FontStyle>, Font>();

		/// <summary>The font in another style, made once per cache.</summary>
		public Font GetFont(Font font, FontStyle style)
		{
			if (font.Style == style) return font;
			Font f;
			var key = new KeyValuePair<Font, FontStyle>(font, style);
			if (!fonts.TryGetValue(key, out f)) fonts[key] = f = new Font(font, style);
			return f;
		}
	}

	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; } = "";
		public IFormatProvider Format { get; set; }
		public string GetDisplayText(object value)
		{
			if (value == null) return "";
			if (!string.IsNullOrEmpty(FormatString) && value is IFormattable) return ((IFormattable)value).ToString(FormatString, Format);
			return value.ToString();
		}
	}

	/// <summary>A list of images (an ImageList underneath).</summary>
	public class ImageCollection : Component
	{
		readonly ImageList list = new ImageList();
		public ImageCollection() { }
		public ImageCollection(IContainer container) { if (container != null) container.Add(this); }
		public ImageList.ImageCollection Images { get { return list.Images; } }
		public Size ImageSize { get { return list.ImageSize; } set { list.ImageSize = value; } }
		public Color TransparentColor { get { return list.TransparentColor; } set { list.TransparentColor = value; } }
		public object ImageStream { get; set; }
		public static implicit operator ImageList(ImageCollection c) { return c == null ? null : c.list; }
	}

	public class ToolTipControlInfo
	{
		public ToolTipControlInfo() { }
		public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
		public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
		public ToolTipControlInfo(object obj, string text, bool immediate, ToolTipIconType iconType) : this(obj, text) { Immediate = immediate; IconType = iconType; }
		public ToolTipControlInfo(object obj, string text, string title, bool immediate, ToolTipIconType iconType) : this(obj, text, immediate, iconType) { Title = title; }
		public object Object { get; set; }
		public string Text { get; set; }
		public string Title { get; set; }
		public bool Immediate { get; set; }
		public ToolTipIconType IconType { get; set; }
		public ToolTipType ToolTipType { get; set; }
		public Rectangle ToolTipPosition { get; set; }
	}

	public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);
	public delegate void ToolTipControllerCalcSizeEventHandler(object sender, ToolTipControllerCalcSizeEventArgs e);
	public delegate void ToolTipControllerCustomDrawEventHandler(object sender, ToolTipControllerCustomDrawEventArgs e);

	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
	{
		public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object obj, ToolTipControlInfo info, Point point)
		{
			SelectedControl = control; SelectedObject = obj; Info = info; ControlMousePosition = point;
		}
		public Control SelectedControl { get; private set; }
		public object SelectedObject { get; private set; }
		public ToolTipControlInfo Info { get; set; }
		public Point ControlMousePosition { get; private set; }
	}

	public class ToolTipControllerCalcSizeEventArgs : EventArgs
	{
		public ToolTipControllerCalcSizeEventArgs(Control control, object obj, string text, string title)
		{
			SelectedControl = control; SelectedObject = obj; ToolTip = text; Title = title;
		}
		public Control SelectedControl { get; private set; }
		public object SelectedObject { get; private set; }
		public string ToolTip { get; set; }
		public string Title { get; set; }
		public Size Size { get; set; }
		public Point Position { get; set; }
	}

	public class ToolTipControllerCustomDrawEventArgs : EventArgs
	{
		public ToolTipControllerCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds) { Cache = cache; Bounds = bounds; }
		public GraphicsCache Cache { get; private set; }
		public Rectangle Bounds { get; private set; }
		public bool Handled { get; set; }
	}

	/// <summary>Shows tool tips over the controls it is given; asks GetActiveObjectInfo what to show at the mouse.</summary>
	public class ToolTipControllerShowEventArgs : EventArgs
	{
		public string ToolTip { get; set; }
		public ToolTipIconType IconType { get; set; }
		public bool Rounded { get; set; }
		public Control SelectedControl { get; set; }
		public object SelectedObject { get; set; }
	}

	public class ToolTipController : Component
	{
		readonly ToolTip tip = new ToolTip();
		public ToolTipController() { }
		public ToolTipController(IContainer container) { if (container != null) container.Add(this); }
		public static ToolTipController DefaultController { get; } = new ToolTipController();
		public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
		public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
		public int ReshowDelay { get { return tip.ReshowDelay; } set { tip.ReshowDelay = value; } }
		public bool AllowHtmlText { get; set; }
		public bool Rounded { get; set; }
		public bool ShowBeak { get; set; }
		public bool Active { get { return tip.Active; } set { tip.Active = value; } }
		public ToolTipIconType IconType { get; set; }
		public ToolTipType ToolTipType { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
		public event ToolTipControllerCalcSizeEventHandler CalcSize;
		public event ToolTipControllerCustomDrawEventHandler CustomDraw;
		public event EventHandler BeforeShow;

		/// <summary>Asks the handler for the tip at a point of control.</summary>
		public ToolTipControlInfo GetInfo(Control control, Point point)
		{
			var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, point);
			OnGetActiveObjectInfo(e);
			return e.Info;
		}

		protected virtual void OnGetActiveObjectInfo(ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (GetActiveObjectInfo != null) GetActiveObjectInfo(this, e);
		}

		public void SetToolTip(Control control, string text) { tip.SetToolTip(control, text); }
		public string GetToolTip(Control control) { return tip.GetToolTip(control); }

		public void ShowHint(ToolTipControlInfo info, Point screenPoint)
		{
			if (info != null) ShowHint(info.Text, screenPoint);
		}

		public ToolTipControllerShowEventArgs CreateShowArgs() { return new ToolTipControllerShowEventArgs(); }

		public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPoint)
		{
			if (args != null) ShowHint(args.ToolTip, screenPoint);
		}

		public void ShowHint(string text, Point screenPoint)
		{
			Form form = Form.ActiveForm;
			if (form == null || string.IsNullOrEmpty(text)) return;
			if (BeforeShow != null) BeforeShow(this, EventArgs.Empty);
			tip.Show(text, form, form.PointToClient(screenPoint), AutoPopDelay > 0 ? AutoPopDelay : 5000);
		}

		public void ShowHint(string text, string title, Control control, Point point) { if (control != null) tip.Show(text, control, point); }
		public void HideHint() { Form form = Form.ActiveForm; if (form != null) tip.Hide(form); }
		protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }

		/// <summary>The tips' look (older name of Appearance).</summary>
		public AppearanceObject Style { get { return Appearance; } }
	}
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

	public class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
		public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Flat;
		public bool UseDefaultLookAndFeel { get; set; } = true;
		public bool UseWindowsXPTheme { get; set; }
		public string SkinName { get; set; }
		public void SetSkinStyle(string skinName) { SkinName = skinName; Style = LookAndFeelStyle.Skin; }
		public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefault) { Style = style; UseWindowsXPTheme = useWindowsXPTheme; UseDefaultLookAndFeel = useDefault; }
	}

	public class DefaultLookAndFeel : Component
	{
		public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
	}
}

namespace DevExpress.Data
{
	public enum ColumnSortOrder { None, Ascending, Descending }
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
