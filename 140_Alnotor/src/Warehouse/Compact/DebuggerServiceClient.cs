/*
 * A WCF client for the debugger service in which the notification methods queue a message, named
 * after the method and carrying its arguments, on an AsyncMessager and return true at once without
 * waiting for the service. Disconnect, the byte-array ActionSessionChanged and SendMessageAsync
 * instead call the channel directly and return its result. Every constructor creates the messager
 * bound to this client, and CloseAsyncMessager shuts it down and clears the field.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.Compact
{
    public class DebuggerServiceClient : ClientBase<IDebuggerServiceClient>, IDebuggerServiceClient
    {
        private AsyncMessager asyncMessager;

        public bool Disconnect()
        {
            return Channel.Disconnect();
        }

        public bool ActionBegin(string strActionId)
        {
            // Every constructor creates asyncMessager. After CloseAsyncMessager, the queued
            // methods throw NullReferenceException.
            asyncMessager.Add(new ForSendMessage("ActionBegin", new object[] { strActionId }));
            // True means only that the message was queued; the service's own result is not
            // returned here.
            return true;
        }
       
        public bool ActionSessionSet(string strKey, string strValue)
        {
            asyncMessager.Add(new ForSendMessage("ActionSessionSet", new object[] { strKey, strValue }));
            return true;
        }

        public bool ActionSessionRemove(string strKey)
        {
            asyncMessager.Add(new ForSendMessage("ActionSessionRemove", new object[] { strKey }));
            return true;
        }

        public bool ActionSessionChanged(Dictionary<string, string> dictSession)
        {
            // The dictionary is serialized before queueing, so the message carries one serialized
            // argument instead of the dictionary itself.
            var data = ServerRPC.DictionarySerializer.Serialize(dictSession);
            object[] p = {data};
            asyncMessager.Add(new ForSendMessage("ActionSessionChanged", p));
            return true;
        }

        public bool ActionSessionChanged(byte[] dictSessionData)
        {
            // Unlike the dictionary overload, this one blocks on the channel call and returns the
            // service's answer.
            return Channel.ActionSessionChanged(dictSessionData);
        }

        public bool ActionSessionClear()
        {
            // An empty argument array, not null, is queued for a call that has no parameters.
            asyncMessager.Add(new ForSendMessage("ActionSessionClear", new object[0]));
            return true;
        }

        public bool Flow(string strCurrentActionId, string strNextActionId, string strDocumentId)
        {
            asyncMessager.Add(new ForSendMessage("Flow", new object[] { strCurrentActionId, strNextActionId, strDocumentId }));
            return true;
        }

        public bool EnvironmentSet(string strEnvironment)
        {
            asyncMessager.Add(new ForSendMessage("EnvironmentSet", new object[] { strEnvironment }));
            return true;
        }

        public bool DocumentSet(string strDocument)
        {
            asyncMessager.Add(new ForSendMessage("DocumentSet", new object[] { strDocument }));
            return true;
        }

        public bool Log(string strLog)
        {
            asyncMessager.Add(new ForSendMessage("Log", new object[] { strLog }));
            return true;
        }

        public bool WorkflowFinished(int nApplicationState)
        {
            asyncMessager.Add(new ForSendMessage("WorkflowFinished", new object[] { nApplicationState }));
            return true;
        }

        public bool DocumentChanged(string strDocument)
        {
            asyncMessager.Add(new ForSendMessage("DocumentChanged", new object[] { strDocument }));
            return true;
        }

        public bool DebuggingAssignAction(string assignActionId, int position, int length)
        {
            asyncMessager.Add(new ForSendMessage("DebuggingAssignAction", new object[] { assignActionId, position, length }));
            return true;
        }

        public Task<bool> SendMessageAsync(string MethodName, byte[] data)
        {
            // Returns the channel's task as is, without queueing.
            return Channel.SendMessageAsync(MethodName, data);
        }

        public DebuggerServiceClient()
        {
            this.asyncMessager = new AsyncMessager(this);
        }

        /// <summary>
        /// Each constructor forwards its arguments to ClientBase to choose the endpoint and then
        /// creates the messager, so queued calls work whichever constructor is used.
        /// </summary>
        public DebuggerServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
            this.asyncMessager = new AsyncMessager(this);
        }

        public DebuggerServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
            this.asyncMessager = new AsyncMessager(this);
        }

        public DebuggerServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
            this.asyncMessager = new AsyncMessager(this);
        }

        internal void CloseAsyncMessager()
        {
            // The null check makes a second call do nothing; the messager is closed before the
            // field is cleared.
            if (asyncMessager != null)
            {
                asyncMessager.Close();
                asyncMessager = null;
            }
        }

        public DebuggerServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
            this.asyncMessager = new AsyncMessager(this);
        }
    }
}
