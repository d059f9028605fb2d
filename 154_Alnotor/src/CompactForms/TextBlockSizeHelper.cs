/*
 * Computes suggested pixel sizes for buttons laid out in marked-up text. CalcButtonSizeSuggestion
 * measures the markup text to pick a width and returns the bare text height.
 * CorrectButtonHeightSuggestion turns that height into a padded, clamped button height. Both
 * resolve the 100-percent reference height the same way: the given value when it is non-negative,
 * otherwise the current form's client height.
 */
using System;
using System.Drawing;
using Alnotor.Parsing;
using TheArtOfDev.HtmlRenderer.Compact;

namespace Alnotor.CompactForms
{
    public static class TextBlockSizeHelper
    {
        public const int DEFAULT_BUTTON_PADDING = 8;
        
        public static System.Drawing.Size CalcButtonSizeSuggestion(ITextMarkup markup, Length lengthWidth, Length lengthHeight,
            int width, int maxHeight, int heightHundreedPercent)
        {
            int realMaxHeight = -1;

            ValidateButtonMaxAndRealMaxHeight(heightHundreedPercent, 
                ref maxHeight, ref realMaxHeight);

            System.Drawing.SizeF ButtonTextSizeF = new SizeF();

            System.Windows.Forms.Control FormTopHiararchy = FormStack.Current;

            if (FormStack.Current == null)
                FormTopHiararchy = FormStack.OwnerForm;

            if (markup == null)
                throw new ArgumentNullException("markup");

            int constrWidth = 0;
            int height = -1;
            // A positive height length in percent is converted against heightHundreedPercent when
            // that is non-negative; any other positive height is converted against the resolved
            // reference height. Otherwise height stays -1 for measuring.
            if (lengthHeight.Value > 0)
            {
                if (lengthHeight.Units == LengthUnits.Percents &&
                    heightHundreedPercent >= 0)
                    height = lengthHeight.ConvertToPixels(heightHundreedPercent);
                else
                    height = lengthHeight.ConvertToPixels(realMaxHeight);
            }

            // An unbounded width measures the text freely and sizes the button to the text width
            // plus 8 pixels of padding.
            if (width == int.MaxValue)
            {                
                ButtonTextSizeF = markup.MeasureText(int.MaxValue, height); ;
                constrWidth = (int)ButtonTextSizeF.Width + DEFAULT_BUTTON_PADDING;
            }
            else
            {
                if (lengthWidth.Value != 0)
                {
                    constrWidth = lengthWidth.ConvertToPixels(width);

                    //ограничим
                    if (constrWidth > width)
                    {
                        constrWidth = width;
                    }
                }
                else
                {
                    constrWidth = width;
                }

                ButtonTextSizeF = markup.MeasureText(
                    constrWidth - DEFAULT_BUTTON_PADDING | 0x40000000, height);

            }

            // The text width plus padding and one pixel overrides the width when no width was
            // given or when the text does not fit. For width 200, no width length and text 50
            // wide, the result is 59.
            int innerWidth = (int)ButtonTextSizeF.Width + DEFAULT_BUTTON_PADDING + 1;

            if ((lengthWidth.Value == 0) || (innerWidth > width))
                constrWidth = innerWidth;

            return new System.Drawing.Size(constrWidth, (int)ButtonTextSizeF.Height);
        }

        /// <summary>
        /// A -1 percent height returns the width, giving a square. Otherwise the explicit height
        /// wins only when it exceeds the text height plus 8. With suggested 20 and an explicit
        /// 10px, the height is 28, which a maxHeight of 25 then clamps to 25.
        /// </summary>
        public static int CorrectButtonHeightSuggestion(Length lengthHeight, int width, int maxHeight, int heightHundreedPercent, int suggestedHeight)
        {
            if ((lengthHeight.Value == -1) && (lengthHeight.Units == LengthUnits.Percents))
                return width;

            int realMaxHeight = -1;

            ValidateButtonMaxAndRealMaxHeight(heightHundreedPercent, 
                ref maxHeight, ref realMaxHeight);
 
            int height = 0;

            if (lengthHeight.Value != 0 && 
                lengthHeight.ConvertToPixels(realMaxHeight) > suggestedHeight + DEFAULT_BUTTON_PADDING)
                height = lengthHeight.ConvertToPixels(realMaxHeight);
            else
                height = suggestedHeight + DEFAULT_BUTTON_PADDING;

            // Ограничим
            if (height > maxHeight)
                return maxHeight;
            return height;

        }


        private static void ValidateButtonMaxAndRealMaxHeight(int heightHundreedPercent, 
            ref int maxHeight, ref int realmaxHeight)
        {
            if (heightHundreedPercent < 0 )
                realmaxHeight = FormStack.CurrentClientHeight;
            else
                realmaxHeight = heightHundreedPercent;

            if (maxHeight < 0)
                maxHeight = realmaxHeight;
        }
    }
}
