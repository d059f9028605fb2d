using Android.Content;
using Android.Util;
using Android.Widget;
using Alnotor.Parsing.Xml;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Задает различные измерения размера и положения для элемента управления PictureBox 
	/// </summary>
	public enum PictureBoxSizeMode
		{
			/// <summary>
			/// Указывает, что изображение помещается в левый верхний угол элемента PictureBox и выводится с его первоначальным размером. Если изображение больше графического поля, цель размещена в левом верхнем углу поля и остаток изображения вне поля. 
			/// </summary>
			Normal,
			StretchImage,

			/// <summary>
			/// The explicit 3 skips 2, so Normal is 0, StretchImage is 1 and CenterImage is 3. Any
			/// stored numeric values depend on these.
			/// </summary>
			CenterImage = 3,
		
		}
    
}
