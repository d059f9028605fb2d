/*
 * Lets an inplace hard block act as a custom control inside the HTML renderer. Measure turns the
 * renderer's available space into whole pixel sizes, optionally resolves the box's CSS width and
 * height against it, subtracts the parent's horizontal padding and borders, asks the block to
 * measure, and adds the box's own padding when the block does not count it. Draw unwraps the GDI+
 * Graphics and passes a rounded rectangle and the context storage to the block.
 */
using System;
using System.Drawing;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Core.Dom;
using TheArtOfDev.HtmlRenderer.Core.Parse;

namespace Alnotor.CompactForms {
    public class CssHardBlockControl : ICssBoxCustomControl {
        private IInplaceHardBlock _hardBlock;
        private ITextMarkup _markup;
        public CssHardBlockControl(IInplaceHardBlock hardBlock, ITextMarkup markup) {
            _markup = markup;
            _hardBlock = hardBlock;
        }
		
		private void AdjustActualSizes(ref Double width, ref Double height, CssBox box) {
			if (width > 0 && !String.IsNullOrEmpty(box.Width) && box.Width != "auto") {
				// A CSS length is resolved against the available size only when that size is
				// positive and the value is set and not auto.
				width = CssValueParser.ParseLength(box.Width, width, box);
			}
			if (height > 0 && !String.IsNullOrEmpty(box.Height) && box.Height != "auto") {
				height = CssValueParser.ParseLength(box.Height, height, box);
			}
		}

        public RSize Measure(Double width, Double height, CssBox box, bool ignoreConstraint) {
			var result = Size.Empty;
			var id = "";
			var block = box.TagObject as TextBlock;
			if (block != null) {
				id = block.GetAttribute("id");
			}
			// The CSS adjustment is skipped for children of inline parents, whose outer span
			// already carries the size.
			if (box.ParentBox == null || !box.ParentBox.IsInlineParent) {
				Double tmpWidth = width;
				Double tmpHeight = height;
				AdjustActualSizes(ref tmpWidth, ref tmpHeight, box);
				if (_hardBlock.NeedAdjustCssWidth) {
					width = tmpWidth;
				}
				if (_hardBlock.NeedAdjustCssHeight) {
					height = tmpHeight;
				}
			}
			if (box.ParentBox != null) {
				// Only width is reduced, by the parent's left and right padding and borders;
				// height is left as given.
				if (width >= 0) {
					width -= box.ParentBox.ActualPaddingLeft + box.ParentBox.ActualPaddingRight + 
							box.ParentBox.ActualBorderLeftWidth + box.ParentBox.ActualBorderRightWidth;
				} 
			}

			int wi = RPoint.RoundSize(width);
			int hi = RPoint.RoundSize(height);
			result = _hardBlock.Measure(wi, hi , id, _markup.ContextStorage, ignoreConstraint);

			if (!_hardBlock.IsMeasureWithPaddings) {
				result.Width += RPoint.RoundPosition(box.ActualPaddingLeft + box.ActualPaddingRight);
				result.Height += RPoint.RoundPosition(box.ActualPaddingTop + box.ActualPaddingBottom);
			}

			bool tooWide = (result.Width > width) && (width > 0);
			bool tooHight = (result.Height > height) && (height > 0);
			// When the result overflows, the block is measured again one pixel smaller; if that
			// shrinks it, the result is clamped to the available size, so width 100 with result
			// 101 becomes 100.
			if (!ignoreConstraint && (tooWide || tooHight) ) {
				//Обработка попадания на границу. Тогда измеренный с
				//Рамкой меньше размеров пассивной области.
				if (wi > 0) wi--;
				if (hi > 0) hi--;
				var result1 = _hardBlock.Measure(wi, hi, id, _markup.ContextStorage, false);
				if (result1.Width > 0 && tooWide && result1.Width < result.Width) {
					result.Width = RPoint.RoundSize(width);
				}
				if (result1.Height > 0 && tooHight && result1.Height < result.Height) {
					result.Height = RPoint.RoundSize(height);
				}
			}

            return new RSize(result.Width, result.Height);
        }

        public void Draw(RGraphics g, RRect rect, CssBox box) {
            var gdi = g.GetGraphicsObject() as Graphics;
            if (gdi == null) return;

            _hardBlock.Draw(gdi, new Rectangle(
                RPoint.RoundPosition(rect.X),
                RPoint.RoundPosition(rect.Y),
                RPoint.RoundSize(rect.Width),
                RPoint.RoundSize(rect.Height)), _markup.ContextStorage);
        }
    }
}
