/*
 * Instance counterpart of the classifier book: two collections created with the object and exposed
 * read-only, plus a version string that starts null and that UpdateVersion replaces with a new
 * GUID string.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
    public class ClassificatorsBookObject
    {
        ClassificatorCollection classificators = new ClassificatorCollection();
        ClassificatorTypeCollection types = new ClassificatorTypeCollection();
        string version;

        public ClassificatorCollection Classificators
        {
            get { return classificators; }
        }

        public ClassificatorTypeCollection Types
        {
            get { return types; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public void UpdateVersion()
        {
            this.version = Guid.NewGuid().ToString();
        }
    }
}
