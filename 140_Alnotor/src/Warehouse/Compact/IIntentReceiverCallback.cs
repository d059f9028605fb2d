/*
 * Callback receiving the Context and Intent delivered to an intent receiver.
 */
using Android.Content;

namespace Alnotor.Warehouse.Compact
{
  public interface IIntentReceiverCallback
  {
    void OnIntentReceive(Context context, Intent intent);
  }
}
