using System;

namespace Alnotor.Parsing
{
	/// <summary>
	/// Код на языке, в соответствии с грамматикой.
	/// </summary>
	public class Code
	{
		private CodeItem body;
        private ParsingProblemCollection problems;

        /// <summary>
        /// Создать код.
        /// </summary>
        /// <param name="body"></param>
        public Code(CodeItem body)
        {
            this.body = body;
            // The public constructor starts with an empty problem list. The internal one keeps the
            // parsing session's own collection instead.
            this.problems = new ParsingProblemCollection();
        }

        internal Code(CodeItem body, ParsingProblemCollection problems)
        {
            this.body = body;
            this.problems = problems;
        }

		/// <summary>
		/// Тело кода.
		/// </summary>
		public CodeItem Body
		{
			get { return this.body; }
		}

        /// <summary>
        /// Problems found during parsing
        /// </summary>
        public ParsingProblemCollection Problems
        {
            get { return this.problems; }
        }
	}

	/// <summary>
	/// Аргументы события ParsingSuccessed
	/// </summary>
	public class ParsingSuccessedEventArgs : EventArgs
	{
        /// <summary>
        /// Handlers receive the same Code instance that Parse returns and caches.
        /// </summary>
        private Code code;

        /// <summary>
        /// Создать аргументы
        /// </summary>
        /// <param name="code">код</param>
        public ParsingSuccessedEventArgs(Code code)
        {
            this.code = code;
        }

        /// <summary>
        /// Код
        /// </summary>
		public Code Code
		{
            get { return this.code; }
		}
	}
}
