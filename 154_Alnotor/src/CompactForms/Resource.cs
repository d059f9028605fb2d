namespace Alnotor.CompactForms
{
    /// <summary>
    /// The CompactForms library's resource ids, by which UtilsTri and the switches name them (in no part: the Android
    /// build gives each library a Resource class of its own): the client's, one resource table here.
    /// </summary>
    public class Resource : global::Alnotor.Resource
    {
    }
}
