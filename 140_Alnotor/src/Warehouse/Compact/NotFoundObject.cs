/*
 * Marker object holding a name; ToString inserts the name into a localized format string, and
 * ValueCondition treats instances as missing values.
 */
namespace Alnotor.Warehouse.Compact
{
    public class NotFoundObject
    {
        private string name = "";

        public NotFoundObject() { }

        public NotFoundObject(string name) 
        {
            this.name = name;
        }

        public override string ToString()
        {
            return string.Format(Alnotor.LocalizationResources.GetString("Core\\Actions\\Conditions\\NotFoundObject.cs:23"), this.name);
        }
    }
}
