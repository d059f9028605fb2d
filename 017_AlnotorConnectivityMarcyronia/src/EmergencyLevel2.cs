namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// How bad the connector's emergency is (EmergencyState2): None until a disk failure is entered.
    /// </summary>
    public enum EmergencyLevel2
    {
        None, Error, Critical
    }
}
