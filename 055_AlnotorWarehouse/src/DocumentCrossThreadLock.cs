namespace Alnotor.Warehouse
{
	/// <summary>
	/// The object document writers of the runtime context lock on (BaseRuntimeContext.DocumentWriteLocker).
	/// </summary>
	public class DocumentCrossThreadLock
	{
	}
}
