/*
 * Holds printer and page settings for a label design, a list of user-defined paper sizes, and a
 * property-grid list editor for picking the label size. PrintingPage binds its PageSettings to its
 * own PrinterSettings with zero margins and reports the label size with width and height swapped
 * for landscape. It replaces userPapers with a new collection on every change and drops duplicates
 * judged by GlyphPageModelDesigner.EqualsPaperSize. PaperSizeWrapper formats a paper size as its
 * name with millimetre dimensions. PrintingPageEditor lists the designer's sizes plus a "new
 * label" entry; picking that entry opens NewLabelForm and adds the size if new, and whatever is
 * chosen is then applied to the design page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Special.Design;
using Special.Gui;
using Alnotor.ZalvaVik;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Содержит информацию о размере страницы для печати
    /// </summary>
    public class PrintingPage // не сериализуется
    {
        private PrinterSettings printerSettings = new PrinterSettings(); // выбранный принтер
        private PageSettings pageSettings = new PageSettings(); // размер этикетки
        /// <summary>
        /// Starts empty; AddPaperSize and RemovePaperSize build a fresh collection from an array
        /// rather than editing this one.
        /// </summary>
        private PrinterSettings.PaperSizeCollection userPapers = new PrinterSettings.PaperSizeCollection(new PaperSize[0]);

        public PrintingPage()
        {
            // Page settings use this object's printer, so changing SelectedPrinter also changes
            // the printer they refer to.
            pageSettings.PrinterSettings = printerSettings;
            pageSettings.Margins = new Margins(0, 0, 0, 0);
        }

        public PrinterSettings PrinterSettings
        {
            get { return printerSettings; }
        }

        public PageSettings PageSettings
        {
            get { return pageSettings; }
        }

        public Size PageSize
        {
            get
            {
                try
                {
                    int width;
                    int height;
                    // PaperSize is given in portrait terms, so landscape swaps the sides, e.g.
                    // 400x600 becomes 600 wide and 400 high.
                    if(pageSettings.Landscape)
                    {
                        height = pageSettings.PaperSize.Width;
                        width = pageSettings.PaperSize.Height;
                    }
                    else
                    {
                        width = pageSettings.PaperSize.Width;
                        height = pageSettings.PaperSize.Height;
                    }

                    return new Size(width, height);
                }
                catch(InvalidPrinterException)
                {
                    // Without a valid printer the paper size cannot be read, so a fixed size
                    // oriented the same way is returned.
                    if(pageSettings.Landscape)
                        return new Size(400, 200);
                    else
                        return new Size(200, 400);
                }
            }
        }

        public PrinterSettings.PaperSizeCollection UserPapers
        {
            get {
                return userPapers;
            }
        }

        /// <summary>
        /// userPapers нужно удалить те размеры которые одинаковые
        /// </summary>
        private void CheckDoublesUserPapers()
        {
            bool newPapers = false;

            // Fewer than two entries cannot contain duplicates.
            if(userPapers.Count < 2)
                return;

            // Keeps the first of each equal size, e.g. A, B, A2 equal to A leaves A, B; the
            // collection is replaced only when a duplicate was found.
            List<PaperSize> list = new List<PaperSize> { userPapers[0] };
            for(int i = 1; i < userPapers.Count; i++)
            {
                PaperSize paper = userPapers[i];
                if(list.Where(p => GlyphPageModelDesigner.EqualsPaperSize(p, paper)).Any())
                    newPapers = true;   // значит есть дублирующиеся размеры
                else list.Add(paper);
            }

            if(newPapers)
                userPapers = new PrinterSettings.PaperSizeCollection(list.ToArray());
        }

		/// <summary>
		/// Добавить размер страницы
		/// </summary>
		/// <param name="paperSize">Размер страницы</param>
		public void AddPaperSize(PaperSize paperSize)
		{
			// An equal size is already present, so the list is left unchanged.
			if(userPapers.OfType<PaperSize>().Where(p => GlyphPageModelDesigner.EqualsPaperSize(p, paperSize)).Any()) // Такой размер уже есть
				return;
			// Copies the existing sizes into an array one longer and puts the new size last.
			PaperSize[] ps = new PaperSize[userPapers.Count + 1];
			userPapers.CopyTo(ps, 0);
			ps[userPapers.Count] = paperSize; // добавляем
			userPapers = new PrinterSettings.PaperSizeCollection(ps);
		}

		/// <summary>
		/// Удалить размер страницы
		/// </summary>
		/// <param name="paperSize">Размер страницы</param>
		public void RemovePaperSize(PaperSize paperSize)
		{
			// Duplicates are removed first; the loop below then compares references, so only that
			// exact instance is dropped, not other equal-sized entries.
			CheckDoublesUserPapers();

			ArrayList ps = new ArrayList();
			foreach(PaperSize p in userPapers)
				if(p != paperSize) // если не удаляемый, то добавляем его в массив
					ps.Add(p);
			// ArrayList.ToArray with a type returns a typed array, cast back here to build the
			// collection.
			userPapers = new PrinterSettings.PaperSizeCollection(ps.ToArray(typeof(PaperSize)) as PaperSize[]);
		}

		/// <summary>
		/// Список всех добавленных размеров
		/// </summary>
		/// <returns></returns>
		public PrinterSettings.PaperSizeCollection GetAllPapers()
		{
			CheckDoublesUserPapers();

			// Printer sizes come first, then user sizes; overlaps between the two groups are not
			// filtered.
			PaperSize[] ps = new PaperSize[printerSettings.PaperSizes.Count + userPapers.Count];
			printerSettings.PaperSizes.CopyTo(ps, 0);
			for(int i = 0; i < userPapers.Count; i++)
				ps[printerSettings.PaperSizes.Count + i] = userPapers[i];

			return new PrinterSettings.PaperSizeCollection(ps);
		}

		/// <summary>
		///  используется при десериализации
		/// </summary>
		public string SelectedPrinter
		{
			get { return printerSettings.PrinterName; }
			set
			{
				// Assigning the same name again leaves the printer settings untouched.
				if(printerSettings.PrinterName == value)
					return;
				printerSettings.PrinterName = value;
			}
		}
    }

    public class PaperSizeWrapper
    {
        private PaperSize paperSize;

        public PaperSizeWrapper(PaperSize paperSize)
        {
            this.paperSize = paperSize;
        }

        public PaperSize PaperSize {
            get { return paperSize; }
            set { paperSize = value; }
        }

        /// <summary>
        /// Свойства для GlyphPageModelDesigner PaperSize
        /// </summary>
        #region | PaperSize |

        public override string ToString()
        {
            return GetPapperSizeString(PaperSize);
        }

        public static string GetPapperSizeString(PaperSize paperSize)
        {
            // Width and height ride in Right and Bottom so one call converts both; the
            // thousandths-of-inch to tenths-of-millimetre factor 0.254 equals hundredths-of-inch
            // to millimetres, so 400 reads as about 102 mm.
            Margins m = PrinterUnitConvert.Convert(new Margins(0, paperSize.Width, 0, paperSize.Height), PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);
            return paperSize.PaperName + " " + m.Right.ToString() + MultiLang.TR.Translate("BLNGzA-125", " mm x ") + m.Bottom.ToString() + MultiLang.TR.Translate("BLNGzQ-126", " mm");
        }

        #endregion

    }

    public class PrintingPageEditor : ListTypeEditor
    {
        /// <summary>
        /// The caption also identifies the new-item row when a selection is read back.
        /// </summary>
        private static string newItemCaption = MultiLang.TR.Translate("BLNGwA-124", "New label...");    // надпись для добавления этикетки к списку выбора
        private GlyphPageModelDesigner pageDesigner;

        public PrintingPageEditor()
        {
        }

        protected override void FillListBox(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // If the property owner is not a GlyphPageModelDesigner, the list is not filled and
            // pageDesigner keeps its previous value.
            GlyphPageModelDesigner component = WrapperPropertyDescriptor.GetPropertyOwner(context) as GlyphPageModelDesigner;
            if(component == null)
                return;
            pageDesigner = component;

            foreach(PaperSize p in component.PaperSizes)
            {
                ListItem lbj = new ListItem(PaperSizeWrapper.GetPapperSizeString(p), new PaperSizeWrapper(p));
                lb.Items.Add(lbj);

                // Selection is matched by paper name only, not dimensions.
                if(p.PaperName == component.PaperSize.PaperSize.PaperName)                
                    lb.SelectedItem = lbj;
            }

            // The new-item entry carries a null value; it is recognised by caption instead.
            ListItem newLi = new ListItem(newItemCaption, null);
            lb.Items.Add(newLi);

            base.FillListBox(context, provider, value); // pageSize не сериализуется и в выборе этикеток к выбираемому pageModel что закачался из XML не соответствует pageSize
        }

        private bool FindPageSize(PaperSize paperSizeOrig)
        {
            foreach(PaperSize ps in pageDesigner.PaperSizes)
                if(GlyphPageModelDesigner.EqualsPaperSize(ps, paperSizeOrig))
                    return true;

            return false;
        }

        private PaperSizeWrapper GetSelecterPaperSizeWrapper()
        {

            ListItem item = lb.SelectedItem as ListItem;
            if(item.Caption == newItemCaption)
            {
                NewLabelForm frmPageSize = new NewLabelForm();
                if(frmPageSize.ShowDialog() == DialogResult.OK)
                {
                    PaperSize ps = frmPageSize.GetPaperSize();
                    // The size is added to the page's user papers only if the designer has no
                    // equal one; a wrapper for it is returned either way.
                    if(!FindPageSize(ps))
                        pageDesigner.DesignPage.PrintingPage.AddPaperSize(ps);

                    return new PaperSizeWrapper(ps);
                }
                // A cancelled dialog keeps the current size.
                return pageDesigner.PaperSize;
            }

            return base.GetSelectedValue() as PaperSizeWrapper;
        }

        protected override object GetSelectedValue()
        {
            PaperSizeWrapper size = GetSelecterPaperSizeWrapper();
            // The chosen dimensions are pushed into the design page before the value goes back to
            // the property grid.
            pageDesigner.DesignPage.SetSize(new Size(size.PaperSize.Width, size.PaperSize.Height));
            return size;
        }
    }
}
