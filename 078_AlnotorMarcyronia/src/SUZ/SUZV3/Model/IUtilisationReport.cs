namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// Marks the third-version utilisation report bodies of all product groups.
    /// </summary>
    public interface IUtilisationReport
    {
    }
}
