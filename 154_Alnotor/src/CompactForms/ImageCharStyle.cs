/*
 * Character style whose width and height come from an attached image block, measured with no width
 * limit on first use; without an image, the base style's values apply.
 */
using Alnotor.CompactForms.TextMarkup;

namespace Alnotor.CompactForms
{
	public class ImageCharStyle:CharStyle
	{
		public override float width {
			get {
				if(Image!=null){
					System.Drawing.Size size=Image.LastMeasure;
					// A zero size counts as not yet measured, so Measure runs before the size is
					// read.
					if(size==System.Drawing.Size.Empty){
						Image.Measure(int.MaxValue);
						return Image.LastMeasure.Width;
					}else return size.Width;
				}else return base.width;
			}
			set {
				base.width=value;
			}
		}
		public override float height {
			get {
				if(Image!=null){
					System.Drawing.Size size=Image.LastMeasure;
					if(size==System.Drawing.Size.Empty){
						Image.Measure(int.MaxValue);
						return Image.LastMeasure.Height;
					}else return size.Height;
				}else return base.height;
			}
			set {
				base.height=value;
			}
		}

		/// <summary>
		/// Stored in the inherited tag; a tag of any other type reads as no image.
		/// </summary>
		internal ImageBlock Image {
			get { return tag as ImageBlock; }
			set { tag=value; }
		}

		public ImageCharStyle() {
		}
	}
}
