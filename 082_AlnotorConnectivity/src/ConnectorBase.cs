/*
 * Gives connector classes a default shape: Id, Enabled, Timeout and TimeoutBehavaior are plain
 * settable properties, the event and licence hooks do nothing, and Initialize, Deinitialize,
 * Initialized and InvokeMethod are abstract for the subclass to supply. Dispose routes into
 * Deinitialize and logs its errors instead of passing them on, so the manager's bulk disposal
 * keeps going past a connector that fails. ConnectivityManager.InvokeMethod reads Timeout and
 * IsSelfTimeoutBehavior to decide how long to wait for a call.
 */
namespace Alnotor.Connectivity
{
    using System;
    using System.Collections.Generic;

    using Alnotor.DataCollection.Xml;

    /// <summary>
    /// Consider using this class as an extension in favor of the new connector implementation.
    /// It contains the most of standard methods that are required in a connector.
    /// You should not implement <see cref="IConnector"/> directly if you want to implement a connector class. Use this class instead.
    /// </summary>
    public abstract class ConnectorBase : IConnector, IDisposable
    {
        /// <summary>
        /// External modules should have an Id attribute to work properly
        /// </summary>
        public virtual string Id { get; set; }

        /// <summary>
        /// Just a stub. 
        /// This method is obsolete at the moment.
        /// </summary>
        /// <param name="supportedSystems">List of supported systems in the current license.</param>
        public virtual void CheckLicenseLimitations(List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems)
        {
        }

        private static XmlSerializer _serializer = null;

        /// <summary>
        /// Provides an XmlSerializer instance for internal use. 
        /// </summary>
        public static XmlSerializer Serializer
        {
            get
            {
                // Created on first read and then shared by every subclass, since the field is
                // static.
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer();
                }

                return _serializer;
            }
        }

        /// <summary>
        /// True if the connector is enabled
        /// </summary>
        public virtual bool Enabled { get; set; }

        /// <summary>
        /// True if the connector has been initialized. All connector classes should override this property.
        /// </summary>
        public abstract bool Initialized { get; }

        /// <summary>
        /// This method should not be used directly. All connectors will be initialized from the ConnectivityManager on demand.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Internal abstract method that will deinitialize a connector. All connector classes should override this method.
        /// This method will be called by <see cref="IDisposable.Dispose" />
        /// </summary>
        public abstract void Deinitialize();


        /// <summary>
        /// The main connector method. All connector classes should override this method.
        /// This method is the main connector method that will be called from a data service.
        /// </summary>
        /// <param name="methodName">Method name</param>
        /// <param name="args">Method args</param>
        /// <returns>Method result</returns>
        public abstract object InvokeMethod(string methodName, object[] args);


        /// <summary>
        /// Deinitializes the connector.
        /// </summary>        
        public void Dispose()
        {
            try
            {
                // Exceptions from Deinitialize are logged at Error level instead of propagating
                // out of Dispose.
                this.Deinitialize();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Not used by default. Connectors do not listen for incoming events.
        /// </summary>
        /// <param name="eventType">Event type to subscribe</param>
        /// <param name="eventMethod">Event method</param>
        public virtual void SubscribeEvent(EventType eventType, string eventMethod)
        {
        }

        /// <summary>
        /// Not used by default. Connectors do not unsubscribe from any events.
        /// </summary>
        /// <param name="eventType">Event type to unsubscribe</param>
        public virtual void UnsubscribeEvent(EventType eventType)
        {
        }

        /// <summary>
        /// Connector/Plugin method invoke timeout in milliseconds. 0 means no timeout.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Specifies the timeout behavior. <see cref="TimeoutBehavaior"/>
        /// </summary>
        public TimeoutBehavaior TimeoutBehavaior { get; set; }

        /// <summary>
        /// An explicit implementation, so it is reachable only through an IConnector reference, and
        /// the base class always reports false.
        /// </summary>
        bool IConnector.IsSupportDeviceInfoInArgs
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// With the default false, ConnectivityManager.InvokeMethod waits Timeout milliseconds for
        /// a call, or indefinitely when Timeout is 0; a subclass that returns true makes the
        /// manager wait indefinitely and leaves the timing to the connector.
        /// </summary>
        public virtual bool IsSelfTimeoutBehavior
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The defaults are an empty display text here and a null result type on the next line,
        /// until a subclass overrides them.
        /// </summary>
        public virtual string GetDisplayTextForAction(Alnotor.Warehouse.InvokeMethodAction action) { return ""; }
        public virtual Type GetResultType(Alnotor.Warehouse.InvokeMethodAction action) { return null; }
    }
}
