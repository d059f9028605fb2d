/*
 * Holds one PPLE command as a name plus a list of text parameters, and renders it as a single
 * CRLF-terminated text line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleVia.Printing.PPLE
{
    /// <summary>
    /// Basic PPLE command syntax
    /// </summary>
    public class PPLECommand
    {
        private List<string> _stringParameters = new List<string>();
        private string _name;
        private string _sourceString;

        public string SourceString
        {
            get { return _sourceString; }
            set { _sourceString = value; }
        }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual List<string> StringParameters
        {
            get { return _stringParameters; }
            set { _stringParameters = value; }
        }

        public PPLECommand()
        { }

        public PPLECommand(string name)
        {
            this.Name = name;
        }

        public PPLECommand(string name, params string[] parameters)
            : this(name)
        {
            // The params array is copied into a new list, so later changes to the caller's array
            // do not alter the command.
            this.StringParameters = new List<string>(parameters);
        }

        /// <summary>
        /// Name is followed directly by the comma-joined parameters, with no separator between
        /// them. For example, "Q" with "100" and "24" gives "Q100,24\r\n". With no parameters, only
        /// Name and CRLF remain.
        /// </summary>
        public override string ToString()
        {
            return Name + String.Join(",", StringParameters) + "\r\n";
        }
    }
}
