/*
 * Sends debugger notifications to the panel over a TCP connection. Disconnect is the only
 * synchronous call: it invokes the panel's member through TryInvokeMember and returns its result.
 * Every other notification is wrapped as a ForSendMessage with its command name and arguments,
 * handed to the AsyncMessager that SocketRPC binds to the same connector, and answers true at
 * once. SendMessageAsync calls the panel through TryInvokeMemberAsync and does not use the
 * messager.
 */
using System;
using Alnotor.Parsing;
using ClientRPC;

namespace Alnotor.Warehouse.Compact
{
    public class DebuggerServiceClientClientInvoker : BaseClient, IDebuggerServiceClient
    {
        private AsyncMessager asyncMessager;
        public DebuggerServiceClientClientInvoker(TCPClientConnector Connector, 
            AsyncMessager asyncMessager):base(Connector)
        {
            // SocketRPC creates, closes and replaces the messager; this class only adds messages
            // to it.
            this.asyncMessager = asyncMessager;

        }

        public Boolean Disconnect()
        {
            object[] arrParam = new object[] {  };
            object objResult = null;
            string strEvalCommand;
            strEvalCommand = "Disconnect";
            TryInvokeMember(0, strEvalCommand, arrParam, out objResult, Connector);
            // A null result reads as false instead of failing the unboxing cast; a non-null result
            // must be a boxed Boolean.
            return objResult != null && (Boolean) objResult;
        }

        public Boolean ActionBegin(String strActionId)
        {
            object[] arrParam = new object[] { strActionId };
            string strEvalCommand;
            strEvalCommand = "ActionBegin";
            
            // Here true only means the message was handed to the messager, not that the panel
            // received or accepted it; the same holds for every queued notification below.
            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );

            return true;
        }

        public Boolean ActionSessionSet(String strKey, String strValue)
        {
            object[] arrParam = new object[] { strKey, strValue };
            string strEvalCommand;
            strEvalCommand = "ActionSessionSet";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean ActionSessionRemove(String strKey)
        {
            object[] arrParam = new object[] { strKey };
            string strEvalCommand;
            strEvalCommand = "ActionSessionRemove";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        /// <summary>
        /// The dictionary is serialized with ServerRPC.DictionarySerializer before it is queued.
        /// The byte[] overload below sends the caller's bytes unchanged under the same command
        /// name.
        /// </summary>
        public Boolean ActionSessionChanged(System.Collections.Generic.Dictionary<string, string> dictSession)
        {
            object[] arrParam = new object[] { ServerRPC.DictionarySerializer.Serialize(dictSession) };
            string strEvalCommand;
            strEvalCommand = "ActionSessionChanged";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean ActionSessionChanged(Byte[] dictSessionData)
        {
            object[] arrParam = new object[] { dictSessionData };
            string strEvalCommand;
            strEvalCommand = "ActionSessionChanged";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean ActionSessionClear()
        {
            object[] arrParam = new object[] {  };
            string strEvalCommand;
            strEvalCommand = "ActionSessionClear";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean Flow(String strCurrentActionId, String strNextActionId, String strDocumentId)
        {
            // The panel's member is invoked by name with these positional arguments, so the name
            // and the order (current action, next action, document id) must match what the panel
            // expects.
            object[] arrParam = new object[] { strCurrentActionId, strNextActionId, strDocumentId };
            string strEvalCommand;
            strEvalCommand = "Flow";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean EnvironmentSet(String strEnvironment)
        {
            object[] arrParam = new object[] { strEnvironment };
            string strEvalCommand;
            strEvalCommand = "EnvironmentSet";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean DocumentSet(String strDocument)
        {
            object[] arrParam = new object[] { strDocument };
            string strEvalCommand;
            strEvalCommand = "DocumentSet";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean Log(String strLog)
        {
            object[] arrParam = new object[] { strLog };
            string strEvalCommand;
            strEvalCommand = "Log";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean WorkflowFinished(int nApplicationState)
        {
            // The state goes out as a boxed int.
            object[] arrParam = new object[] { nApplicationState };
            string strEvalCommand;
            strEvalCommand = "WorkflowFinished";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean DebuggingAssignAction(String assignActionId, Int32 position, Int32 length)
        {
            // The span is sent exactly as given, with no CRLF correction here.
            object[] arrParam = new object[] { assignActionId, position, length };
            string strEvalCommand;
            strEvalCommand = "DebuggingAssignAction";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        public Boolean DocumentChanged(String strDocument)
        {
            // DocumentChanged and DocumentSet carry the same single string argument and differ
            // only by command name.
            object[] arrParam = new object[] { strDocument };
            string strEvalCommand;
            strEvalCommand = "DocumentChanged";

            asyncMessager.Add( new ForSendMessage( strEvalCommand, arrParam ) );
            return true;
        }

        /// <summary>
        /// A call of the panel's member by name with its arguments packed as WorkWhithVariant writes them (the
        /// panel's SendMessage unpacks and invokes them).
        /// </summary>
        public System.Threading.Tasks.Task<bool> SendMessageAsync(String MethodName, Byte[] data)
        {
            // Returns the Task from TryInvokeMemberAsync directly, so the caller awaits the panel
            // call itself rather than a queue entry.
            return TryInvokeMemberAsync(0, "SendMessage", new object[] { MethodName, data }, Connector);
        }

    }
}
