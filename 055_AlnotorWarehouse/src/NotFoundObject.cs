using System.Text;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    public class NotFoundObject
    {

        string name = "";

        public NotFoundObject() { }

        public NotFoundObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Overrides the default string conversion method
        /// </summary>
        /// <returns> Localized text naming the object that was not found </returns>
        /// <summary>The name (data path) whose value was not found.</summary>
        public string Path { get { return name; } }

        public override string ToString()
        {
            // The resource is a format string. The name fills its first placeholder and is empty
            // for the default constructor.
            return string.Format(LocalizationResources.GetString("ZalvaVik\\NotFoundObject.cs:23"), name);
        }
    }
}
