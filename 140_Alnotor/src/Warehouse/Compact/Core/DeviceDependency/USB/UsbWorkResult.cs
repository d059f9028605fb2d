/*
 * Carries the outcome of a USB step as an error code plus a message, and supplies a stock message
 * for the code when no message is given.
 */
namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
    public struct UsbWorkResult
    {
        private string _message;
        private UsbError _statusError;
        
        /// <summary>
        /// A null or empty message is replaced by the text for the error. For example, new
        /// UsbWorkResult(error: UsbError.GetUsbDevicesError) gives "Failed to get USB devices.",
        /// and new UsbWorkResult() gives NoError with "No error.". default(UsbWorkResult) bypasses
        /// this constructor and leaves Message null.
        /// </summary>
        public UsbWorkResult(string message = null, UsbError error = UsbError.NoError)
        {
            _statusError = error;
            _message = message;

            if (string.IsNullOrEmpty(message))
            {
                _message = GetMessageForError(error);
            }
        }
        
        public string Message
        {
            get => _message;
            set => _message = value;
        }

        /// <summary>
        /// The setter does not refresh Message, so changing the error keeps the earlier text.
        /// </summary>
        public UsbError StatusError
        {
            get => _statusError;
            set => _statusError = value;
        }
        
        private string GetMessageForError(UsbError error)
        {
            switch (error)
            {
                case UsbError.GetUsbManagerError:
                    return "Failed to get USB manager.";
                case UsbError.GetUsbDevicesError:
                    return "Failed to get USB devices.";
                case UsbError.GetRequiredDeviceError:
                    return "Required USB device not found.";
                case UsbError.GetRequiredUsbInterfaceError:
                    return "Required USB interface not found.";
                case UsbError.GetInterfaceEndPointError:
                    return "Failed to get USB interface endpoints.";
                case UsbError.RequestUsbPermissionError:
                    return "USB permission request denied.";
                case UsbError.GetUsbDeviceConnectionError:
                    return "Failed to establish USB device connection.";
                case UsbError.GetUsbRequestError:
                    return "Failed to get USB request.";
                case UsbError.ToggleProtocolInterfaceError:
                    return "Failed to toggle USB protocol interface.";
                case UsbError.NoError:
                    return "No error.";
                // Any UsbError value without a case here gets this generic text.
                default:
                    return "Unknown error.";
            }
        }
    }
}
