/*
 * Routes the interop layer's shared static state to Api: the detailed-log flag and the last stored
 * exception.
 */
using System;
using MelleVia;

namespace AddIn {
    public class AlnotorApiInteropStatics: AlnotorInteropStatics {
        public override Boolean DetailedLog {
            get {
                return Api.Static_DetailedLog;
            }
        }
        public override void SetStaticException(Exception ex) {
            Api.Static_Exception = ex;
        }
    }
}
