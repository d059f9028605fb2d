/*
 * Polls a ready check every 250 ms, returning true once it passes, false as soon as the optional
 * connect check fails, and throwing TimeoutException when the poll count runs out.
 */
using System;
using System.Threading;

namespace Alnotor.Pinpad.Ingenico;

public static class TimeoutHelper
{
    public static bool Wait15sec(Func<bool> CheckReady, Func<bool>? CheckConnect = null)
    {
        return WaitAt(60, CheckReady, CheckConnect);
    }

    public static bool Wait1min(Func<bool> CheckReady, Func<bool>? CheckConnect = null)
    {
        return WaitAt(240, CheckReady, CheckConnect);
    }

    public static bool Wait3min(Func<bool> CheckReady, Func<bool>? CheckConnect = null)
    {
        return WaitAt(720, CheckReady, CheckConnect);
    }

    /// <summary>
    /// Connect is tested before ready in each round, and a null ready check returns true at once.
    /// Example: 60 polls × 250 ms ≈ 15 s.
    /// </summary>
    private static bool WaitAt(int countPoll, Func<bool>? CheckReady, Func<bool>? CheckConnect)
    {
        var check = CheckReady;
        var connect = CheckConnect;
        for (var i = 0; i < countPoll; i++) {
            if (connect != null && !connect()) return false;
            if (check == null || check()) return true;
            Thread.Sleep(250);
        }

        throw new TimeoutException();
    }
}
