/*
 * Prints a list of data rows as labels, tiling as many copies of one designed label page as fit
 * onto each printer sheet. A constructor stores the printing service, design page, field names and
 * rows, expands the rows for the requested copies, then Init copies orientation and margins and
 * hooks the print events. BeginPrint resets the shared row cursor currentIndex, and each PrintPage
 * call recomputes the grid from the printable area. It then hands one row per cell to
 * PrintingService.PrintPageToGraphics and requests another page while rows remain. The design
 * page's DesignTime flag is off only while a page is being drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Special.Gui;
using Alnotor.ZalvaVik;
using Alnotor.ZalvaVik.Printing;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// Расширение PrintDocument для печати несколькими сериями
	/// </summary>
	public class MultiPrintDocument : PrintDocument
	{
		private PrintingService prnService;
		private GlyphDesignerPage designPage;
		/// <summary>
		/// Thickness of every grid line, and also the gap added between neighbouring cells, so cell
		/// pitch is label size plus this value.
		/// </summary>
		static private int widthBorder = 2;			// набор хорошо смотрится при 2.
		private int widthLabel;
		private int heightLabel;
		private int labelsInWidth;
		private int labelsInHeight;
		private Rectangle PageBounds; // размеры всей области для печати несколькими сериями
		private System.Drawing.Size pageSize;

		private string[] dataFieldNames;
		private List<object[]> data;
		/// <summary>
		/// Index of the next row to print; it persists across PrintPage calls so each sheet
		/// continues where the previous one stopped.
		/// </summary>
		private int currentIndex;

		/// <summary>
		/// Получить размер одной формы
		/// </summary>
		private void GetSizePage()
		{
			pageSize = designPage.PrintingPage.PageSize;
			widthLabel = pageSize.Width;
			heightLabel = pageSize.Height;

			// Starts as the full label size; CalcLabelsInPage later shrinks it to the printable
			// area.
			PageBounds = new Rectangle(0, 0, widthLabel, heightLabel);
		}

		/// <summary>
		/// Дублировать данные для печати
		/// </summary>
		/// <param name="copies"></param>
		private void CheckCopies(int copies)
		{
			// Zero or negative copies also leave the rows unchanged.
			if(copies <= 1)
				return;

			// Each row is repeated consecutively, e.g. rows A,B with copies 3 become A,A,A,B,B,B;
			// the same object[] reference is added each time.
			List<object[]> newData = new List<object[]>(data.Count * copies);

			foreach(var item in data)
				for(int i = 0; i < copies; ++i)
					newData.Add(item);

			data = newData;
		}

		private void Init()
		{
			GetSizePage();
			DefaultPageSettings.Landscape = designPage.PrintingPage.PageSettings.Landscape;
			// With OriginAtMargins the Graphics origin sits at the margin corner, so all
			// translations in PrintPageLabels start there.
			OriginAtMargins = true;
			DefaultPageSettings.Margins = designPage.PrintingPage.PageSettings.Margins;

			// Иногда эта модель печата 2 раза, поэтому ставим кол-во копий = 1
			PrinterSettings.Copies = 1;

			PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
			// Resetting here lets a second Print() start again from the first row.
			BeginPrint += delegate { currentIndex = 0; };
		}

		public MultiPrintDocument(PrintingService prnService, GlyphDesignerPage designPage, string printerName, string[] dataFieldNames, List<object[]> data, byte[] PrinterSettingParam, int copies)
		{
			this.prnService = prnService;
			this.designPage = designPage;
			this.dataFieldNames = dataFieldNames;
			this.data = data;
			CheckCopies(copies);

			if(designPage.DocumentName != null && designPage.DocumentName != string.Empty)
				this.DocumentName = designPage.DocumentName;
			else
				this.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");

			this.PrinterSettings.PrinterName = printerName;
			// The saved device settings blob is applied only when one was supplied.
			if(PrinterSettingParam != null)
				this.PrinterSettings.SetDevModeData(PrinterSettingParam);
			Init();
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public MultiPrintDocument(PrintingService prnService, GlyphDesignerPage designPage, string[] dataFieldNames, List<object[]> data, PrinterSettings printerSettings)
		{
			this.prnService = prnService;
			this.designPage = designPage;
			this.dataFieldNames = dataFieldNames;
			this.data = data;
			// Copies is read before Init forces the printer's copy count to 1, so repetition is
			// done by duplicating rows instead.
			CheckCopies(printerSettings != null ? printerSettings.Copies : this.PrinterSettings.Copies);

			if(designPage.DocumentName != null && designPage.DocumentName != string.Empty)
				this.DocumentName = designPage.DocumentName;
			else
				this.DocumentName = MultiLang.TR.Translate("BLNGng-121", "Light Warehouse - Label");

			this.PrinterSettings = printerSettings;
			Init();
		}

		private bool PaintBorderOld(Graphics graphics)
		{
			if(labelsInHeight == 1 && labelsInWidth == 1)
				return false;

			Pen black = new Pen(Color.Black, widthBorder);
			// Full grid width, e.g. 3 labels of width 100 with border 2 give 3*102+2 = 308.
			int width = labelsInWidth * (widthLabel + widthBorder) + widthBorder;
			int height = 0;
			graphics.DrawLine(black, 0, height, width, height); // верхняя 

			for(int i = 0; i < labelsInHeight; ++i)
			{
				height += heightLabel + widthBorder;
				graphics.DrawLine(black, 0, height, width, height);
			}
			
			// вертикальные линии
			int heightW = labelsInHeight * (heightLabel + widthBorder) + widthBorder; // полный размер
			int currW = 0;
			graphics.DrawLine(black, 0, 0, 0, heightW);
			for(int i = 0; i < labelsInWidth; ++i)
			{
				currW += widthLabel + widthBorder;
				graphics.DrawLine(black, currW, 0, currW, heightW);
			}
			return true;
		}

		/// <summary>
		/// Рисуем рамку для одного этикетки
		/// </summary>
		/// <param name="graphics">Graphics</param>
		/// <param name="indexInX">индекс этикетки по горизонтали</param>
		/// <param name="indexInY">индекс этикетки по вертикали</param>
		/// <param name="shiftX">смещение по X текущей этикетки до левой границы</param>
		private void PaintBorder(Graphics graphics, int indexInX, int indexInY, ref int shiftX)
		{
			// ResetClip необходимо обязательно вызывать при каждой вставке линий
			// иначе не будет работать смещение (сбрасывается в этом методе)
			graphics.ResetClip();
			// Called with the origin at the cell's left edge; lines are drawn relative to it and
			// the transform is shifted so the label content lands inside the frame.
			Pen pen = new Pen(Color.Black, widthBorder);
			// верхняя 
			if(indexInY == 0)
			{
				if(indexInX == 0)
					graphics.DrawLine(pen, 0, 0, widthLabel + 2 * widthBorder, 0);
				else
				{
					// In the first row the origin was already moved down by the first cell, so
					// this moves up, draws the top line, then moves back down.
					graphics.TranslateTransform(0, -widthBorder);
					graphics.DrawLine(pen, 0, 0, widthLabel + widthBorder, 0);
				}
				graphics.TranslateTransform(0, widthBorder);
			}

			if(indexInX == 0)
			{
				graphics.DrawLine(pen, 0, 0, 0, heightLabel + widthBorder);
				graphics.TranslateTransform(widthBorder, 0);
				// Recorded so the end-of-row translation in PrintPageLabels also undoes this extra
				// shift.
				shiftX += widthBorder;
			}
			int y = heightLabel;
			graphics.DrawLine(pen, 0, y, widthLabel + widthBorder, y); // нижняя

			int x = widthLabel;
			graphics.DrawLine(pen, x, 0, x, heightLabel);
		}

		/// <summary>
		/// Печатает одну страницу с этикетками. Если серии закончились, то возвращает false
		/// </summary>
		private bool PrintPageLabels(Graphics graphics)
		{			
			// Frames and gaps are used only when a sheet holds more than one label; a single label
			// prints unframed.
			int widthBorderTmp = 0;
			if(labelsInHeight != 1 || labelsInWidth != 1)
				widthBorderTmp = widthBorder;

			for(int h = 0; h < labelsInHeight; ++h )
			{
				int shiftX = 0;
				for(int w = 0; w < labelsInWidth; ++w)
				{
					// Rows ran out mid-sheet; false ends the job.
					if(currentIndex == this.data.Count)
						return false;

					if(w > 0)
					{
						// Each later cell moves right by one pitch; shiftX accumulates the total
						// so the row can return to the left edge.
						graphics.TranslateTransform(widthLabel + widthBorderTmp, 0);
						shiftX += widthLabel + widthBorderTmp;
					}
					if(widthBorderTmp > 0)
						PaintBorder(graphics, w, h, ref shiftX);

					object[] objs = data[currentIndex];
					prnService.PrintPageToGraphics(graphics, PageBounds, designPage, dataFieldNames, objs);
					++currentIndex;
				}
				//сдвигаемся в исходное положение
				graphics.TranslateTransform(-shiftX, heightLabel + widthBorderTmp);	
			}
			// True only while rows remain, which becomes HasMorePages.
			return currentIndex < data.Count;
		}

		/// <summary>
		/// Количество этикеток в строках и столбцах
		/// </summary>
		/// <param name="e"></param>
		private void CalcLabelsInPage(PrintPageEventArgs e)
		{
			Graphics graphics = e.Graphics;
			RectangleF ClipBounds = graphics.VisibleClipBounds;
			Margins margins = this.DefaultPageSettings.Margins;

			// Usable extent is the right and bottom edge of the visible clip minus the margins.
			int width = (int)(ClipBounds.X + ClipBounds.Width - margins.Right);
			int height = (int)(ClipBounds.Y + ClipBounds.Height - margins.Bottom);
			this.labelsInWidth = width / widthLabel;
			this.labelsInHeight = height / heightLabel;
			// бывает инадо уменьшить на одно значение
			if(this.labelsInWidth * (widthLabel + widthBorder) + widthBorder > width)
				this.labelsInWidth -= 1;
			// Checks whether frames and gaps still fit; e.g. width 800 and label 266 give 3, but
			// 3*268+2 = 806 > 800, so 2. Only one decrement is tried.
			if(this.labelsInHeight * (heightLabel + widthBorder) + widthBorder > height)
				this.labelsInHeight -= 1;

			// гарантия от нуля
			this.labelsInWidth = Math.Max(this.labelsInWidth, 1);
			this.labelsInHeight = Math.Max(this.labelsInHeight, 1);

			// гарантия от ошибки при переполнении
			this.PageBounds.Width = Math.Min(this.pageSize.Width, width);
			this.PageBounds.Height = Math.Min(this.pageSize.Height, height);
		}

		/// <summary>
		/// Обработка события PrintPage
		/// </summary>
		private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			try
			{
				// Restored in finally, so even a failed page leaves the designer in design mode.
				designPage.DesignTime = false;

				CalcLabelsInPage(e);
				e.HasMorePages = PrintPageLabels(e.Graphics);
			}
			finally
			{
				designPage.DesignTime = true;
			}
		}
	}
}
