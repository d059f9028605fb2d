using System;

namespace ZXing.Aztec.Internal
{
	/// <summary>
	/// Расширяет Результат детектирования ZXing.Common.DetectorResult данными об Aztec
	/// </summary>
	public class AztecDetectorResult : ZXing.Common.DetectorResult
	{
		/// <summary>
		/// Компактный или полный (расширенный)
		/// </summary>
		public Boolean Compact { get; private set; }
		/// <summary>
		/// Число блоков данных
		/// </summary>
		public Int32 NbDatablocks { get; private set; }
		/// <summary>
		/// Число слоёв
		/// </summary>
		public Int32 NbLayers { get; private set; }
		/// <summary>
		/// Возвращает новый экземпляр AztecDetectorResult
		/// </summary>
		/// <param name="bits"></param>
		/// <param name="points"></param>
		/// <param name="compact"></param>
		/// <param name="nbDatablocks"></param>
		/// <param name="nbLayers"></param>
		public AztecDetectorResult(ZXing.Common.BitMatrix bits, ResultPoint[] points, Boolean compact, Int32 nbDatablocks, Int32 nbLayers)
			: base(bits, points)
		{
			// The extra Aztec values are set once here and are read-only afterwards through
			// private setters.
			this.Compact = compact;
			this.NbDatablocks = nbDatablocks;
			this.NbLayers = nbLayers;
		}
	}
}
