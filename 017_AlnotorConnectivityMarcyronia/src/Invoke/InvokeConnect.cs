/*
 * Configures the connector and starts it again. Any running instance is deinitialised first, then
 * nine required string settings are read and checked. They are assigned together with up to four
 * optional ones, Initialize is called, and its outcome is returned as Initialized.
 */
using System;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "Подключить")]
    class InvokeConnect : InvokeCommon
    {
        [InvokeProperty(Name = "Initialized", Required = true, PropertyType = InvokePropertyType.Result, Discription = "Результат инициализации коннектора")]
        public bool Initialized { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs invokeArgs)
        {
            // This runs before validation, so a call with a missing parameter still leaves a
            // previously running connector deinitialised.
            if (MarcyroniaConnector.Initialized)
                MarcyroniaConnector.Deinitialize();

            // Argument keys come from nameof, so each key equals the connector property name, e.g.
            // "INN" or "ISMPCertificateThumb". Renaming a property therefore renames the expected
            // argument.
            var inn = invokeArgs.GetString(nameof(MarcyroniaConnector.INN));
            // Each check throws before any setting is assigned, so a rejected call leaves the
            // stored settings unchanged.
            if (String.IsNullOrEmpty(inn))
            {
                throw new ArgumentException("Не указан обязательный параметр INN.");
            }

            var istThumb = invokeArgs.GetString(nameof(MarcyroniaConnector.ISMPCertificateThumb));
            if (String.IsNullOrEmpty(istThumb))
            {
                throw new ArgumentException("Не указан обязательный параметр ISMPCertificateThumb.");
            }
            var signServiceAddress = invokeArgs.GetString(nameof(MarcyroniaConnector.UriSignService));
            if (String.IsNullOrEmpty(signServiceAddress))
            {
                throw new ArgumentException("Не указан обязательный параметр UriSignService.");
            }
            var istmpConnectionUri = invokeArgs.GetString(nameof(MarcyroniaConnector.ISMPConnectionUrl));
            if (String.IsNullOrEmpty(istmpConnectionUri))
            {
                throw new ArgumentException("Не указан обязательный параметр ISMPConnectionUrl.");
            }
            var suzSberConnectionUri = invokeArgs.GetString(nameof(MarcyroniaConnector.SUZConnectionUrl));
            if (String.IsNullOrEmpty(suzSberConnectionUri))
            {
                throw new ArgumentException("Не указан обязательный параметр SUZConnectionUrl.");
            }
            var suzSberAuthConnectionUri = invokeArgs.GetString(nameof(MarcyroniaConnector.SUZAuthConnectionUrl));
            if (String.IsNullOrEmpty(suzSberAuthConnectionUri))
            {
                throw new ArgumentException("Не указан обязательный параметр SUZAuthConnectionUrl.");
            }
            var suzSberOmsId = invokeArgs.GetString(nameof(MarcyroniaConnector.SUZOmsId));
            if (String.IsNullOrEmpty(suzSberOmsId))
            {
                throw new ArgumentException("Не указан обязательный параметр SUZOmsId.");
            }
            var suzSberOmsConnectionId = invokeArgs.GetString(nameof(MarcyroniaConnector.SUZConnectionId));
            if (String.IsNullOrEmpty(suzSberOmsConnectionId))
            {
                throw new ArgumentException("Не указан обязательный параметр SUZConnectionId.");
            }
            var suzSberTokenType = invokeArgs.GetString(nameof(MarcyroniaConnector.TokenType));
            if (String.IsNullOrEmpty(suzSberTokenType))
            {
                throw new ArgumentException("Не указан обязательный параметр TokenType.");
            }

            // Assignment starts only after all nine checks have passed.
            MarcyroniaConnector.INN = inn;
            MarcyroniaConnector.ISMPCertificateThumb = istThumb;
            MarcyroniaConnector.UriSignService = signServiceAddress;
            MarcyroniaConnector.ISMPConnectionUrl = istmpConnectionUri;
            MarcyroniaConnector.SUZConnectionUrl = suzSberConnectionUri;
            MarcyroniaConnector.SUZAuthConnectionUrl = suzSberAuthConnectionUri;
            MarcyroniaConnector.SUZOmsId = suzSberOmsId;
            MarcyroniaConnector.SUZConnectionId = suzSberOmsConnectionId;
            MarcyroniaConnector.TokenType = suzSberTokenType;

            // Необязательные
            if (invokeArgs.Contains(nameof(MarcyroniaConnector.SUZClientToken)))
            {
                // Optional settings are overwritten only when their key is present. An absent key
                // keeps the value from an earlier connect.
                MarcyroniaConnector.SUZClientToken = invokeArgs.GetString(nameof(MarcyroniaConnector.SUZClientToken));
            }
            if (invokeArgs.Contains(nameof(MarcyroniaConnector.CdnServiceUrl)))
            {
                MarcyroniaConnector.CdnServiceUrl = invokeArgs.GetString(nameof(MarcyroniaConnector.CdnServiceUrl));
            }
            if (invokeArgs.Contains(nameof(MarcyroniaConnector.CdnKeyAPI)))
            {
                MarcyroniaConnector.CdnKeyAPI = invokeArgs.GetString(nameof(MarcyroniaConnector.CdnKeyAPI));
            }
            if (invokeArgs.Contains(nameof(MarcyroniaConnector.CdnProxy)))
            {
                MarcyroniaConnector.CdnProxy = invokeArgs.GetString(nameof(MarcyroniaConnector.CdnProxy));
            }
            
            // Initialize runs only after every setting is in place.
            MarcyroniaConnector.Initialize();
            // Copied from the connector. Since it is a bool, the Required flag on this result can
            // never reject it.
            Initialized = MarcyroniaConnector.Initialized;
        }
    }
}
