/*
 * A scanner variant whose on/off state is only a local flag. Pausing and resuming do nothing, so
 * nothing is released or registered again across the activity lifecycle.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
namespace Alnotor.IntegrationsLib.Bluebird
{
    public class BluebirdT10Scanner : BluebirdScanner
    {
        private bool _isTurnedOn;
        public override bool IsTurnedOn => _isTurnedOn;

        public BluebirdT10Scanner(Context context) : base (context)
        {

        }

        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;
        }

        protected override void TurnOnInternal()
        {
            _isTurnedOn = true;
        }

        protected override void OnPause()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
