/*
 * A list of App objects with linear lookups that return the first match by Id or Name.
 */
namespace Alnotor.Infrastructure
{
    #region Collection of Apps
    public class AppCollection : System.Collections.Generic.List<App>
    {
        public App FindById(string strId)
        {
            foreach (App a in this)
            {
                if (a.Id == strId)
                    return a;
            }
            // A missing Id yields a new App built from two empty strings, not null.
            return new App("", "");
        }

        public App FindByName(string strName)
        {
            foreach (App a in this)
            {
                if (a.Name == strName)
                    return a;
            }
            // A missing name returns null instead.
            return null;
        }
    }
    #endregion
}
