/*
 * Single-method source of the server URL string.
 */
namespace Alnotor.Warehouse.Compact
{
  public interface IServerUrlProvider
  {
    string GetServerUrl();
  }
}
