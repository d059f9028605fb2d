using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Alnotor.Parsing.TextMarkup;
using Alnotor.UI.Themes;
using TheArtOfDev.HtmlRenderer.Core;
using TheArtOfDev.HtmlRenderer.Core.Entities;
using TheArtOfDev.HtmlRenderer.Core.Dom;
using TheArtOfDev.HtmlRenderer.Core.Handlers;
using TheArtOfDev.HtmlRenderer.Core.Parse;
using TheArtOfDev.HtmlRenderer.Core.Utils;
using TheArtOfDev.HtmlRenderer.Core.Adapters;
using TheArtOfDev.HtmlRenderer.Compact;
using TheArtOfDev.HtmlRenderer.Compact.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Compact.Utilities;
using Alnotor.Warehouse.Compact.Forms;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Разметка настоящим HTML.
	/// </summary>
	public class TextMarkupCss : TextMarkupOwn
	{
		/// <summary>
		/// Размер контейнера при -1 по высоте.
		/// </summary>
		private const int MAX_DIMENTION_INT = 100000;

		/// <summary>
		/// Классы внешнего представления.
		/// </summary>
		public class TextMarkupCssStatic : TextMarkupOwn.TextMarkupOwnStatic
		{
			/// <summary>
			/// Словарь быстрого определения наличия стиля.
			/// </summary>
			private static Dictionary<string, bool> _hasStyleDictionary;

			/// <summary>
			/// Процедуры классов предоставления доступа
			/// к публичным функция <c>TextMarkup</c>-файла через интерфейс.
			/// </summary>
			public TextMarkupCssStatic()
				: base()
			{
			}

			/// <summary>
			/// Замер текста без разметки и только.
			/// </summary>
			/// <param name="text">Текст.</param>
			/// <param name="font">Используемый шрифт.</param>
			/// <param name="control">Контрол-хозяин.</param>
			/// <param name="g">Графический контекст.</param>
			/// <param name="width">Допустимый размер.</param>
			/// <returns>Итоговый размер.</returns>
			public override SizeF MeasureTextOnlyText(string text, System.Drawing.Font font, Control control, Graphics g, int width)
			{
				return base.MeasureTextOnlyText(text, font, control, g, width);
			}

			/// <summary>
			/// Разметка текста.
			/// </summary>
			/// <param name="textBlock">Исходный текст.</param>
			/// <param name="font">Используемый шрифт.</param>
			/// <param name="control">Контрол-хозяин.</param>
			/// <param name="g">Графический контекст.</param>
			/// <param name="trim">Обрезать по размерам контрола.</param>
			/// <returns>Интерфейс-доступа к PerformHardButtonDown.</returns>
			public override ITextMarkup Markup(
				TextBlock textBlock, System.Drawing.Font font,
				Control control, Graphics g, bool trim)
			{
				TextMarkupCss ret = new TextMarkupCss(textBlock, font, control, trim);
				return ret;
			}

			/// <summary>
			/// Получить библиотеку промеров
			/// по шрифту и контролу.
			/// </summary>
			/// <param name="font">Шрифт.</param>
			/// <param name="control">Контрол.</param>
			/// <returns>Размеры по буквам алфавита.</returns>
			public override Dictionary<char, float> GetMeasureTable(
				System.Drawing.Font font, Control control)
			{
				return base.GetMeasureTable(font, control);
			}

			/// <summary>
			/// Возврат.
			/// </summary>
			/// <param name="font">Шрифт.</param>
			/// <param name="control">Контрол-хозяин.</param>
			/// <param name="g">Графический контекст.</param>
			/// <param name="trim">Обрезать по размерам контрола.</param>
			/// <returns>Интерфейс-доступа к PerformHardButtonDown.</returns>
			public override ITextMarkup GetEmptyMarkup(
				System.Drawing.Font font, Control control,
				Graphics g, bool trim)
			{
				return
					Markup(new TextTextBlock(string.Empty),
					font, control, g, trim);
			}

			/// <summary>
			/// Получает имя класса, включающее псевдо-класса.
			/// </summary>
			/// <param name="controlClass">Имя класса.</param>
			/// <param name="defaultClass">Класс по умолчанию.</param>
			/// <param name="enabled">Разрешён ли контрол.</param>
			/// <param name="pushed">Нажат ли контрол.</param>
			/// <param name="hover">Подсвечен ли контрол.</param>
			/// <returns>Дефолтный класс контрола + суффикс псевдо-класса.</returns>
			public override string GetControlClassName(string controlClass, string defaultClass, bool enabled, bool pushed, bool hover)
			{
				string className = controlClass;
				if (string.IsNullOrEmpty(className))
				{
					className = defaultClass;
				}

				// The lookup order is: the requested class with its pseudo-class, then for hover
				// the same class with "active", then the bare class, and finally the system style
				// "@" + suffix. A result starting with "@" makes DrawControlFace use the base
				// system drawing instead of CSS.
				string pseudoClass = TextMarkup.GetPseudoClassSuffix(enabled, pushed, hover);
				if (string.IsNullOrEmpty(className))
				{
					return "@" + pseudoClass;
				}

				// className is already known to be non-empty here, so defaultState is always false
				// and only the "disabled" check can return early.
				bool defaultState = string.IsNullOrEmpty(className);
				className = DomParser.AddPseudoClassToClassName(className, pseudoClass);
				// For the disabled state the class with its pseudo-class is returned without
				// checking the stylesheet, so no fallback to the bare class happens.
				if (defaultState || pseudoClass == "disabled")
				{
					return className;
				}

				if (TextMarkup.HasGlobalCssStyle(className))
				{
					return className;
				}

				if (pseudoClass == "hover")
				{
					// For hover, a ":active" rule is tried before the bare class. If neither
					// exists, the plain "@hover" system style is returned.
					className = DomParser.ChangePseudoClassInClassName(className, "active");
					if (!TextMarkup.HasGlobalCssStyle(className))
					{
						className = DomParser.RemovePseudoClassFromClassName(className);
						if (!TextMarkup.HasGlobalCssStyle(className))
						{
							return "@" + pseudoClass;
						}
					}
				}

				else
				{
					className = DomParser.RemovePseudoClassFromClassName(className);
					if (!TextMarkup.HasGlobalCssStyle(className))
					{
						return "@" + pseudoClass;
					}
				}

				return className;
			}

			/// <summary>
			/// Контейнер для генерации
			/// помощи, в частности - отдельного фейс-дравинга.
			/// </summary>
			private static HtmlContainer _staticHelpContainer
			{
				get
				{
					return cont as HtmlContainer;
				}

				set
				{
					cont = value;
				}
			}

			private static object cont;

			/// <summary>
			/// Отдельностоящий фейс-дравинг по классу.
			/// </summary>
			/// <param name="src">Источник команды.</param>
			/// <param name="g">Графический контекст.</param>
			/// <param name="rect">Квадрат отрисовки.</param>
			/// <param name="className">Имя класса.</param>
			/// <param name="backgroundColor">Цалевой цвет фона (получается из контрола).</param>
			public override void DrawControlFace(MarkuperDrawSource src, Graphics g,
				Rectangle rect, string className, Color backgroundColor)
			{
				// проверка на выход
				if (string.IsNullOrEmpty(className))
				{
					return;
				}

				if (className.StartsWith("@"))
				{
					// для системных стилей в качестве фейсов выбираются системные отрисовщики
					base.DrawControlFace(src, g, rect, className, backgroundColor);
					return;
				}

				if (src == MarkuperDrawSource.ButtonHardFree)
				{
					// The hard-button face is grown by 1 px on every side so its border is drawn
					// at the edge of the control.
					rect.Inflate(1, 1); // фикс на прорисовку рамки
				}

				// One shared container, created on first use, is reused by every static helper. It
				// holds global state, and each call replaces its root.
				if (_staticHelpContainer == null)
				{
					_staticHelpContainer = CreateContainer();
				}

				HtmlTag tag = new HtmlTag("div", false);
				CssBox cssExtracter = new CssBox(null, tag);
				cssExtracter.HtmlContainer = _staticHelpContainer.HtmlContainerInt;
				cssExtracter.Display = "block";
				if (GlobalCss.Data != null)
				{
					DomParser.AssignCssClassStyleToBox(cssExtracter, GlobalCss.Data, className);
				}

				// Color.Empty and Color.Transparent both leave the CSS background of the class in
				// place. Only a real control color overrides it.
				int colnum = backgroundColor.ToArgb();
				Color refColor = Color.Empty;
				if (colnum != refColor.ToArgb())
				{
					if (backgroundColor.ToArgb() != Color.Transparent.ToArgb())
					{
						cssExtracter.BackgroundColor = CssBoxTreeCreatorBase.CreateHTMLColor(backgroundColor);
					}
				}

				cssExtracter.Location = new RPoint(rect.X, rect.Y);
				cssExtracter.Size = new RSize(rect.Width, rect.Height);

				_staticHelpContainer.HtmlContainerInt.SetRoot(cssExtracter);
				// Setting MaxSize to 0×0 removes the size limit from the container, so the box is
				// painted at the rectangle set on it above and is not reflowed.
				_staticHelpContainer.HtmlContainerInt.MaxSize = new RSize(0, 0);

				_staticHelpContainer.PerformPaint(g);
			}

			/// <summary>
			/// Проверяет, есть ли указанный стиль в выбранной таблице стилей.
			/// </summary>
			/// <param name="className">Имя класса.</param>
			/// <returns>Наличие и правильность.</returns>
			public override bool HasGlobalCssStyle(string className)
			{
				if (string.IsNullOrEmpty(className))
				{
					return false;
				}

				VerifyGlobalCssData();
				if (GlobalCss.Data == null)
				{
					return false;
				}

				// The lock is on the type object, as the inline comment names it. The cache is
				// read under one lock and filled under a second one, so two threads can both
				// compute the same class. That is harmless, because the result is the same.
				lock (typeof(TextMarkupCss) /* lockPublicAccess */)
				{
					if (_hasStyleDictionary != null)
					{
						if (_hasStyleDictionary.ContainsKey(className))
						{
							return _hasStyleDictionary[className];
						}
					}
				}

				IList<CssBlock> blocks = DomParser.FindCssBlock(GlobalCss.Data, className);
				bool uberResult = blocks != null && blocks.Count > 0;

				lock (typeof(TextMarkupCss) /* lockPublicAccess */)
				{
					if (_hasStyleDictionary == null)
					{
						// Lookups ignore case, so "Btn" and "btn" share one cache entry.
						_hasStyleDictionary = new Dictionary<string, bool>(StringComparer.InvariantCultureIgnoreCase);
					}

					_hasStyleDictionary[className] = uberResult;
				}

				return uberResult;
			}

			/// <summary>
			/// Определяет новые свойства, переписывая или добавляя, в класс CSS-стилей.
			/// </summary>
			/// <param name="styleDef">Определения стилей.</param>
			public override void DefineCssStyle(string styleDef)
			{
				if (string.IsNullOrEmpty(styleDef))
				{
					return;
				}

				// The new rules are merged into the global data before the cache is patched. Only
				// classes known to exist are marked true; cached false entries for other classes
				// stay as they are.
				CssData cssDataUber = HtmlRender.ParseStyleSheet(styleDef, false);
				GlobalCss.SafeCombine(cssDataUber);

				lock (typeof(TextMarkupCss) /* lockPublicAccess */)
				{
					// If no lookup has happened yet, the dictionary is null and nothing needs
					// patching. It is created later on the first HasGlobalCssStyle call.
					if (cssDataUber != null && _hasStyleDictionary != null)
					{
						cssDataUber.EnumerateCssBlocks(
							delegate(string className, TheArtOfDev.HtmlRenderer.Core.Entities.CssBlock block)
							{
								_hasStyleDictionary[className] = true;
							});
					}
				}
			}

			/// <summary>
			/// Получить свойства, соотвествующие классу.
			/// </summary>
			/// <param name="className">Имя класса.</param>
			/// <returns>Свойства, ассоциированные с классом.</returns>
			public override IDictionary<string, string> GetClassCssProperties(string className)
			{
				VerifyGlobalCssData();
				return DomParser.GetBlockProperties(GlobalCss.Data, className);
			}

			/// <summary>
			/// Получить свойства, соотвествующие классу.
			/// Возможные имена свойств см. в <c>CommonTextBox(private void SetStyles()).</c>
			/// </summary>
			/// <param name="className">Имя класса.</param>
			/// <param name="styleAttribute">Добавочный стиль (от свойства style="",
			/// например style="color: red" в тэге 'input').</param>
			/// <returns>Свойства, ассоциированные с классом должны быть заданы строковые
			/// значения, которые можно перевести в соотвествующие типы. Цвета должны быть в системе
			/// rgb, со шрифтами в точке (не в пикселях). В общем, как и во всей системе.</returns>
			public override IDictionary<string, object> GetGlobalCssStyleProperties(string className, string styleAttribute)
			{
				if (string.IsNullOrEmpty(className))
				{
					return null;
				}

				VerifyGlobalCssData();
				if (GlobalCss.Data == null)
				{
					return null;
				}

				IList<CssBlock> blocks = DomParser.FindCssBlock(GlobalCss.Data, className);
				// Returns null, not an empty dictionary, when there is no class name, no
				// stylesheet, or no matching rule. Callers must handle null.
				if (blocks == null || blocks.Count <= 0)
				{
					return null;
				}

				Dictionary<string, object> result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				HtmlTag dummyTag = new HtmlTag("span", false);
				CssBox cssExtracter = new CssBox(null, new HtmlTag("span", false, null));
				if (_staticHelpContainer == null)
				{
					_staticHelpContainer = CreateContainer();
				}

				cssExtracter.HtmlContainer = _staticHelpContainer.HtmlContainerInt;
				// Styles are assigned to the box first, so its Actual* values are resolved. Each
				// block then only chooses which of those values are copied into the result.
				DomParser.AssignCssClassStyleToBox(cssExtracter, GlobalCss.Data, className);
				foreach (CssBlock block in blocks)
				{
					ApplyCssBlockPropsToDictionary(cssExtracter, block, result);
				}

				// parse and add additional style
				if (!string.IsNullOrEmpty(styleAttribute))
				{
					// The inline style is parsed under a placeholder class name and applied after
					// the class rules, so its properties override theirs in the result.
					CssBlock block = _staticHelpContainer.HtmlContainerInt.CssParser.ParseCssBlock("fakeClass", styleAttribute);
					DomParser.AssignCssBlock(cssExtracter, block, null);
					ApplyCssBlockPropsToDictionary(cssExtracter, block, result);
				}

				return result;
			}

			/// <summary>
			/// Сгребание свойств стиля и помещение их в словарь в совместимом с markuper-ом формате.
			/// </summary>
			/// <param name="cssExtracter">Бокс со стилями.</param>
			/// <param name="block">Блок стиля.</param>
			/// <param name="result">Словарь результата.</param>
			private void ApplyCssBlockPropsToDictionary(CssBox cssExtracter, CssBlock block, Dictionary<string, object> result)
			{
				if (block.Properties.ContainsKey("color"))
				{
					// The alpha channel of the CSS color is dropped, so the result is always
					// opaque.
					result["color"] = System.Drawing.Color.FromArgb(cssExtracter.ActualColor.R, cssExtracter.ActualColor.G, cssExtracter.ActualColor.B);
				}

				// padding принимается также, как и padding-left | padding-top ...
				bool paddingFound = block.Properties.ContainsKey("padding");
				if (paddingFound || block.Properties.ContainsKey("padding-left"))
				{
					result["PaddingLeft"] = cssExtracter.ActualPaddingLeft;
				}

				if (paddingFound || block.Properties.ContainsKey("padding-top"))
				{
					result["PaddingTop"] = cssExtracter.ActualPaddingTop;
				}

				if (paddingFound || block.Properties.ContainsKey("padding-right"))
				{
					result["PaddingRight"] = cssExtracter.ActualPaddingRight;
				}

				if (paddingFound || block.Properties.ContainsKey("padding-bottom"))
				{
					result["PaddingBottom"] = cssExtracter.ActualPaddingBottom;
				}

				// font-size
				if (block.Properties.ContainsKey("font-size"))
				{
					// font-size is stored twice: the resolved size, and the raw CSS text under
					// "font-size-source".
					result["font-size"] = cssExtracter.ActualFont.Size;
					result["font-size-source"] = block.Properties["font-size"];
				}

				if (block.Properties.ContainsKey("font-weight"))
				{
					result["font-weight"] = block.Properties["font-weight"];
				}

				// text-align
				if (block.Properties.ContainsKey("text-align"))
				{
					string align = block.Properties["text-align"];
					// Any value other than "center" or "right", including "justify", maps to Left.
					if (align == "center")
					{
						result["text-align"] = HorizontalAlignment.Center;
					}

					else if (align == "right")
					{
						result["text-align"] = HorizontalAlignment.Right;
					}

					else
					{
						result["text-align"] = HorizontalAlignment.Left;
					}
				}

				if (block.Properties.ContainsKey("width"))
				{
					result["width"] = cssExtracter.ActualWidth;
				}

				if (block.Properties.ContainsKey("height"))
				{
					result["height"] = cssExtracter.ActualHeight;
				}
			}

			/// <summary>
			/// Получить NET-цвет из строки css-цвета.
			/// </summary>
			/// <param name="strColor">Строка цвета.</param>
			/// <returns>Цвет, соотвествующий строке. На практике не отличается.</returns>
			public override Color GetCssColor(string strColor)
			{
				if (_staticHelpContainer == null)
				{
					_staticHelpContainer = CreateContainer();
				}

				RColor tempColorUber = _staticHelpContainer.HtmlContainerInt.CssParser.ParseColor(strColor);
				return Utils.Convert(tempColorUber);
			}

			/// <summary>
			/// Сброс глобальных стилей.
			/// </summary>
			public override void ResetCssStyles()
			{
				// The stylesheet and the style cache are reset together under the same lock, so
				// the cache never reports classes from a previous stylesheet.
				lock (typeof(TextMarkupCss) /* lockPublicAccess */)
				{
					GlobalCss.ResetStyles();
					if (_hasStyleDictionary != null)
					{
						_hasStyleDictionary.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Глобальная статическая структура, которая хранит данные CSS стилей. (1 приложение работает только с 1 набором CSS правил)
		/// </summary>
		public class GlobalCss
		{
			/// <summary>
			/// Предотвратить пересоздание объекта.
			/// </summary>
			private GlobalCss()
			{
			}

			/// <summary>
			/// Глобальные данные CSS стилей.
			/// </summary>
			public static CssData Data
			{
				get
				{
					return _globalCss;
				}

				set
				{
					_globalCss = value;
				}
			}

			/// <summary>
			/// Перезагрузить все глобальные параметры стилей
			/// на вид CSS-style.
			/// </summary>
			public static void ReloadGlobalCss()
			{
				ReloadGlobalCss(false);
			}

			/// <summary>
			/// Перезагрузка CSS-таблицы безопасным образом.
			/// </summary>
			/// <param name="cssData">Объект CSS-таблицы.</param>
			public static void SafeCombine(CssData cssData)
			{
				if (cssData == null)
				{
					return;
				}

				TextMarkupCss.VerifyGlobalCssData();
				// Data is read again after VerifyGlobalCssData. If no stylesheet could be loaded
				// it is still null at this point.
				if (Data == null)
				{
					Data = cssData;
					return;
				}

				Data.Combine(cssData);
			}

			/// <summary>
			/// Перезагрузить все глобальные параметры стилей
			/// на вид CSS-style c возможностью принудения.
			/// </summary>
			/// <param name="anyway">Принудительно перезагрузить.</param>
			public static void ReloadGlobalCss(bool anyway)
			{
				// Loading happens only once per reset unless it is forced. attempted is set even
				// when the CSS is empty or fails to parse, so a broken stylesheet is not parsed
				// again on every measurement; Data then stays null.
				if (anyway || (!attempted && _globalCss == null))
				{
					string css = TextMarkup.LoadCssData();
					if (!string.IsNullOrEmpty(css))
					{
						try
						{
							_globalCss = HtmlRender.ParseStyleSheet(css, false);
						}

						catch (Exception exc)
						{
							Log.Write(LR.Get("Stylesheet loading error"), exc);
						}
					}

					attempted = true;
				}
			}

			/// <summary>
			/// Сбросить стили.
			/// </summary>
			public static void ResetStyles()
			{
				attempted = false;
				_globalCss = null;
			}

			/// <summary>
			/// Эта или нет попытка загрузить глобальный CSS-файл.
			/// </summary>
			private static bool attempted = false;

			/// <summary>
			/// Данные CSS-стилей.
			/// </summary>
			private static CssData _globalCss;
		}

		/// <summary>
		/// Обработчик статических ссылок.
		/// </summary>
		static TextMarkupCss()
		{
			// The HTML Renderer core utilities must be registered before any container or box is
			// created. The static constructor guarantees this runs before the first instance.
			RAdapter.IntializeCoreUtils(HTMLAdapterCoreUtils.Instance);
		}

		/// <summary>
		/// Метод-обработчик получения всех обёрнутых контекстом типов.
		/// </summary>
		/// <param name="box">Обрабатываемый бокс.</param>
		/// <param name="paramList">Список параметров.</param>
		/// <returns>Всем обернули.</returns>
		private delegate bool OnVisitCssBox(CssBox box, List<object> paramList);

		#region Data
		/// <summary>
		/// Объект создания.
		/// </summary>
		private ICssBoxTreeCreator _creator = new CssBoxTreeCreatorBlockLayout();

		/// <summary>
		/// Разные глобальные случаи отображения.
		/// </summary>
		private ActiveCssDisplayParams _dispParams = new ActiveCssDisplayParams();

		/// <summary>
		/// События.
		/// </summary>
		private CssBoxTextMarkupEvents _events = new CssBoxTextMarkupEvents();

		/// <summary>
		/// Блокировщик публичного доступа (по классу).
		/// </summary>
		private static object _lockPublicAccess = new object();

		/// <summary>
		/// Блокировщик доступа к глобальному CSS.
		/// </summary>
		private static object _lockGlobalCss = new object();

		#endregion

		#region TEMP
		#endregion

		/// <summary>
		/// Базовый конструктор.
		/// </summary>
		/// <param name="textBlock">Блок текста.</param>
		/// <param name="fnt">Шрифт.</param>
		/// <param name="ctrl">Контрол-хозяин.</param>
		/// <param name="trimmed">Надо ли обрезать текст.</param>
		protected TextMarkupCss(TextBlock textBlock, System.Drawing.Font fnt, Control ctrl, bool trimmed)
		{
			try
			{
				// Container flags are set before the first reinit, so no image is loaded
				// asynchronously or late during the initial layout.
				lock (textBlock)
				{
					Container.AvoidAsyncImagesLoading = true;
					Container.AvoidImagesLateLoading = true;
					Container.UseGdiPlusTextRendering = true;

					_reinit(textBlock, fnt, ctrl, trimmed, false);
					// -1, -1 means the layout uses the client size of the owner form.
					RefreshLayout(-1, -1);
				}
			}

			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Объект блокировки перед перерисовкой.
		/// </summary>
		/// <returns>Объект блокировки.</returns>
		private object GetTextBlockRefreshObject()
		{
			if (_ctrl == null)
			{
				return null;
			}

			return _ctrl;
		}

		/// <summary>
		/// Состояние текста-блока отличается от того,
		/// что использовалось при разметке.
		/// </summary>
		private bool MarkuperStateChanged
		{
			get
			{
				return markupedState != _textBlock.CurrentState;
			}
		}

		/// <summary>
		/// Обновить состояние.
		/// </summary>
		private void UpdateMarkuperState()
		{
			markupedState = _textBlock.CurrentState;
		}

		/// <summary>
		/// Обновить текст-блок.
		/// </summary>
		/// <returns>Изменился ли текст-блок.</returns>
		private bool RefreshTextBlock()
		{
			// The control acts as the refresh lock object. With no control, null is passed.
			return _textBlock.Refresh(GetTextBlockRefreshObject());
		}

		/// <summary>
		/// Обозначить начало глобального сессии разметки.
		/// </summary>
		private void BeginLocalScopeSession()
		{
		}

		/// <summary>
		/// Обозначить конец глобального сессии разметки.
		/// </summary>
		private void EndLocalScopeSession()
		{
		}

		/// <summary>
		/// Перестройка с новыми параметрами.
		/// </summary>
		/// <param name="textBlock">Блок текста.</param>
		/// <param name="fnt">Шрифт.</param>
		/// <param name="ctrl">Контрол-хозяин.</param>
		/// <param name="trimmed">Надо ли обрезать текст.</param>
		/// <returns>Была ли потеря ссылки на текст-блок в следствии перестройки.</returns>
		private bool _reinit(TextBlock textBlock, System.Drawing.Font fnt, Control ctrl, bool trimmed)
		{
			return _reinit(textBlock, fnt, ctrl, trimmed, true);
		}

		/// <summary>
		/// Перестройка с новыми параметрами.
		/// </summary>
		/// <param name="textBlock">Блок текста.</param>
		/// <param name="fnt">Шрифт.</param>
		/// <param name="ctrl">Контрол-хозяин.</param>
		/// <param name="trimmed">Надо ли обрезать текст.</param>
		/// <param name="forceReinit">Принудительно переделать.</param>
		/// <returns>Была ли потеря ссылки на текст-блок в следствии перестройки.</returns>
		private bool _reinit(TextBlock textBlock, System.Drawing.Font fnt, Control ctrl,
			bool trimmed, bool forceReinit)
		{
			_trimed = trimmed;
			_ctrl = ctrl;
			_textBlock = textBlock;

			if (_measureCache != null)
			{
				_measureCache.Clear();
			}

			BeginLocalScopeSession();
			bool textBlockChanged = false;

			try
			{
				textBlockChanged = RefreshTextBlock();

				// Trimming is applied only when the text block actually changed, so an unchanged
				// block is not trimmed twice.
				if (textBlockChanged && Trimmed)
				{
					_textBlock.Trim();
				}

				// The box tree is rebuilt only when the text or its state changed. Otherwise the
				// existing tree and container root stay as they are.
				if (MarkuperStateChanged || textBlockChanged)
				{
					// This lock keeps the global stylesheet stable while the tree is built. The
					// creator receives its own local reference by ref.
					lock (_lockGlobalCss)
					{
						VerifyGlobalCssData();

						// изолированный кусок!
						CssData dataLocal = GlobalCss.Data;

						if (_contextStorage != null)
						{
							// Inline control contexts are cleared before the tree is rebuilt,
							// because the creator fills them in again for the new tree.
							_contextStorage.Clear();
						}

						_cssBox = _creator.CreateTree(
							Container.HtmlContainerInt,
							_textBlock,
							fnt,
							this,
							ref dataLocal);

						UpdateMarkuperState();
					}

					Container.HtmlContainerInt.SetRoot(_cssBox);
				}
			}

			finally
			{
				EndLocalScopeSession();
			}

			return textBlockChanged;
		}

		/// <summary>
		/// Вызов отладки сериализации.
		/// </summary>
		/// <returns>Текст.</returns>
		private string _makeXmlTree()
		{
			Alnotor.DataCollection.Xml.XmlSerializer xml = new Alnotor.DataCollection.Xml.XmlSerializer();
			xml.TypeProvider.Add(typeof(CssBox), "CssBox");

			string data = xml.Serialize(_cssBox);
			return data;
		}

		/// <summary>
		/// Обновление размера определённого тэга.
		/// </summary>
		/// <param name="width">Ширина (-1 авторастягивается).</param>
		/// <param name="height">Высота (-1 авторастягивается).</param>
		private void RefreshLayout(int width, int height)
		{
			// Layout here only matters for positioning embedded controls. Markup without inline
			// controls skips it and is laid out lazily when measured or drawn.
			if (_contextStorage == null)
			{
				return;
			}

			if (_contextStorage.IsEmpty)
			{
				return;
			}

			if (_cssBox == null)
			{
				return;
			}

			if (_cont == null)
			{
				return;
			}

			if (_ctrl == null)
			{
				return;
			}

			// после обновления размера должен обновиться и layout
			// для этого нужен Graphics объект
			Graphics graph;
			if (width < 0)
			{
				System.Drawing.Size newClientSize = FormStack.OwnerFormClientSizeSafe;
				width = newClientSize.Width;
			}

			if (height < 0)
			{
				height = FormStack.OwnerFormClientSizeSafe.Height;
			}

			graph = _ctrl.CreateGraphics();
			try
			{
				_updateCssLayout(graph, width, height);
			}

			finally
			{
				if (graph != null)
				{
					graph.Dispose();
				}
			}

			RefreshControlRects();
		}

		/// <summary>
		/// Обновляет Pseudo-Class tag attribute в дереве.
		/// </summary>
		/// <param name="normalClass">Оригинальный класс.</param>
		/// <param name="pseduClass">Псевдо-класс.</param>
		public override void UpdateCssBoxPseudoClass(string normalClass, string pseduClass)
		{
			List<object> list = new List<object>(2);
			list.Add(normalClass);
			list.Add(pseduClass);

			VisitCssBoxTree(new OnVisitCssBox(PseduClassReplacerVisitor), list);
		}

		/// <summary>
		/// Функция-посетитель, помечающая все боксы псевдо-клссом.
		/// </summary>
		/// <param name="box">Бокс.</param>
		/// <param name="paramList">Параметр: новый псевдо-класс.</param>
		/// <returns>Обрабатывать очередной бокс.</returns>
		private bool PseduClassReplacerVisitor(CssBox box, List<object> paramList)
		{
			string oldClassName = paramList[0] as string;
			string newSuffixName = paramList[1] as string;

			if (box.HtmlTag != null)
			{
				string currClassName = box.HtmlTag.TryGetAttribute("class", RAdapter.GetLocalScope(box));

				// Локальный обработчик наших действий.
				string className = null;

				if (string.IsNullOrEmpty(oldClassName) && !string.IsNullOrEmpty(currClassName))
				{
					className = currClassName;
				}

				else if (!string.IsNullOrEmpty(oldClassName) && (currClassName == oldClassName))
				{
					className = oldClassName;
				}

				if (!string.IsNullOrEmpty(className))
				{
					if (!string.IsNullOrEmpty(newSuffixName))
					{
						// The pseudo-class is added as "class:suffix". An empty suffix restores
						// the plain class style.
						className = className + ":" + newSuffixName;
					}

					// Горячий патч.
					if (GlobalCss.Data != null)
					{
						// Actual drawables cached on the box are cleared before reassigning, so
						// the new class style is not hidden by stale resolved values.
						box.ResetCommonActualDrawables();
						DomParser.AssignCssClassStyleToBox(box, GlobalCss.Data, className);
					}

					// With no old class, every box with a class is restyled and the walk
					// continues. With a named class, the walk stops at the first match.
					return !string.IsNullOrEmpty(oldClassName);
				}
			}

			return false;
		}

		/// <summary>
		/// Процедура перебора всех CSS-боксов. Собственно, дерева...
		/// </summary>
		/// <param name="visitor">Обработчик по боксам.</param>
		/// <param name="paramList">Параметры стилей.</param>
		private void VisitCssBoxTree(OnVisitCssBox visitor, List<object> paramList)
		{
			VisitCssBoxTreeInternal(_cssBox, visitor, paramList);
		}

		/// <summary>
		/// Процедура перебора всех CSS-боксов. Собственно, дерева...
		/// </summary>
		/// <param name="parent">Префикс класса.</param>
		/// <param name="visitor">Обработчик по боксам.</param>
		/// <param name="paramList">Параметры стилей.</param>
		/// <returns>Типа остановиться.</returns>
		private bool VisitCssBoxTreeInternal(CssBox parent, OnVisitCssBox visitor, List<object> paramList)
		{
			if (parent == null)
			{
				return false;
			}

			// A true result from the visitor ends the whole walk, including siblings and parents.
			if (visitor(parent, paramList))
			{
				return true;
			}

			foreach (CssBox box in parent.Boxes)
			{
				if (VisitCssBoxTreeInternal(box, visitor, paramList))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Обновить класс контекста.
		/// </summary>
		/// <param name="ctx">КОнтекст.</param>
		/// <param name="pseduClass">Псевдо-класс.</param>
		public override void UpdateContextClass(IInplaceControlContext ctx, string pseduClass)
		{
			if (_cssBox == null)
			{
				return;
			}

			CssBox inlineBox = _cont.GetElementById(ctx.ControlId);
			if (inlineBox == null)
			{
				return;
			}

			// ищем родительский nOBR-бокс с классом
			inlineBox = inlineBox.ParentBox;
			if (inlineBox == null)
			{
				return;
			}

			if (!inlineBox.IsInlineParent)
			{
				return;
			}

			if (inlineBox.HtmlTag == null)
			{
				return;
			}

			if (!inlineBox.HtmlTag.HasAttribute("class"))
			{
				return;
			}

			string className = inlineBox.HtmlTag.TryGetAttribute("class", RAdapter.GetLocalScope(inlineBox));
			if (!string.IsNullOrEmpty(pseduClass))
			{
				className = className + ":" + pseduClass;
			}

			if (GlobalCss.Data != null)
			{
				DomParser.AssignCssClassStyleToBox(inlineBox, GlobalCss.Data, className);

				// переделать все InplaceContextStorage-контролы
				RRect rc = inlineBox.GetInplaceParentRect();
				if (rc != RRect.Empty)
				{
					// One pixel is added to width and height so that truncating the float
					// rectangle still invalidates its right and bottom edges.
					Rectangle marketRect = new Rectangle((int)rc.X, (int)rc.Y, (int)rc.Width + 1, (int)rc.Height + 1);
					ctx.Storage.MarkuperControl.Invalidate(marketRect);
				}
			}
		}

		/// <summary>
		/// Контейнер.
		/// </summary>
		private HtmlContainer Container
		{
			get
			{
				if (_cont == null)
				{
					_cont = CreateContainer();
				}

				return _cont;
			}
		}

		/// <summary>
		/// Создать контейнер.
		/// </summary>
		/// <returns>Контейнер.</returns>
		private static HtmlContainer CreateContainer()
		{
			HtmlContainer ret = new HtmlContainer();
			return ret;
		}

		#region ITextMarkup Members

		/// <summary>
		/// Базовый текст-блок.
		/// </summary>
		public override TextBlock RootTextBlock
		{
			get
			{
				return _textBlock;
			}
		}

		/// <summary>
		/// Контрол-хозяин разметки.
		/// </summary>
		public override Control MarkuperControl
		{
			get
			{
				return _ctrl;
			}
		}

		/// <summary>
		/// Обновить положение всех контролов, использованных в разметке.
		/// </summary>
		private void RefreshControlRects()
		{
			RefreshControlRects(0, 0);
		}

		/// <summary>
		/// Обновить положение всех контролов, использованных в разметке.
		/// </summary>
		/// <param name="posX">Смещение X.</param>
		/// <param name="posY">Смещение Y.</param>
		private void RefreshControlRects(float posX, float posY)
		{
			if (_contextStorage == null)
			{
				return;
			}

			if (_contextStorage.IsEmpty)
			{
				return;
			}

			if (_cssBox == null)
			{
				return;
			}

			if (_cont == null)
			{
				return;
			}

			foreach (KeyValuePair<string, IInplaceControlContext> context in _contextStorage)
			{
				CssBox cssBox = _cont.GetElementById(context.Key);
				if (cssBox == null)
				{

					continue;
				}

				RRect rect = cssBox.GetInplaceRect();
				Rectangle newRect = new Rectangle(
					RPoint.RoundPosition(rect.X + posX),
					RPoint.RoundPosition(rect.Y + posY),
					RPoint.RoundSize(rect.Width),
					RPoint.RoundSize(rect.Height));

				// Bounds is assigned only when it differs, so the embedded control is not moved or
				// invalidated needlessly.
				if (context.Value.Bounds != newRect)
				{
					context.Value.Bounds = newRect;
				}

				if (cssBox.ParentBox != null && cssBox.ParentBox.IsInlineParent)
				{
					rect = cssBox.ParentBox.GetInplaceParentRect();
					newRect = new Rectangle(
						RPoint.RoundPosition(rect.X + posX),
						RPoint.RoundPosition(rect.Y + posY),
						RPoint.RoundSize(rect.Width),
						RPoint.RoundSize(rect.Height));

					context.Value.ContainerBounds = newRect;
				}
			}
		}

		/// <summary>
		/// Проверить существования глобального CSS-файла. Событие вызывается каждый раз при измерении.
		/// </summary>
		private static void VerifyGlobalCssData()
		{
			GlobalCss.ReloadGlobalCss();
		}

		/// <summary>
		/// Интерфейс событий.
		/// </summary>
		public override ITextMarkupEvents EventsInterface
		{
			get
			{
				return _events;
			}
		}

		/// <summary>
		/// Обрезать текст.
		/// </summary>
		public override bool Trimmed
		{
			get
			{
				return _trimed;
			}
		}

		/// <summary>
		/// Обновление геометрии.
		/// </summary>
		/// <param name="ctrl">Контрол-хозяин.</param>
		/// <param name="fnt">Шрифт текст-блока.</param>
		/// <returns>Перегенерилось.</returns>
		public override bool Refresh(Control ctrl, System.Drawing.Font fnt)
		{
			lock (_textBlock)
			{
				bool ret = _reinit(_textBlock, fnt, ctrl, Trimmed, true);
				// Alignment is reapplied only when it is not the default TopLeft, because the
				// rebuilt tree starts from default styles.
				if (_dispParams.ActiveContentAlign != System.Drawing.ContentAlignment.TopLeft)
				{
					UpdateAlignAndColor(_dispParams.ActiveForeColor, _dispParams.ActiveContentAlign);
				}

				// This forces dynamic colors and alignment to be applied again on the next update.
				_dispParams.DynamicParamsValid = false;

				// The layout is redone with the container's previous actual size, so embedded
				// controls keep the same frame.
				RefreshLayout((int)Container.ActualSize.Width, (int)Container.ActualSize.Height);

				return ret;
			}
		}

		/// <summary>
		/// Максимальное количество строк,
		/// к которым применяется разметка
		/// css-тэгов.
		/// </summary>
		private uint _maxLinesCount;
		public override uint MaxLinesCount
		{
			get
			{
				return _maxLinesCount;
			}

			set
			{
				_maxLinesCount = value;
			}
		}

		/// <summary>
		/// Замерить текст в определённом размере.
		/// </summary>
		/// <param name="width">Ширина.</param>
		/// <returns>Прямоугольник с нужным размером.</returns>
		public override SizeF MeasureText(int width)
		{
			return MeasureText(width, -1);
		}

		/// <summary>
		/// Кеш размера основного текста
		/// </summary>
		/// <param name="width">Ширина, по которой вычислять.</param>
		/// <param name="height">Высота, по которой вычислять.</param>
		/// <param name="result">Результат.</param>
		/// <returns>Результат или размура или нет</returns>
		private bool NeedRemeasure(int width, int height, ref SizeF result)
		{
			// Сначала проверка на первое измерение и на пустоту
			if (_measureCache == null)
			{
				return true;
			}

			// Ничего не поделаешь - возможно, ширина изменилась
			// Пробуем что-то найти
			TextMarkupMeasureNode node = _measureCache.GetNode(width, height);

			// Возвращать такие цифры бесполезно - выполним полное измерение, быть может найдем свежие данные
			if (node == null)
			{
				return true;
			}

			// A cached entry for this width and height returns early, so nothing is laid out,
			// repositioned or refreshed for these bounds.
			result = node.Result;

			// А тут можно и возвращать
			return false;
		}

		/// <summary>
		/// Сохранить данные измерения.
		/// </summary>
		/// <param name="width">Ширина.</param>
		/// <param name="height">Высота.</param>
		/// <param name="result">Результат измерения.</param>
		private void SaveMeasureParams(int width, int height, SizeF result)
		{
			// Кэш просто сохраняется в любом случае - можно даже не проверять
			if (_measureCache == null)
			{
				// The cache holds a small fixed capacity of 8 width and height entries. It is
				// cleared on every reinit.
				_measureCache = new TextMarkupMeasureCache(8);
			}

			_measureCache.AddNode(width, height, result);
		}

		/// <summary>
		/// В данном случае - вычисление позиции.
		/// </summary>
		/// <param name="foreColor">Серый цвет.</param>
		/// <param name="rect">Прямоугольник.</param>
		/// <param name="sf">Выравнивание.</param>
		/// <returns>Можно вычислить позицию или нет.</returns>
		public override SizeF MeasureText(Color foreColor, RectangleF rect, ContentAlignment sf)
		{
			lock (_textBlock)
			{
				SizeF ret = new SizeF();

				// 0 - Получим объект
				Graphics g = _ctrl.CreateGraphics();
				try
				{
					// 1 - Локальные переменные для расчета.
					UpdateAlignAndColor(foreColor, sf);

					// 2 - Позиция указанного контейнера
					if (UpdateContainerLocation(g, rect, sf))
					{
						RefreshControlRects();
					}
				}

				finally
				{
					// 3 - Закрыть графику
					if (g != null)
					{
						g.Dispose();
					}
				}

				// This overload only lays out and repositions; it always returns an empty SizeF.
				return ret;
			}
		}

		/// <summary>
		/// Выполнить разметку с дополнительным условием высоты.
		/// </summary>
		/// <param name="width">Ограничение по ширине.</param>
		/// <param name="maxHeight">Ограничение по высоте.</param>
		/// <param name="foreColor">Серый.</param>
		/// <param name="sf">Выравнивание.</param>
		/// <returns>Размер (наиболее приближённый к искомому).</returns>
		public override SizeF MeasureText(int width, int maxHeight, Color foreColor, ContentAlignment sf)
		{
			lock (_textBlock)
			{
				SizeF ret = new SizeF();

				bool resultIsCached = !NeedRemeasure(width, maxHeight, ref ret);
				if (resultIsCached)
				{
					return ret;
				}

				// Выделяю для прорисовки отображения
				Graphics g = _ctrl.CreateGraphics();
				try
				{
					// 1 - Локальные переменные для расчета.
					UpdateAlignAndColor(foreColor, sf);

					// 2 - Позиция указанного контейнера перенесена в MesureText

					// 3 - Выполнить расчет и результат положить в результат.
					RSize newSize = _updateCssLayout(g, width, maxHeight);
					ret.Width = (float)newSize.Width;
					ret.Height = (float)newSize.Height;

					RefreshControlRects();
				}

				finally
				{
					// 4 - Закрыть графику
					if (g != null)
					{
						g.Dispose();
					}
				}

				SaveMeasureParams(width, maxHeight, ret);
				return ret;
			}
		}

		/// <summary>
		/// Выполнить разметку с дополнительным условием высоты.
		/// </summary>
		/// <param name="width">Ограничение по ширине.</param>
		/// <param name="maxHeight">Ограничение по высоте.</param>
		/// <returns>Размер (наиболее приближённый к искомому).</returns>
		public override SizeF MeasureText(int width, int maxHeight)
		{
			lock (_textBlock)
			{
				SizeF ret = new SizeF();

				bool resultIsCached = !NeedRemeasure(width, maxHeight, ref ret);
				if (resultIsCached)
				{
					return ret;
				}

				// Выделяю для прорисовки отображения
				Graphics g = _ctrl.CreateGraphics();
				try
				{
					// 3- Выполнить расчет и результат положить в результат.
					RSize newSize = _updateCssLayout(g, width, maxHeight);
					ret.Width = (float)newSize.Width;
					ret.Height = (float)newSize.Height;

					RefreshControlRects();
				}

				finally
				{
					// 4 - Закрыть графику
					if (g != null)
					{
						g.Dispose();
					}
				}

				SaveMeasureParams(width, maxHeight, ret);
				return ret;
			}
		}

		/// <summary>
		/// Выполнить разметку с дополнительным условием высоты с учётом возможных отступов.
		/// </summary>
		/// <param name="width">Ограничение по ширине.</param>
		/// <param name="maxHeight">Ограничение по высоте.</param>
		/// <param name="padLeft">Левый отступ.</param>
		/// <param name="padRight">Правый отступ.</param>
		/// <param name="padTop">Верхний отступ.</param>
		/// <param name="padBottom">Нижний отступ.</param>
		/// <returns>Итоговая измеренная область.</returns>
		public override SizeF MeasureText(int width, int maxHeight,
			int padLeft, int padRight, int padTop, int padBottom)
		{
			// Padding shifts the container origin and shrinks the measured area. Example: width
			// 200 with padding 10 and 5 is measured at 185.
			Container.SetLocation(padLeft, padTop);
			return MeasureText(width - padLeft - padRight, maxHeight - padTop - padBottom);
		}

		/// <summary>
		/// Отрисовать текст (в дебаге: подобно тому, что может отразиться при exit в отрисовке builtin-контрола).
		/// </summary>
		/// <param name="g">Графика.</param>
		/// <param name="foreColor">Серый.</param>
		/// <param name="rect">Размер.</param>
		/// <param name="sf">Выравнивание.</param>
		public override void DrawText(Graphics g, Color foreColor, RectangleF rect, ContentAlignment sf)
		{
			lock (_textBlock)
			{
				Region bak = g.Clip;
				// Clipping is turned off while painting so content may overflow rect. The original
				// clip is restored in finally.
				g.ResetClip();
				try
				{
					bool layoutChanged = false;
					if (_lastLayoutWidth == null)
					{
						_lastLayoutWidth = -1;
					}

					if (_lastLayoutHeight == null)
					{
						_lastLayoutHeight = -1;
					}

					bool colorChanged = UpdateAlignAndColor(foreColor, sf);

					// A width change under 1 px is ignored, so float jitter does not cause a
					// re-layout on every paint.
					bool widthChanged = Math.Abs(_lastLayoutWidth.Value - rect.Width) >= 1;

					// выполним сразу полную перекомпоновку слова
					if (colorChanged || widthChanged)
					{
						// The previous actual height is kept when there is one. rect.Height is
						// used only before the first layout.
						float maxHeight = Container.ActualSize.Height;
						if (maxHeight <= 0)
						{
							maxHeight = rect.Height;
						}

						_updateCssLayout(g, rect.Width, maxHeight);
						layoutChanged = true;
					}

					// Локальные переменные для расчета.
					layoutChanged |= UpdateContainerLocation(g, rect, sf);

					// Обновить все подчинённые контролы в firstTextBlock.
					if (layoutChanged)
					{
						RefreshControlRects(0, 0);
					}

					// Обозначить начало всех
					BeginLocalScopeSession();
					try
					{
						Container.PerformPaint(g);
					}

					finally
					{
						EndLocalScopeSession();
					}
				}

				finally
				{
					g.Clip = bak;
				}
			}
		}

		/// <summary>
		/// Obtain absolute rect container's insides.
		/// </summary>
		/// <param name="g">Htmel renderer graphics.</param>
		/// <param name="rect">Rect.</param>
		/// <param name="sf">ContentAlignment.</param>
		/// <returns>Совпадает с результатом перемещения, да?</returns>
		private bool UpdateContainerLocation(Graphics g, RectangleF rect, ContentAlignment sf)
		{
			bool layoutChanged = false;

			float rctL = rect.X;
			float rctT = rect.Y;
			float rctW = rect.Width;
			float rctH = rect.Height;

			// должны переместить наш контейнер внутри дивима, заданного в прямоугольнике rect
			// надо для того, чтобы работала горизонтальная прокрутка
			float deltaX = rctL - Container.Location.X;
			float deltaY = rctT - Container.Location.Y;

			// A move under 1 px in both directions leaves the container in place.
			if (Math.Abs(deltaX) >= 1 || Math.Abs(deltaY) >= 1)
			{
				Container.SetLocation(rctL, rctT);

				// только при смене положения (а не ширине) должно быть пересчитано выравнивание
				float width = rect.Width;
				// The layout is redone at the previous bounds, not at rect, so a pure move does
				// not change the wrapping width.
				if (_lastLayoutWidth != null)
				{
					width = _lastLayoutWidth.Value;
				}

				float height = rect.Height;
				if (_lastLayoutHeight != null)
				{
					height = _lastLayoutHeight.Value;
				}

				_updateCssLayout(g, width, height);
				layoutChanged = true;
			}

			return layoutChanged;
		}

		/// <summary>
		/// Обрабатывает двойной тэг (действие существует независимо).
		/// </summary>
		/// <param name="pt">Позиция во внутреннем пространстве разметки.</param>
		/// <returns>Управляющий казёнщик/null.</returns>
		public override IHardBlock GetButtonForPosition(Point pt)
		{
			return base.GetButtonForPosition(pt);
		}

		/// <summary>
		/// Получить стиль указанного символа.
		/// </summary>
		/// <param name="charIndex">Индекс символа.</param>
		/// <returns>Стиль указанного символа.</returns>
		public override MarkupCharStyle this[int charIndex]
		{
			get
			{
				return base[charIndex];
			}
		}

		#endregion

		/// <summary>
		/// Получить таблицу размеров для разных букв.
		/// Работает медленно, нужно вызывать через BeginInvoke.
		/// </summary>
		/// <param name="font">Шрифт.</param>
		/// <param name="control">Контрол.</param>
		/// <returns>Таблица размеров для разных букв.</returns>
		public override Dictionary<char, float> MeasureTable(System.Drawing.Font font, Control control)
		{
			Dictionary<char, float> ret;
			lock (_textBlock)
			{
				ret = base.MeasureTable(font, control);
			}

			return ret;
		}

		/// <summary>
		/// Создать адаптер графиков.
		/// </summary>
		/// <param name="g">Вход графика.</param>
		/// <param name="use">Использовать.</param>
		/// <returns>Адаптер.</returns>
		private static GraphicsAdapter NewGraphicsAdapter(Graphics g, bool use)
		{
			GraphicsAdapter newImpl = new GraphicsAdapter(g, use);
			return newImpl;
		}

		/// <summary>
		/// Измерить текст.
		/// </summary>
		/// <param name="g">Графика.</param>
		/// <param name="width">Ширина.</param>
		/// <param name="height">Высота.</param>
		/// <returns>Размер структуры.</returns>
		private RSize _updateCssLayout(Graphics g, int width, int height)
		{
			// The width carries flag bits: when bit 31 is set (any negative int) the value goes
			// through unchanged with widthAtMost false, so the float overload later turns it into
			// the client width. Otherwise bit 30 is cleared and becomes the widthAtMost flag.
			// Example: 0x40000000 | 240 lays out at 240 with widthAtMost true, while plain 240
			// lays out at 240 with widthAtMost false.
			if ((width & 0x80000000L) != 0)
			{
				// atmost
				return _updateCssLayout(g, width, height, false);
			}

			else
			{
				// not atmost
				return _updateCssLayout(g, (width & ~0x40000000L), height, (width & 0x40000000L) != 0);
			}
		}

		/// <summary>
		/// Измерить текст.
		/// </summary>
		/// <param name="g">Графика.</param>
		/// <param name="width">Ширина.</param>
		/// <param name="height">Высота.</param>
		/// <returns>Размер структуры.</returns>
		private RSize _updateCssLayout(Graphics g, float width, float height)
		{
			return _updateCssLayout(g, width, height, false);
		}

		/// <summary>
		/// Измерить текст.
		/// </summary>
		/// <param name="g">Графика.</param>
		/// <param name="width">Ширина.</param>
		/// <param name="height">Высота.</param>
		/// <param name="widthAtMost">Весь атмост.</param>
		/// <returns>Размер структуры.</returns>
		private RSize _updateCssLayout(Graphics g, float width, float height, bool widthAtMost)
		{
			double useHeight = height;
			System.Drawing.Size clientSize = FormStack.OwnerFormClientSizeSafe;

			// A negative height, or one at or above MAX_DIMENTION_INT (100000), falls back to the
			// owner form's client height, so an "unbounded" request is still laid out against a
			// finite screen-sized box.
			if ((useHeight < 0) || (useHeight >= MAX_DIMENTION_INT))
			{
				// get max height of screen...
				useHeight = clientSize.Height;
			}

			double useWidth = width;
			if (useWidth < 0)
			{
				// get max width of screen...
				useWidth = clientSize.Width;
			}

			_ = Container;
			HtmlContainerInt container = Container.HtmlContainerInt;

			container.OwnMaxSize = new RSize(useWidth, useHeight);
			using (GraphicsAdapter adapter = NewGraphicsAdapter(g, Container.UseGdiPlusTextRendering))
			{
				// MaxSize is set to the full width and height only for the duration of
				// PerformLayoutEx. Afterwards the height is reset to 0 and ActualSize records the
				// bounds that were used, so a later paint is not clipped by the layout-time
				// height.
				container.MaxSize = new RSize(useWidth, useHeight);
				BeginLocalScopeSession();
				try
				{
					container.PerformLayoutEx(adapter);
				}

				finally
				{
					EndLocalScopeSession();
				}

				container.MaxSize = new RSize(useWidth, 0);
				container.ActualSize = new RSize(useWidth, useHeight);

				// The returned size comes from the content of the box tree, not from the container
				// bounds, so it can be smaller than useWidth × useHeight.
				RSize result = _cssBox.CalcContentSize(widthAtMost);

				_events.SetRoot(_cssBox);
				// These remembered bounds drive DrawText's width-change test and
				// UpdateContainerLocation's re-layout. They always hold the bounds after fallback,
				// never the raw -1 arguments.
				_lastLayoutWidth = (float)useWidth;
				_lastLayoutHeight = (float)useHeight;
				_lastLayoutCalculatedSize = result;

				return result;
			}
		}

		/// <summary>
		/// Выполнить обновление палитры цветов,
		/// а также выравнивание.
		/// </summary>
		/// <param name="foreColor">Цвет как серый.</param>
		/// <param name="sf">Выравнивание.</param>
		/// <returns>Пересоздать или нет.</returns>
		private bool UpdateAlignAndColor(Color foreColor, ContentAlignment sf)
		{
			ActiveCssDisplayParams.NeedUpdateResult needUpdate = _dispParams.Update(foreColor, sf);
			// Nothing is re-applied when neither the color nor the alignment changed. The return
			// value reports only whether a re-layout is needed.
			if (needUpdate.NoAny)
			{
				return false;
			}

			VerifyGlobalCssData();

			// Обновить
			_creator.Update(_cssBox, _dispParams, this, GlobalCss.Data);
			_dispParams.DynamicParamsValid = true;
			return needUpdate.NeedRelayout;
		}

		/// <summary>
		/// Выполнение.
		/// </summary>
		/// <returns>Обратно .</returns>
		public override string ToString()
		{
			string ret = ((object)_textBlock).ToString();
			ret = ret + "\r\n" + ParsedTemplate;
			return ret;
		}

		/// <summary>
		/// Хранилище контекстов.
		/// </summary>
		public override InplaceContextStorage ContextStorage
		{
			get
			{
				if (_contextStorage == null)
				{
					_contextStorage = new InplaceContextStorage(this);
				}

				return _contextStorage;
			}
		}

		#region Data
		#endregion

		#region TEMP

		/// <summary>
		/// Данные?
		/// </summary>
		private CssBox _cssBox;

		/// <summary>
		/// Блок текста.
		/// </summary>
		private TextBlock _textBlock;

		/// <summary>
		/// Контрол - хозяин.
		/// </summary>
		private Control _ctrl;

		/// <summary>
		/// Контейнер - держатель всех тэгов.
		/// </summary>
		private HtmlContainer _cont;

		/// <summary>
		/// Хранилище контекстов использованных контролов.
		/// </summary>
		private InplaceContextStorage _contextStorage;

		/// <summary>
		/// Обрезать текст.
		/// </summary>
		private bool _trimed;

		/// <summary>
		/// Измерительный cache.
		/// </summary>
		private TextMarkupMeasureCache _measureCache = null;

		/// <summary>
		/// Последняя использованная ширина верстки текста.
		/// </summary>
		private float? _lastLayoutWidth;

		/// <summary>
		/// Последняя использованная высота верстки текста.
		/// </summary>
		private float? _lastLayoutHeight;

		/// <summary>
		/// Последний вычисленный размер.
		/// </summary>
		private RSize _lastLayoutCalculatedSize;
		#endregion
		#region ICharWrapper Members

		/// <summary>
		/// Разрешает перенос в любом месте.
		/// </summary>
		public override bool CharWrapEnabled
		{
			get
			{
				return Container.CharWrapEnabled;
			}

			set
			{
				Container.CharWrapEnabled = value;
			}
		}
		#endregion
	}
}
