/*
 * Declares a byte-sized RPC call code and an interface whose TryInvokeMember invokes a member by
 * name.
 */
using System;
using System.Collections.Generic;

namespace ServerRPC
{
    public enum CallMethod : byte { CallFunc = 0x00, CloseServer = 0x01 };

    public interface ITargetServer
    {
        Boolean TryInvokeMember(String name, Object[] argsOrig, out Object result, List<Int32> OutParams, out String Error);
    }
}
