/*
 * Routes the interop layer's detailed-log flag and its exception reporting through static members
 * of KIZExchangeService, so both sides share one state.
 */
using System;
using CydaLix;

namespace AddIn
{
    public class AlnotorApiInteropStatics : AlnotorInteropStatics
    {
        public override bool DetailedLog
        {
            get { return  KIZExchangeService.Static_DetailedLog; }
        }

        public override void SetStaticException(Exception ex)
        {
            KIZExchangeService.Static_Exception = ex;
        }
    }
}
