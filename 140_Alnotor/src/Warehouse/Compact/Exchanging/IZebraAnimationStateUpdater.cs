/*
 * Callbacks for exchange begin and its three kinds of end, data storage call begin and end, list
 * procedure steps, server status responses, online status changes, connection manager stop or
 * pause and main form creation.
 */
namespace Alnotor.Warehouse.Compact.Exchanging
{
	public interface IZebraAnimationStateUpdater
	{
		void ProcessDataStorageFunctionCallBegin(string methodName);
		void ProcessDataStorageFunctionCallEnd(string methodName);
		void ProcessExchangeBegin();
		void ProcessExchangeEndRegular();
		void ProcessExchangeEndAbort();
		void ProcessExchangeEndError();
		void ProcessOnlineStatusChanged();
		void ProcessExchangeListProcedureBegin();
		void ProcessExchangeListProcedureEnd();
		void ProcessExchangeStatusFromServerResponse(string statusCode, bool hasFilesReadyToExchange);
		void ProcessConnectionManagerStop();
		void ProcessConnectionManagerPause();
		void ProcessMainFormCreated();
	}
}
