/*
 * Supplies default connector members: designer-visible timeout, timeout-behavior and id settings,
 * plus empty action and event-subscription hooks that derived connectors override.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using MultiLang;


namespace Alnotor.Connectivity
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ConnectorBase : IConnector
    {
        [ml_Description("BLL-Hg-675", "Timeout in milliseconds, 0 - timeout is not used")]
        public virtual int Timeout { get; set; }
        
        /// <summary>
        /// Stays ThrowException until the string property below is assigned.
        /// </summary>
        private TimeoutBehavaior timeoutBehavaior = Alnotor.Connectivity.TimeoutBehavaior.ThrowException;
        
        [Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
        public virtual string TimeoutBehavaior
        {
            get { return timeoutBehavaior.ToString(); }
            // Parsing ignores case, so "throwexception" is accepted. An unknown name or null makes
            // Enum.Parse throw and leaves the current value in place.
            set { timeoutBehavaior = (TimeoutBehavaior)Enum.Parse(typeof(TimeoutBehavaior), value, true); }
        }

        [ml_Description("BLL-Dw-671", "ID.")]
        public virtual string Id { get; set; }
        [Browsable(false)]
        public virtual bool Enabled { get; set; }
        public virtual string GetDisplayTextForAction(InvokeMethodAction action) { return ""; }
        public virtual Type GetResultType(InvokeMethodAction action) { return null; }

        /// <summary>
        /// Both hooks do nothing here, so a connector that does not override them ignores every
        /// subscription request.
        /// </summary>
        public virtual void SubscribeEvent(EventType eventType, string eventMethod) { }
        public virtual void UnsubscribeEvent(EventType eventType) { }
        
    }




}
