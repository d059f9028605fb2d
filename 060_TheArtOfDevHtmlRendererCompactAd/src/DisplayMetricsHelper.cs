using Android.Content.Res;
using Android.Util;

namespace Alnotor.HtmlRenderer.Compact.Android.Adapters
{
  /// <summary>
  /// The display's metrics the fonts convert their sizes by (in no part: written from its callers, 154's Font and 140's
  /// RfidReadActionImpl): the system resources' metrics.
  /// </summary>
  public sealed class DisplayMetricsHelper
  {
    public static DisplayMetricsHelper Instance { get; } = new DisplayMetricsHelper();

    public DisplayMetrics DisplayMetrics => Resources.System.DisplayMetrics;
  }
}
