/*
 * Holds an Android package name and activity name as one value. Being a struct, it is copied on
 * assignment, so setting a property changes only that copy.
 */
namespace Alnotor.Barcoding.Hardware
{
    public struct DataNativeBarcodeSettingsActivity
    {
        private string _packageName;
        private string _activityName;

        public DataNativeBarcodeSettingsActivity(string packageName, string activityName)
        {
            _packageName = packageName;
            _activityName = activityName;
        }

        public string PackageName { get => _packageName; set => _packageName = value; }
        public string ActivityName { get => _activityName; set => _activityName = value; }
    }
}
