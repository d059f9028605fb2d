/*
 * Holds an immutable location in source code: a raw position plus its line and column, all set by
 * the constructor.
 */
namespace Alnotor.Parsing
{
	public class CodePosition
	{
		private int position;

		private int line;
		private int column;

		public CodePosition(int position, int line, int column)
		{
			this.position = position;
			this.line = line;
			this.column = column;
		}

		public int Position
		{
			get { return position; }
		}

		public int Line
		{
			get { return line; }
		}

		public int Column
		{
			get { return column; }
		}
	}
}
