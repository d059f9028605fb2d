namespace Alnotor.ZalvaVik.Printing
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    using Alnotor.Printing;
    using Alnotor.Printing.Labels;
    using Alnotor.Warehouse;

    /// <summary>
    /// Печать транспортной этикетки в контексте кода 1С.
    /// </summary>
    public class PrintingRaw
    {
        /// <summary>The instance.</summary>
        private static PrintingRaw _instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintingRaw"/> class. 
        /// Предотвращает возможность создания данного объекта напрямую.
        /// </summary>
        private PrintingRaw()
        {
        }

        /// <summary>
        /// Gets Current.
        /// </summary>
        public static PrintingRaw Current
        {
            // Created on first read and reused by every later print; the constructor is private,
            // so this property is the only way to get an instance.
            get
            {
                if (_instance == null)
                {
                    _instance = new PrintingRaw();
                }

                return _instance;
            }
        }

        /// <summary>Выполнить печать дизайнера (raw-печать).</summary>
        /// <param name="printerName">Имя принтера.</param>
        /// <param name="designPageInfo">Информация о странице дизайна.</param>
        /// <param name="keys">Ключи биндинга.</param>
        /// <param name="values">Значения биндинга.</param>
        /// <param name="copies">Количество копий.</param>
        public void Print(string printerName, DesignPageInfo designPageInfo, string[] keys, object[] values, int copies)
        {
            if (string.IsNullOrEmpty(printerName))
            {
                throw new ArgumentNullException("printerName");
            }

            if (designPageInfo == null)
            {
                throw new ArgumentNullException("designPageInfo");
            }

            // Настройки печати беруться из сессии, а печать теперь не в сессии - создаем новую с теми же переменными.
            var actionSessionTemp = this.GetActionSession(keys, values);
            // Label size, gap, contrast, angle and offsets come from the `__Lbl...__` variables of
            // the temporary session; the copy count comes from the argument.
            var printLabelSettings = this.GetPrintLabelSettings(actionSessionTemp, copies);
            // The printer name is matched first as a model name and then as a template directory
            // from PrinterModels.xml.
            var printerSetting = PrintHelper.FindPrinterSetting(printerName);
            printLabelSettings.Check(printerSetting);

            // This must run before the graphics are created, because they take the page size and
            // angle from the page returned here. It may replace `designPageInfo`, and the delegate
            // below captures the replaced page.
            designPageInfo = this.CheckPageAutoResizeAndLandscapeForAngle(designPageInfo, printLabelSettings);
            var imgPrinting = this.CreateImgPrintingGraphics(designPageInfo, printLabelSettings, printerSetting);

            // Rendering is deferred into a delegate so that it writes into the buffer that
            // `SentToPrinter` creates.
            Action<Stream> actionPage = (stream) =>
                {
                    this.PreparePrint(stream, designPageInfo, keys, values, imgPrinting);
                };

            // The page name becomes the label name of the raw job. An empty name throws there,
            // after the graphics object is already built.
            this.SentToPrinter(printerName, designPageInfo.Name, actionPage);
        }

        /// <summary>Выполнить печать дизайнера (raw-печать).</summary>
        /// <param name="printerName">Имя принтера.</param>
        /// <param name="designPageInfo">Информация о странице дизайна.</param>
        /// <param name="keys">Ключи биндинга.</param>
        /// <param name="multiPrintData">Мульти-печать в одном задании</param>      
        /// <param name="copies">Количество копий.</param>
        public void Print(string printerName, DesignPageInfo designPageInfo, string[] keys, List<object[]> multiPrintData, int copies)
        {
            if (string.IsNullOrEmpty(printerName))
            {
                throw new ArgumentNullException("printerName");
            }

            if (designPageInfo == null)
            {
                throw new ArgumentNullException("designPageInfo");
            }

            // Each row goes through the single-row overload. Every row is rendered and written to
            // the printer separately, and `copies` applies to each row. An empty list sends
            // nothing.
            foreach (var data in multiPrintData)
            {
                this.Print(printerName, designPageInfo, keys, data, copies);
            }
        }

        /// <summary>
        /// Старт печати
        /// </summary>
        /// <param name="stream">Поток</param>
        /// <param name="designPageInfo">Информация о странице дизайна.</param>
        /// <param name="keys">Ключи биндинга.</param>
        /// <param name="listValues">Значения биндинга.</param>
        /// <param name="ipg">ImgPrintingGraphics</param>
        private void PreparePrint(Stream stream, DesignPageInfo designPageInfo, string[] keys, object[] listValues, ImgPrintingGraphics ipg)
        {
            try
            {
                // The calls run in the order job start, page start, glyphs, page finish, job
                // finish, so the commands are framed the same way in the stream.
                ipg.StartJob(stream);

                ipg.CanSaveImage = true;
                ipg.BeginPage();

                // Values are bound before the panels are walked, so the glyphs draw the supplied
                // values.
                designPageInfo.Bind(keys, listValues);
                
                foreach (TransformationPanelInfo tpInfo in designPageInfo.Panels)
                {
                    var innerGlyph = tpInfo.GlyphInfo.Glyph;
                    // Hidden glyphs are skipped entirely and get no clip or rotation.
                    if (innerGlyph.Visible)
                    {
                        ipg.SetClipAndRotation(tpInfo);
                        innerGlyph.Render(ipg);
                        // The transform is reset after each panel so the next panel's clip and
                        // rotation do not add to this one.
                        ipg.ResetTransform();
                    }
                }

                ipg.FinishAndRenderPage(stream);
                ipg.CanSaveImage = false;
                ipg.FinishJob(stream);
            }
            finally
            {
                // The graphics are disposed even when rendering fails, so each instance serves
                // exactly one page. `Print` creates a new one per call.
                ipg.Dispose();
            }
        }

        /// <summary>Подготовить поток к печати этикетки через <see cref="RawPrinter"/>.</summary>
        /// <param name="printerName">Имя принтера.</param>
        /// <param name="labelName">Имя файла с описанием этикетки.</param>
        /// <param name="action">Внешний делегат для передачи команд во внутренний поток.</param>
        private void SentToPrinter(string printerName, string labelName, Action<Stream> action)
        {
            if (string.IsNullOrEmpty(printerName))
            {
                throw new ArgumentNullException("printerName");
            }

            if (string.IsNullOrEmpty(labelName))
            {
                throw new ArgumentNullException("labelName");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // подготавливаем содержимое этикетки
            var byteStream = new MemoryStream();
            // The whole label is built in memory first, so nothing reaches the printer if
            // rendering throws.
            action(byteStream);

            // передаем принтеру на печать
            var bytes = byteStream.ToArray();
            RawPrinter.WriteData(printerName, labelName, bytes);
        }

        /// <summary>
        /// Создается ImgPrintingGraphics
        /// </summary>
        /// <param name="designPageInfo">Информация о странице дизайна.</param>
        /// <param name="printLabelSettings">Настройки печати этикетки в общем</param>
        /// <param name="printerSetting">Модель принтера</param>
        /// <returns>ImgPrintingGraphics</returns>
        private ImgPrintingGraphics CreateImgPrintingGraphics(
            DesignPageInfo designPageInfo,
            PrintLabelSettings printLabelSettings,
            PrinterSetting printerSetting)
        {
            if (designPageInfo == null)
            {
                throw new ArgumentNullException("designPageInfo");
            }

            if (printLabelSettings == null)
            {
                throw new ArgumentNullException("printLabelSettings");
            }

            if (printerSetting == null)
            {
                throw new ArgumentNullException("printerSetting");
            }

            // The page size is taken in source points at the design DPI, and the command language
            // is chosen by the printer model.
            return ImgPrintingGraphicsCommon.FromSizeInSourcePoints(
                designPageInfo.PrintingPageInfo.GetRealSize(),
                printLabelSettings,
                DpiScale.DesignDefault,
                printerSetting.LanguageType);
        }

        /// <summary>
        /// Провряем AutoResize в параметрах принтера и  Landscape и проставляем Angle
        /// </summary>
        /// <param name="designPageInfo">Информация о странице дизайна.</param>
        /// <param name="printLabelSettings">Настройки печати этикетки в общем</param>
        /// <returns>DesignPageInfo</returns>
        private DesignPageInfo CheckPageAutoResizeAndLandscapeForAngle(DesignPageInfo designPageInfo, PrintLabelSettings printLabelSettings)
        {
            if (designPageInfo == null)
            {
                throw new ArgumentNullException("designPageInfo");
            }

            if (printLabelSettings == null)
            {
                throw new ArgumentNullException("printLabelSettings");
            }

            // A landscape page always prints at 90 degrees and overrides any `__LblAngle__` value.
            if (designPageInfo.PrintingPageInfo.Landscape)
            {
                printLabelSettings.Angle = 90;
            }

            return ResizerPanels.CheckPageAutoResize(designPageInfo, printLabelSettings);
        }

        /// <summary>
        /// Заполнить ActionSession
        /// </summary>
        /// <param name="keys">Ключи биндинга.</param>
        /// <param name="values">Значения биндинга.</param>
        /// <returns>ActionSessionTemp</returns>
        protected ActionSessionTemp GetActionSession(string[] keys, object[] values)
        {
            // Keys and values are paired by index. `values` needs at least as many items as
            // `keys`, and any extra values are ignored.
            var actionSessionTemp = new ActionSessionTemp(ActionSession.ActiveSession, keys);

            for (int i = 0; i < keys.Length; i++)
            {
                ((ActionSession)actionSessionTemp).SetVariableValue(keys[i], values[i]);
            }

            return actionSessionTemp;
        }

        /// <summary>
        /// Записать PrintLabelSettings
        /// </summary>
        /// <param name="session">ILocalScope</param>
        /// <param name="count">Количество копий.</param>
        /// <returns>PrintLabelSettings</returns>
        protected PrintLabelSettings GetPrintLabelSettings(ILocalScope session, int count)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            var printLabelSettings = new PrintLabelSettings { Count = count };

            // `as int?` gives null for a missing variable or one of another type, such as a long
            // or the string "40". That setting then keeps its default.
            var height = session.GetVariableValue("__LblHeight__") as int?;
            var width = session.GetVariableValue("__LblWidth__") as int?;
            var contrast = session.GetVariableValue("__LblContrast__") as int?;
            var whiteGap = session.GetVariableValue("__LblWhiteGap__") as bool?;
            var gapHeight = session.GetVariableValue("__LblGapHeight__") as int?;
            var continuous = session.GetVariableValue("__LblContinuous__") as bool?;

            printLabelSettings.Angle = session.GetVariableValue("__LblAngle__") as int?;
            printLabelSettings.LabelTop = session.GetVariableValue("__LblTop__") as int?;
            printLabelSettings.LabelLeft = session.GetVariableValue("__LblLeft__") as int?;
            printLabelSettings.PageAutoResize = session.GetVariableValue("__LblPageAutoResize__") as bool?;
            // The size is set only when both width and height are given. Width goes first, so
            // width 60 and height 40 give Size(60, 40).
            if (height != null && width != null)
            {
                printLabelSettings.SizeLabel = new Size(width.Value, height.Value);
            }

            if (whiteGap != null)
            {
                // Inverted on purpose: `__LblWhiteGap__` = false means black-mark sensing, so
                // IsBlackMark = true.
                printLabelSettings.IsBlackMark = !whiteGap.Value;
            }

            if (gapHeight != null)
            {
                printLabelSettings.GapLength = gapHeight.Value;
            }

            if (contrast != null)
            {
                printLabelSettings.Contrast = contrast.Value;
            }

            if (continuous != null)
            {
                printLabelSettings.IsContinuousLabel = continuous.Value;
            }

            return printLabelSettings;
        }
    }
}
