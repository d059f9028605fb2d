/*
 * Pauses evaluation of an assign action's expression so a debugger can step through it. The
 * constructor registers the instance as current on both the debugger and the action session, and
 * records where each CRLF ends in the expression text. Debug converts an element's span to
 * positions that count each CRLF as one character, reports it to the debugger, then blocks in
 * WaitContinue until a step command arrives. Close unregisters from both owners and drops the
 * references, which also ends a pending wait.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Alnotor.Parsing;
using Alnotor.Parsing.Debug;

namespace Alnotor.Warehouse.Compact {
    public class DebuggerAssignAction : IDebuggerAssignAction {
        private Debugger debugger;
        private ActionSession actionSession;
        private AssignAction assignAction;
        private const string ErrorInDebuggerActionSessiontr = "Error in Debug!!!Error in DebuggerActionSession";
        private bool isClosed;
        private List<CodePosCRCount> listCodePosCRCount = new List<CodePosCRCount>();

        public DebuggerAssignAction(Debugger debugger, ActionSession actionSession, AssignAction assignAction) {
            debugger.currentDebuggerAssignAction = this;
            this.debugger = debugger;
            actionSession.DebuggerAssignAction = this;
            this.actionSession = actionSession;
            this.assignAction = assignAction;

            string s = this.assignAction.Expression;
            int i = 0;
            int rc = 0;
            while (i < s.Length) {
                // Each \r\n pair adds an entry at the index of its \n, with the running pair
                // count; for "a\r\nb\r\nc" the list becomes (2,1) and (5,2). A lone \r or \n is
                // not counted.
                if (s[i] == '\r' && i+1 < s.Length && s[i+1] == '\n') {
                    rc++;
                    this.listCodePosCRCount.Add(new CodePosCRCount(i+1, rc));
                    i += 2;
                }
                else {
                    i++;
                }
            }
        }

        private void WaitContinue() {
            try {
                if (ActionSession.ActiveSession.WorkspaceForm != null) {
                    ActionSession.ActiveSession.WorkspaceForm.ShowWaitMessage(LR.Get("...In debugging..."), Color.DarkRed, this);
                }
                var arrStepEvents = this.debugger._arrStepEvents;
                while (!this.isClosed && this.debugger.Connected) {
                    this.debugger._fStepMode = true;
                    int dwResult;
                    // Waits at most 40 ms so the loop can notice Close or a lost connection; the
                    // signalled index is compared against the StepCommand values.
                    dwResult = WaitHandle.WaitAny(this.debugger._arrStepEvents, 40);
                    // Close nulls this.debugger, so this check must come before the switch and the
                    // loop condition touch it again.
                    if (this.isClosed)
                        return;
                    switch (dwResult) {
                        case (int)Debugger.StepCommand.Continue:
                            arrStepEvents[dwResult].Reset();
                            this.debugger._fStepMode = false;
                            this.Close();
                            return;
                        // StepInto and StepOver return without closing, so the instance stays
                        // registered and the next Debug call pauses again; StepOut closes like
                        // Continue but leaves step mode on.
                        case (int)Debugger.StepCommand.StepInto:
                            arrStepEvents[dwResult].Reset();
                            return;
                        case (int)Debugger.StepCommand.StepOver:
                            arrStepEvents[dwResult].Reset();
                            return;
                        case (int)Debugger.StepCommand.StepOut:
                            arrStepEvents[dwResult].Reset();
                            this.Close();
                            return;
                        case WaitHandle.WaitTimeout:
                            break;
                    }
                }
            }
            finally {
                if (ActionSession.ActiveSession.WorkspaceForm != null) {
                    ActionSession.ActiveSession.WorkspaceForm.HideWaitMessage(this);
                }
            }
        }

        /// <summary>
        /// The list is in ascending order, so the backward scan returns the count of the last CRLF
        /// whose \n is at or before pos, or 0 if there is none; with (2,1),(5,2), pos 6 gives 2 and
        /// pos 1 gives 0.
        /// </summary>
        private int GetCRCount(int pos) {
            for (int i = this.listCodePosCRCount.Count - 1; i >= 0; i--) {
                CodePosCRCount item = this.listCodePosCRCount[i];
                if (pos >= item.CodePosition) {
                    return item.CRCount;
                }
            }
            return 0;
        }

        /// <summary>
        /// Subtracts the CRLFs before the start from the position, and those inside the span from
        /// the length; an element at 6 with length 1 in "a\r\nb\r\nc" becomes position 4, length 1.
        /// </summary>
        private void CorrectPositionAndLengt(CodeItem codeItem, out int codePosition, out int codeLength) {
            codePosition = codeItem.CodePosition;
            codeLength = codeItem.CodeLength;
            int starRCount = this.GetCRCount(codePosition);
            int endRCount = this.GetCRCount(codePosition + codeLength);
            codePosition = codePosition - starRCount;
            codeLength = codeLength - (endRCount - starRCount);
        }

        public void Debug(IEvaluate element) {
            CodeItem codeItem = element.CodeItem;
            int codePosition, codeLength;
            CorrectPositionAndLengt(codeItem, out codePosition, out codeLength);
            this.debugger.DebuggingAssignAction(this.assignAction.Id, codePosition, codeLength);
            this.WaitContinue();
        }

        public void SetError(Exception exception) {
            string s = ErrorInDebuggerActionSessiontr + exception.ToString();
            this.debugger.WriteToLog(s);
            this.debugger.WaitErrorEvent();
        }

        public void Close() {
            this.isClosed = true;
            // Both owners are cleared before the fields are nulled, because those fields are
            // needed to reach them.
            this.actionSession.DebuggerAssignAction = null;
            this.debugger.currentDebuggerAssignAction = null;
            this.actionSession = null;
            this.debugger = null;
        }


        internal class CodePosCRCount {
            public CodePosCRCount(int codePosition, int cRCount) {
                this.CodePosition = codePosition;
                this.CRCount = cRCount;
            }

            public int CodePosition { get; set; }

            public int CRCount { get; set; }
        }
    }
}
