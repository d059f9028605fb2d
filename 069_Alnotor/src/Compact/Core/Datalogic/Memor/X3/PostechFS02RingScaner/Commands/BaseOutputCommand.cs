/*
 * Sends fixed text commands to the ring scanner over any stream. Each subclass supplies the
 * command text, and DoCommand encodes it as ASCII, writes it and flushes it. A failed write is
 * logged together with the command text and is not rethrown, so the caller gets no signal that it
 * failed.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace Alnotor.Compact.Core.Datalogic.Memor.X3.PostechFS02RingScaner.Commands
{
    abstract class BaseOutputCommand
    {
        public void DoCommand(Stream stream)
        {
            try
            {
                string command = GetCommandString();
                // ASCII gives one byte per character, so command.Length equals the byte count. For
                // "{on/Read}" that is 9 bytes.
                stream.Write(Encoding.ASCII.GetBytes(command), 0, command.Length);
                stream.Flush();
            }
            catch (Exception e)
            {
                Log.Write(LR.Get("PostechFS02RingScaner Unable to send a command") + GetCommandString() + e.Message, Log.LogType.Error);
            }
        }

        protected abstract String GetCommandString();
    }

    class ReadOnCmd : BaseOutputCommand
    {
        protected override string GetCommandString()
        {
            return "{on/Read}";
        }
    }

    class ReadOffCmd : BaseOutputCommand
    {
        protected override string GetCommandString()
        {
            return "{off/Read}";
        }
    }
}
