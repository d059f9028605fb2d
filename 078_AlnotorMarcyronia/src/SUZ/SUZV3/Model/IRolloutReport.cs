namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// Marks the third-version rollout report bodies of all product groups.
    /// </summary>
    public interface IRolloutReport
    {
    }
}
