namespace Alnotor.Warehouse.Compact.Statistics
{
	/// <summary>
	/// Represent an interface that describe the logic of the gathering statistics data
	/// </summary>
	internal interface IStatisticsCollector
	{
		/// <summary>
		/// Collect is meant to be called between Start and Stop.
		/// </summary>
		void Start();  

		void Collect();

		void Stop();
	}
}
