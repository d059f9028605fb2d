/*
 * Declares shared contracts for a markup-based forms layer: event delegates, option enums,
 * interfaces for text markup, in-place controls and clickable blocks, and native input structs.
 * ITextMarkupStatic builds ITextMarkup objects from a string or a parsed TextBlock. An ITextMarkup
 * measures and draws its content, returns the IHardBlock found at a point, and passes mouse input
 * through its ITextMarkupEvents. In-place controls share state through InplaceContextStorage,
 * which ITextMarkup, IInplaceControlContext and IInplaceHardBlock all take or expose. The types at
 * the end overlay mouse, keyboard and hardware input data in one union.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Core;
using TheArtOfDev.HtmlRenderer.Core.Dom;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Represents the method that will handle the barcode event.
	/// </summary>
	public delegate void BarcodeEventHandler(object sender, BarcodeEventArgs e);

	/// <summary>
	/// Determines what list belongs to combo box
	/// </summary>
	public enum ComboBoxStyle
	{
		/// <summary>
		/// CustomFixed is 0 and PEK is 1, and Fixed is declared equal to CustomFixed, so
		/// Enum.ToString on 0 may give either name and parsing either name yields 0.
		/// </summary>
		CustomFixed,
		PEK,
		// The name the inplace combo box compares with: the fixed list is CustomFixed
		Fixed = CustomFixed
	}

	/// <summary>
	/// Represents the method that will handle the direction event.
	/// </summary>
	public delegate void DirectionEventHandler(string direction);

	/// <summary>
	/// Flags for exposing WinAPI Fullscreen functions
	/// </summary>
	[Flags]
	public enum FullScreenFlags
	{
		/// <summary>
		/// The values 1, 2, 4, 8, 16 and 32 are single bits and combine, for example HideTaskbar |
		/// HideSipButton = 10. SwHide is 0, so HasFlag(SwHide) is true for any value. SwRestore is
		/// 9, the same bits as ShowTaskbar | HideSipButton, so a combined value of 9 matches both
		/// readings.
		/// </summary>
		SwHide = 0,
		ShowTaskbar = 1,
		HideTaskbar = 2,
		ShowSipButton = 4,
		HideSipButton = 8,
		SwRestore = 0x09,
		ShowStartIcon = 16,
		HideStartIcon = 32
	}

	/// <summary>
	/// Receives the block itself as its only argument, with no sender or event args object.
	/// </summary>
	public delegate void HardBlockEventHandler(IHardBlock block);

	public interface IAnchorHost
	{
		Size ADesignSize { get; set; }
	}
	public interface IBaseForm
	{
		void ProcessLogin();
		void ShowWaitMessage(string strText);
		void HideWaitMessage();
		void RemoveSplashScreen();
	}
	/// <summary>
	/// Interface to be implemented inside markuper tags to support of pure controls reusage via caching
	/// </summary>
	public interface ICacheablePicture : IDisposable
	{
		/// <summary>
		/// Extends IDisposable, so an implementer offers two release calls, Dispose and
		/// CleanNativeResources, and callers choose between them.
		/// </summary>
		void CleanNativeResources();
	}
	public interface IHardBlock : IInteractableBlock
	{
		/// <summary>
		/// Points a block back to an ITextMarkup, the type whose GetButtonForPosition hands out
		/// IHardBlock instances.
		/// </summary>
		ITextMarkup RootMarkuper { get; set; }
	}

	public interface IInplaceControlContext
	{
		/// <summary>
		/// The context creates, updates, saves and detaches a control, so one context can be
		/// attached to and detached from controls separately from the control's own lifetime.
		/// </summary>
		System.Windows.Forms.Control CreateControlWithContext();
		/// <summary>
		/// x and y give a point for placing initial focus inside the newly shown control.
		/// </summary>
		void PerformInitializationFocus(System.Windows.Forms.Control control, int x, int y);
		void UpdateControlWithContext(System.Windows.Forms.Control control);
		void SaveControlContext(System.Windows.Forms.Control ctrl);
		void DetachControlFromContext(System.Windows.Forms.Control ctrl);
		InplaceContextStorage Storage { get; }
		HorizontalAlignment TextAlign { get; set; }
		Color TextColor { get; set; }
		string FontName { get; set; }
		float FontSize { get; set; }
		FontStyle FontStyle { get; set; }
		/// <summary>
		/// Bounds and ContainerBounds are separate settable rectangles, so a control's own area and
		/// its enclosing area are kept apart.
		/// </summary>
		Rectangle Bounds { get; set; }
		Rectangle ContainerBounds { get; set; }
		InplaceControlTextBlock TextBlock { get; set; }
		string ControlId { get; }
		int TabIndex { get; }
		bool InplaceAfterLayout { get; }
		Font CreateFont();
		string AutoKeyboardType { get; }
		/// <summary>
		/// Typed as object, so callers must cast the entered value themselves.
		/// </summary>
		object Value { get; set;  }

		/// <summary>
		/// These two flags tie activation to mouse-down and deactivation to mouse-up as separate
		/// choices.
		/// </summary>
		bool ActivateOnDown { get; }
		bool DeactivateOnUp { get; }
		bool IsEnabled { get; }
	}
	public interface IInplaceControlExternalEvents
	{
		/// <summary>
		/// Carries a single event-args object, unlike the mouse handlers below that take several
		/// arguments.
		/// </summary>
		void OnValueEntered(InplaceValueEnteredEventArgs ea);
	}
	public interface IInplaceHardBlock
	{
		/// <summary>
		/// Unlike IInteractableBlock.Measure, this takes the control id and the shared context
		/// storage, and ignoreConstraint lets a caller request a size without the usual limit.
		/// </summary>
		Size Measure(int width, int maxHeight, string ctrlId, InplaceContextStorage ctx, bool ignoreConstraint);
		void Draw(Graphics g, Rectangle rect, InplaceContextStorage ctx);
		/// <summary>
		/// These getters let a caller ask whether the block needs its CSS width, CSS height or
		/// padding handled during measuring.
		/// </summary>
		bool NeedAdjustCssWidth { get; }
		bool NeedAdjustCssHeight { get; }
		bool IsMeasureWithPaddings { get; }
		bool NeedRefreshListItem { get; }
		void ReleasePushedState(ITextMarkupGraphics gri);
		/// <summary>
		/// Each mouse handler receives the block's rectangle, the owning markup and its graphics
		/// provider, so the block keeps no reference to them.
		/// </summary>
		void OnMouseDown(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri);
		void OnMouseUp(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri);
		void OnMouseMove(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri);
		void OnMouseLeave(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri);
	}
	public interface IInteractableBlock
	{
		Size Measure(int width);
		Size Measure(int width, int maxHeight);
		/// <summary>
		/// The three overloads add maxHeight and then heightHundreedPercent in turn, for callers
		/// that know more of the space available.
		/// </summary>
		Size Measure(int width, int maxHeight, int heightHundreedPercent);
		void Draw(Graphics g, Rectangle rect);
		/// <summary>
		/// Separate draw calls for the normal, pushed and hover states let a caller repaint one
		/// state without rebuilding the block.
		/// </summary>
		void DrawNotPushed(Graphics g, Rectangle rect);
		void DrawPushed(Graphics g, Rectangle rect);
		void DrawHover(Graphics g, Rectangle rect);
		void RefreshContent();

		AnchorStyles VerticalAlignment { get; set; }
		string Direction { get; set; }

		/// <summary>
		/// Get-only, so callers read the last rectangle but only the implementation changes it.
		/// </summary>
		Rectangle LastRectangle { get; }
		/// <summary>
		/// Set-only, so a font can be assigned but not read back through this interface.
		/// </summary>
		Font Font { set; }

		bool Enabled { get; set; }

		string GetAttribute(string name);
	}

	public interface IKeysDispatcher
	{
		/// <summary>
		/// Key down, key up and key press arrive as three calls, in the same split that Windows
		/// Forms uses.
		/// </summary>
		void AcceptKeyDown(KeyEventArgs e);
		void AcceptKeyUp(KeyEventArgs e);
		void AcceptKeyPress(KeyPressEventArgs e);
	}

	public interface ITextBlockParser
	{
		/// <summary>
		/// throwExp chooses whether a parse failure throws, and trim is a flag passed through to
		/// the parser.
		/// </summary>
		TextBlock Parse(string str, bool throwExp, bool trim);
	}

	public interface ITextMarkup
	{
		bool Trimmed { get; }
		bool Refresh(System.Windows.Forms.Control control, Font font);
		/// <summary>
		/// Unsigned, so a negative line limit cannot be stored.
		/// </summary>
		uint MaxLinesCount { get; set; }
		SizeF MeasureText(int width);
		SizeF MeasureText(int width, int maxHeight);
		SizeF MeasureText(int width, int maxHeight, Color foreColor, ContentAlignment sf);
		SizeF MeasureText(Color foreColor, RectangleF rect, ContentAlignment sf);

		/// <summary>
		/// Takes four separate padding values on top of width and maxHeight.
		/// </summary>
		SizeF MeasureText(int width, int maxHeight, int padLeft, int padRight, int padTop, int padBottom);

		void DrawText(Graphics g, Color foreColor, RectangleF rect, ContentAlignment sf);

		IHardBlock GetButtonForPosition(Point pt);
		/// <summary>
		/// Gives the style in effect at one character index of the text.
		/// </summary>
		MarkupCharStyle this[int charIndex] { get; }
		/// <summary>
		/// Returns a float for each character for the given font and control.
		/// </summary>
		Dictionary<char, float> MeasureTable(Font font, System.Windows.Forms.Control control);
		ITextMarkupEvents EventsInterface { get; }
		InplaceContextStorage ContextStorage { get; }

		System.Windows.Forms.Control MarkuperControl { get; }
		void UpdateContextClass(IInplaceControlContext ctx, string pseduClass);
		void UpdateCssBoxPseudoClass(string normalClass, string pseduClass);

		TextBlock RootTextBlock { get; }

		bool CharWrapEnabled { get;  set; }
		void ResetAfterLayoutControls();
		string ParsedTemplate { get; }


	}
	public interface ITextMarkupEvents
	{
		/// <summary>
		/// In this namespace MouseEventHandler resolves to the one-argument delegate declared
		/// below, not the Windows Forms delegate, so nextHandler gets only the MouseEventArgs.
		/// </summary>
		object OnMouseDown(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper, System.Drawing.Rectangle sourceRect, MouseEventHandler nextHandler);
		object OnMouseUp(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper, System.Drawing.Rectangle sourceRect, MouseEventHandler nextHandler);
		object OnMouseMove(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper, System.Drawing.Rectangle sourceRect, MouseEventHandler nextHandler);

		/// <summary>
		/// These overloads match the ones above, without a next handler to pass on to.
		/// </summary>
		object OnMouseDown(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper, System.Drawing.Rectangle sourceRect);
		object OnMouseUp(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper, System.Drawing.Rectangle sourceRect);
		object OnMouseMove(object sender, MouseEventArgs e, ITextMarkupGraphics gri, ITextMarkup markuper, System.Drawing.Rectangle sourceRect);

		/// <summary>
		/// A settable flag shared by all mouse calls of one events object.
		/// </summary>
		bool UILocked { get;  set; }
	}

	public interface ITextMarkupGraphics
	{
		/// <summary>
		/// The memory variants return Graphics over an in-memory surface for the rectangle, and
		/// GetMemoryImage returns an image of that surface.
		/// </summary>
		Graphics CreateBackgroundMemoryGraphics(Rectangle r);
		Graphics CreateMemoryGraphics(Rectangle r);
		Graphics CreateMemoryGraphics(Rectangle r, bool paintBackgorund);
		Image GetMemoryImage();
		Graphics CreateControlGraphics(Rectangle r);
		System.Windows.Forms.Control InplaceParentControl { get; }

	}
	public interface ITextMarkupSessionUtils
	{
		object ExtractTemplate(string template, Alnotor.Parsing.ILocalScope localScope);
		/// <summary>
		/// The params array lets a caller pass zero or more name-value session updates after the
		/// template.
		/// </summary>
		object ExtractTemplate(string template, params KeyValuePair<string, object>[] sessionUpdates);
		void SetTemplateValue(string template, object value);
		void SetTemplateValue(string template, object value, params KeyValuePair<string, object>[] sessionUpdates);
		object GetVariable(string name, Alnotor.Parsing.ILocalScope localScope);
		void SetVariable(string name, object value);
		/// <summary>
		/// tb and fastIndex are ref, so the implementer can replace them and the caller's variables
		/// keep the new values for the next call.
		/// </summary>
		string GetTemplateValueCached(string template, string objectTemplateName, object value, ref TextBlock tb, ref int fastIndex);
		string EvaluteTemplate(string template, Alnotor.Parsing.ILocalScope localScope);
	}
	public interface ITextMarkupStatic
	{
		SizeF MeasureText(string text, Font font, System.Windows.Forms.Control control, int width);
		SizeF MeasureText(string text, Font font, System.Windows.Forms.Control control, int width, int height);
		SizeF MeasureTextOnlyText(string text, Font font, System.Windows.Forms.Control control, Graphics g, int width);
		SizeF MeasureText(string text, Font font, System.Windows.Forms.Control control, Graphics g, int width);

		void DrawText(string str, System.Windows.Forms.Control control, Graphics g, Font font, Color foreColor, RectangleF rect, ContentAlignment sf);
		Dictionary<char, float> GetMeasureTable(Font font, System.Windows.Forms.Control control);

		/// <summary>
		/// Builds a class name from a base class, a default and three state flags.
		/// </summary>
		string GetControlClassName(string controlClass, string defaultClass, bool enabled, bool pushed, bool hover);

		ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control);
		ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control, bool trim);
		ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control, Graphics g);
		ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control, Graphics g, bool trim);
		ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control);
		ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, bool trim);
		ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, Graphics g);
		ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, Graphics g, bool trim);
		/// <summary>
		/// Gives a markup with no text, built from the same font, control, graphics and trim inputs
		/// as the overloads above.
		/// </summary>
		ITextMarkup GetEmptyMarkup(Font font, System.Windows.Forms.Control control, Graphics g, bool trim);
		void DrawControlFace(MarkuperDrawSource src, Graphics g, Rectangle rect, string faceStyle);
		void DrawControlFace(MarkuperDrawSource src, Graphics g, Rectangle rect, string faceStyle, Color backgroundColor);

		bool HasGlobalCssStyle(string className);
		/// <summary>
		/// Global CSS styles are added by definition string and cleared all at once by
		/// ResetCssStyles.
		/// </summary>
		void DefineCssStyle(string styleDef);
		void ResetCssStyles();
		IDictionary<string, object> GetGlobalCssStyleProperties(string className, string styleAttribute);
		IDictionary<string, string> GetClassCssProperties(string className);

		Color GetCssColor(string strColor);
	}

	public interface ImageLoader
	{
		/// <summary>
		/// Returns the image and, through the out parameter, the absolute path it was loaded from.
		/// </summary>
		Image LoadImage(string path, out string absolutePath);
		/// <summary>
		/// Lets the loader say whether a path's image may be cached.
		/// </summary>
		bool CanCache(string path);
	}
}
namespace Alnotor.CompactForms.Controllers
{
	public interface ITemplateController
	{
		/// <summary>
		/// Loads a template by path, then RefreshTemplateView redraws it and can optionally
		/// invalidate.
		/// </summary>
		void LoadTemplate(string path);
		void RefreshTemplateView(bool invalidate);
		void OnPaint(PaintEventArgs e);
	}
}
namespace Alnotor.CompactForms
{
	/// <summary>
	/// Inplace keyboard lock type
	/// </summary>
	public enum InplaceKbdLockType
	{
		/// <summary>
		/// None is 0 and ZeroOrEmptyNumber is 1.
		/// </summary>
		None,
		ZeroOrEmptyNumber
	}
	/// <summary>
	/// Length uits enum
	/// </summary>
	public enum LengthUnits
	{
		/// <summary>
		/// Pixels is 0 and Percents is 1; Percent is given the value of Percents, so the next
		/// member, Dips, counts on from 1 and gets 2.
		/// </summary>
		Pixels,
		Percents,
		// The names the client's other files use: Percent is Percents; Dips are pixels at 96 dpi, scaled to the screen
		Percent = Percents,
		Dips
	}

	/// <summary>
	/// Different kind of ListBoxes for markuper
	/// </summary>
	public enum ListBoxAppearance
	{
		/// <summary>
		/// The explicit values are List = 0 and SingleItem = 1.
		/// </summary>
		List = 0,
		SingleItem = 1
	}

	enum LogProcessingFormState
	{
		/// <summary>
		/// With no access modifier this enum is internal to the assembly.
		/// </summary>
		Unknown = 0,
		PendingOperation,
		CancelOperationRequest
	}

	/// <summary>
	/// What part of markuper is handle drawing request
	/// </summary>
	public enum MarkuperDrawSource
	{
		/// <summary>
		/// Used as the src argument of ITextMarkupStatic.DrawControlFace, with None as 0.
		/// </summary>
		None = 0,
		Block,
		Control
	}

	/// <summary>
	/// Represents the method that will handle the mouse event.
	/// </summary>
	public delegate void MouseEventHandler(MouseEventArgs e);

	/// <summary>
	/// Identifies operational system the device is running on
	/// </summary>
	public enum OSVersion
	{
		/// <summary>
		/// Mobile is 0 and CE is 1.
		/// </summary>
		Mobile = 0,
		CE = 1
	}

	/// <summary>
	/// Represents the method that handles callback from flow management actions
	/// </summary>
	public delegate void OnDirectionCallback(string strDirection, string actionType);

	/// <summary>
	/// Determines display colorfulness.
	/// </summary>
	public enum ScreenMode
	{
		/// <summary>
		/// FullColor is 0, so it is the default value of a ScreenMode field.
		/// </summary>
		FullColor = 0,
		BW
	}

	public enum StylePaletteType
	{
		/// <summary>
		/// Default palette.
		/// </summary>
		Light,

		/// <summary>
		/// Style palette with dark background and faces 
		/// </summary>
		Dark
	}

	/// <summary>
	/// Defines how section to be autosized to specific content
	/// </summary>
	public enum TextSizeMode
	{
		/// <summary>
		/// None is 0, so it is the default value of a TextSizeMode field.
		/// </summary>
		None,
		ToFitGliph,
		ToFitFont
	}

	enum VisualizationType
	{
		/// <summary>
		/// Internal to the assembly, with PendingLabel as 0.
		/// </summary>
		PendingLabel,
		PendingClock
	}
}
namespace Alnotor.CompactForms.WindowsInput.Native
{
	internal struct HARDWAREINPUT
	{
		/// <summary>
		/// One 32-bit message value followed by two 16-bit parameter halves.
		/// </summary>
		public uint Msg;
		public ushort ParamL;
		public ushort ParamH;
	}

	internal struct INPUT
	{
		/// <summary>
		/// Holds an InputType value cast to uint, which tells which view of Data is meaningful.
		/// </summary>
		public uint Type;
		public MOUSEKEYBDHARDWAREINPUT Data;
	}

	internal enum InputType : uint
	{
		Mouse,
		Keyboard,
		/// <summary>
		/// Mouse is 0, Keyboard is 1 and Hardware is 2; INPUT_KEYBOARD is also 1.
		/// </summary>
		Hardware,
		// The name InplaceKeyboardKeyGenerator sends a key under
		INPUT_KEYBOARD = Keyboard
	}

	internal struct KEYBDINPUT
	{
		public ushort KeyCode;
		public ushort Scan;
		public uint Flags;
		public uint Time;
		/// <summary>
		/// IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one, so this struct's size
		/// depends on the process.
		/// </summary>
		public IntPtr ExtraInfo;
	}

	internal struct MOUSEINPUT
	{
		public int X;
		public int Y;
		public uint MouseData;
		public uint Flags;
		public uint Time;
		public IntPtr ExtraInfo;
	}

	[StructLayout(LayoutKind.Explicit)]
	internal struct MOUSEKEYBDHARDWAREINPUT
	{
		/// <summary>
		/// All three views start at offset 0, so they share the same bytes: writing one overwrites
		/// the others, and the union is as large as its largest member.
		/// </summary>
		[FieldOffset(0)]
		public MOUSEINPUT Mouse;
		[FieldOffset(0)]
		public KEYBDINPUT Keyboard;
		[FieldOffset(0)]
		public HARDWAREINPUT Hardware;
	}
}
namespace Alnotor.CompactForms.MaskedEditText
{
	public enum KeyboardType
	{
		/// <summary>
		/// None is 0, Numeric is 1 and Alphanumeric is 2.
		/// </summary>
		None,
		Numeric,
		Alphanumeric
	}
}
namespace MathParser
{
	public enum Mode
	{
		/// <summary>
		/// RAD is 0, DEG is 1 and GRAD is 2.
		/// </summary>
		RAD,
		DEG,
		GRAD
	}
}
