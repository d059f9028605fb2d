/*
 * Stores a printer paper size as a name, width and height so XmlSerializer can write it, and
 * Restore builds a new PaperSize from those three values. The PaperSize passed to the constructor
 * is kept only by that instance and is never written.
 */
using System;
using System.Drawing.Printing;
using System.Xml.Serialization;

namespace Alnotor.GlyphDesigner
{
    public class PaperSizeInfo
    {
        /// <summary>
        /// XmlSerializer ignores [NonSerialized]; this field stays out of the XML because no public
        /// property exposes it.
        /// </summary>
        [NonSerialized]
        private PaperSize paperSize;
        private string paperName;
        private int paperWidth;
        private int paperHeight;

        #region Methods

        /// <summary>
        /// Copies the values at once, so paperSize must not be null.
        /// </summary>
        public PaperSizeInfo(PaperSize paperSize) 
        {
            this.paperSize = paperSize;

            CollectInfo();
        }

        public PaperSizeInfo()
        {
        }

        #endregion

        #region Properties

        public string PaperName
        {
            get
            { 
                return paperName;
            }
            set
            {
                paperName = value;
            }
        }

        public int PaperWidth
        {
            get
            { 
                return paperWidth;
            }
            set
            {
                paperWidth = value;
            }
        }

        public int PaperHeight
        {
            get
            { 
                return paperHeight;
            }
            set
            {
                paperHeight = value;
            }
        }

    #endregion

    private void CollectInfo()
    {
      this.paperName = paperSize.PaperName;
      this.paperWidth = paperSize.Width;
      this.paperHeight = paperSize.Height;
    }
    public PaperSize  Restore()
    {
      // Builds a fresh PaperSize from the stored name and size, which are in the hundredths of an
      // inch that PaperSize uses; other PaperSize fields are not kept.
      return new PaperSize(paperName, paperWidth, paperHeight);
    }
  }
}
