/*
 * Sends fire-and-forget broadcasts to the device's barcode service: open and close the reader, set
 * the trigger, and request status or a parameter. No reply is read here; replies come back as
 * broadcasts handled by BluebirdBroadcastReceiver. Every call does nothing when the context is
 * null.
 */
using Android.Content;
using Android.Runtime;

namespace Alnotor.IntegrationsLib.Bluebird
{
    internal class BluebirdAPI
    {
		private Context _context;
		
		/// <summary>
		/// Shows only which broadcast was sent last, open or close, not a state the service
		/// confirmed. It stays false when the context is null.
		/// </summary>
		internal bool IsOpen { get; private set; }

		internal BluebirdAPI(Context context)
		{
			_context = context;
		}

		internal bool Open()
		{
			if (_context != null)
			{
				var intent = new Intent(BluebirdConstants.ACTION_BARCODE_OPEN);
				_context.SendBroadcast(intent);
				IsOpen = true;
			}

			return IsOpen;
		}

		internal bool Close()
		{
			if (_context != null)
			{
                var intent = new Intent(BluebirdConstants.ACTION_BARCODE_CLOSE);
				_context.SendBroadcast(intent);
				IsOpen = false;
			}

			return IsOpen;
		}

		internal void SetTrigger(bool flag)
        {
			if (_context != null)
			{
                var intent = new Intent(BluebirdConstants.ACTION_BARCODE_SET_TRIGGER);
				// The flag is sent as an int: true becomes 1 and false becomes 0.
				intent.PutExtra(BluebirdConstants.EXTRA_INT_DATA2, flag ? 1 : 0);
			    _context.SendBroadcast(intent);
            }
        }

        internal void GetStatus()
        {
			if (_context != null)
			{
                var intent = new Intent(BluebirdConstants.ACTION_BARCODE_GET_STATUS);
                intent.PutExtra(BluebirdConstants.EXTRA_INT_DATA3, 100);
                _context.SendBroadcast(intent);
            }
        }

        internal void SetParameter(int parameter, string val)
        {
			if (_context != null)
			{
				var intent = new Intent(BluebirdConstants.ACTION_BARCODE_SET_PARAMETER);
				// The parameter id and its value go in two separate extras, an int and a string.
				intent.PutExtra(BluebirdConstants.EXTRA_INT_DATA2, parameter);
				intent.PutExtra(BluebirdConstants.EXTRA_STR_DATA1, val);
			    _context.SendBroadcast(intent);
			}
        }

		internal void GetParameter(int parameter)
		{
			if (_context != null)
			{
                var intent = new Intent(BluebirdConstants.ACTION_BARCODE_GET_PARAMETER);
				intent.PutExtra(BluebirdConstants.EXTRA_INT_DATA2, parameter);
			    _context.SendBroadcast(intent);
			}
		}
    }
}
