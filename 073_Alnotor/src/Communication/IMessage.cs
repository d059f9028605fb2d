/*
 * Message shape: a command, an identifier, flag bits and positional parameters.
 */
using System;

using Alnotor.Network;

namespace Alnotor.Communication
{
	public interface IMessage
	{
		MessageCommand Command { get; set; }
		Guid Id { get; set; }
		uint Flags { get; set; }
		object[] Params { get; set; }
	}
}
