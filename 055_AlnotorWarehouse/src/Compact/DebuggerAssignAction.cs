/*
 * Pauses an assign action's expression evaluation for the debugger, and maps offsets from the
 * expression text, where CRLF is two characters, to a view that counts it as one. The constructor
 * registers the instance as current on both the debugger and the action session, and indexes every
 * CRLF pair. For each evaluated element, Debug corrects the element's span, reports it through the
 * debugger, then blocks in WaitContinue until a step event, a disconnect or Close. Close
 * unregisters the instance from both owners.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.Compact
{		
    public class DebuggerAssignAction : IDebuggerAssignAction
    {
        Debugger debugger;
        ActionSession actionSession;
        AssignAction assignAction;

        public DebuggerAssignAction(Debugger debugger, ActionSession actionSession, AssignAction assignAction)
        {
            debugger.currentDebuggerAssignAction = this;
            this.debugger = debugger;
            actionSession.DebuggerAssignAction = this;
            this.actionSession = actionSession;
            this.assignAction = assignAction;

            // /r/n - this is 2 symbols wich considers as one in Windows interface, so  here we delete one symbol
            // for all symbols in selected text after /r/n in expression

            string exressinStr = this.assignAction.Expression;
            Int32 cropperClose = 0;
            Int32 countCRRemove = 0;
            // Each entry holds the index of a pair's '\n' and the running count of pairs up to it,
            // so entries stay sorted by position. For "a\r\nb\r\nc" the list is (2,1),(5,2). A
            // lone '\r', or one in the last position, adds nothing.
            while (cropperClose < exressinStr.Length)
            {
                if (exressinStr[cropperClose] == '\r' && cropperClose + 1 < exressinStr.Length && exressinStr[cropperClose + 1] == '\n')
                {
                    countCRRemove++;
                    listCodePosCRCount.Add(new CodePosCRCount(cropperClose + 1, countCRRemove));
                    cropperClose = cropperClose + 2;
                    continue;
                }
                cropperClose++;
            }

        }

        private void WaitContinue()
        {
            ManualResetEvent[] alert = debugger._arrStepEvents;

            // Waits in 40 ms slices so that a Close from elsewhere or a lost connection ends the
            // pause. On disconnect it returns without closing, and step mode is set again on every
            // pass.
            while (!isClosed && debugger.Connected)
            {
                debugger._fStepMode = true;

                int nIndex = WaitHandle.WaitAny(debugger._arrStepEvents, 40);
                //если закрыли то просто выходим                
                if (isClosed)
                {
                    return;
                }

                switch (nIndex)
                {
                    case 0: //Step into
                        {
                            // The step events are manual-reset, so each one is reset before
                            // returning; otherwise the next pause would wake at once. Step into
                            // also clears step mode and detaches this instance from the session
                            // and the debugger.
                            alert[nIndex].Reset();
                            debugger._fStepMode = false;
                            Close();
                            return;
                        }
                    case 1: //Step over
                        {
                            // Step over and step out only resume, and the instance stays
                            // registered with the session and the debugger.
                            alert[nIndex].Reset();
                            return;
                        }
                    case 2: //Step out	
                        {
                            alert[nIndex].Reset();
                            return;
                        }
                    case 3:
                        {
                            // Index 3 resumes and closes like step into, but leaves step mode set.
                            alert[nIndex].Reset();
                            Close();
                            return;
                        }
                    // 258 is WaitHandle.WaitTimeout, the value WaitAny returns when no event fired
                    // within the timeout.
                    case 258:  //timeout 40 millisec then continue
                        {
                            continue;
                        }
                    default:
                        {
                            continue;
                        }
                }

            }
        }

        internal class CodePosCRCount
        {
            public CodePosCRCount(Int32 codePosition, Int32 cRCount)
            {
                this.CodePosition = codePosition;
                this.CRCount = cRCount;
            }
            public Int32 CodePosition { get; set; }
            public Int32 CRCount { get; set; }
        }

        List<CodePosCRCount> listCodePosCRCount = new List<CodePosCRCount>();      

        /// <summary>
        /// Scans from the last entry back and returns the count stored at the nearest pair at or
        /// before pos. With (2,1),(5,2): pos 6 gives 2, pos 3 gives 1, pos 0 gives 0.
        /// </summary>
        Int32 GetCRCount( Int32 pos )
        {
            for( Int32 i = listCodePosCRCount.Count -1; i > -1; i -- )
            {
                CodePosCRCount item = listCodePosCRCount[i];
                if( pos >= item.CodePosition )
                {
                    return item.CRCount;
                }                
            }
            return 0;
        }

        void CorrectPositionAndLengt(CodeItem codeItem, out Int32 codePosition, out Int32 codeLngth)
        {
            codePosition = codeItem.CodePosition;
            codeLngth = codeItem.CodeLength;

            // /r/n - this is 2 symbols wich considers as one in Windows interface, so  here we delete one symbol
            // for all symbols in selected text before and after selected text

            Int32 crBeforeCount = GetCRCount(codePosition);
            Int32 CRInExpressionCount = GetCRCount(codePosition + codeLngth);
            // For "a\r\nb\r\nc" and an item at 3 with length 4 ("b\r\nc"): before = GetCRCount(3)
            // = 1 and end = GetCRCount(7) = 2, so the result is position 2 and length 3, matching
            // "b\nc" in the one-character view.
            codePosition = codePosition - crBeforeCount;
            codeLngth = codeLngth - (CRInExpressionCount - crBeforeCount);
        }

        public void Debug(IEvaluate element)
        {
            CodeItem codeItem;
            Int32 codePosition;
            Int32 codeLngth;
            codeItem = element.CodeItem;
            CorrectPositionAndLengt(codeItem, out codePosition, out codeLngth);
            // Reports the corrected span before blocking, so Debug returns only when the pause
            // ends.
            debugger.DebuggingAssignAction(this.assignAction.Id, codePosition, codeLngth);
            WaitContinue();
        }

        const string ErrorInDebuggerActionSessiontr = "Error in Debug!!!"
            + "Error in DebuggerActionSession";

        public void SetError(Exception exception)
        {
            string str = ErrorInDebuggerActionSessiontr + exception.ToString();
            debugger.WriteToLog( str );
            debugger.WaitErrorEvent();            
        }

        bool isClosed;
        /// <summary>
        /// Sets isClosed first so WaitContinue returns, then clears both back references; after
        /// this, debugger and actionSession are null.
        /// </summary>
        public void Close()
        {
            isClosed = true;
            actionSession.DebuggerAssignAction = null;
            debugger.currentDebuggerAssignAction = null;
            actionSession = null;
            debugger = null;
        }
    }
}
