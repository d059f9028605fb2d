/*
 * An ordered list of columns that turns their declared widths into concrete ones; columns set to
 * 100 percent split whatever space the other columns leave.
 */
using System.Collections.Generic;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact {
	public class ItemsColumnCollection: List<ItemsColumn> {

		/// <summary>
		/// Percent columns become fractions and pixel columns keep their pixel value, so mixed
		/// units share one array. Example: 30%, 100%, 100% gives 0.3, 0.35, 0.35.
		/// </summary>
		public float[] GetRelativeWidths() {
			float width = 0;
			float total = 0;
			int unknownWidthCount = 0;
			List<float> result = new List<float>();

			foreach (ItemsColumn column in this)
			{
				switch (column.Width.Units)
				{
					case LengthUnits.Pixels:
						width = column.Width.Value;
						break;

					case LengthUnits.Percents:
						if (column.Width.Value == 100)
						{
							width = -1;
							unknownWidthCount++;
						}
						else
						{
							width = column.Width.Value / 100f;
							total += width;
						}
						break;
				}

				result.Add(width);
			}

			// With no 100 percent column, this float division gives infinity or NaN rather than
			// throwing, and no entry uses the result.
			width = (1 - total) / unknownWidthCount;

			for (int i = 0; i < result.Count; i++)
			{
				if (result[i] == -1)
					result[i] = width;
			}

			return result.ToArray();
		}

		public int[] GetWidths(int nMaxWidth)
		{
			int totalPercents = GetTotalPercents();
			int totalPixels = GetTotalPixels();
			int width;
			int total = 0;
			int unknownWidthCount = 0;
			List<int> result = new List<int>();

			foreach (ItemsColumn column in this)
			{
				// A return of -1 marks a column that fills the rest; every other column counts
				// toward the assigned total.
				width = column.Width.ConvertToPixelsOrMatchParent(nMaxWidth - totalPixels, totalPercents);
				if (width == -1)
				{
					unknownWidthCount++;
				}
				else
				{
					total += width;
				}

				result.Add(width);
			}

			if (unknownWidthCount > 0)
			{
				// Integer division drops the remainder: at 301 px with 100 px assigned and two
				// fill columns, each gets 100 and 1 px stays unused.
				width = (nMaxWidth - total) / unknownWidthCount;
				for (int i = 0; i < result.Count; i++)
				{
					if (result[i] == -1)
						result[i] = width;
				}
			}

			return result.ToArray();
		}

		public int GetTotalPixels()
		{
			return GetTotalWidth(LengthUnits.Pixels);
		}

		public int GetTotalPercents()
		{
			return GetTotalWidth(LengthUnits.Percents);
		}

		public int GetTotalWidth(LengthUnits units)
		{
			int total = 0;
			foreach (ItemsColumn column in this)
			{
				if (column.Width.Units == units)
					total += column.Width.Value;
			}

			return total;
		}
	}
}
