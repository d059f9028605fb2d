// Stand-in for the base class of WiX DTF's archive engines (Microsoft.Deployment.Compression, no served package): 089's
// stream contexts only name it as the engine that reads or writes the archive; no engine is in the repo.
namespace Microsoft.Deployment.Compression
{
    public abstract class CompressionEngine
    {
    }
}
