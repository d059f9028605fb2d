/*
 * Defines a three-value command enum and an interface that reports a parsed command result.
 */
using System.Management;

namespace MelleVia.PrintProcessor.Util
{
    public enum CommandParser
    {
        /// <summary>
        /// As the first member, None is the default value of CommandParser.
        /// </summary>
        None,
        Add,
        Remove
    }

    public interface IResultParser
    {
        bool NoArgs { get; }
        bool IsValid { get; }
        CommandParser Command { get; }
    }
}
