namespace Alnotor.Connectivity
{
    /// <summary>
    /// Марка коннектора, обработчики событий которого задаются его свойствами
    /// (<see cref="EventHandlerPropertyAttribute"/>) и методами (<see cref="EventProcessorAttribute"/>).
    /// </summary>
    public interface IEventsProcessor : IConnectivityBase
    {
    }
}
