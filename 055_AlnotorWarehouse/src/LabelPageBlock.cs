/*
 * Defines a FormattedPageBlock that holds a text and its alignment, with no logic of its own.
 */
namespace Alnotor.Warehouse
{
    using System.Drawing;
    using Alnotor.DataCollection.Xml;

    public class LabelPageBlock : FormattedPageBlock
    {
        #region Fields

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string text = "";

        /// <summary>
        /// Defaults to top-centre until set.
        /// </summary>
        private ContentAlignment align = ContentAlignment.TopCenter;

        #endregion

        #region Constructors

        public LabelPageBlock()
        {
        }

        #endregion

        #region Properties

        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
            }
        }

        public ContentAlignment Align
        {
            get
            {
                return this.align;
            }

            set
            {
                this.align = value;
            }
        }

        #endregion
    }
}
