/*
 * Mutable record pairing a batch connection folder path with an app instance and a last update
 * time, which stays at DateTime.MinValue until it is set.
 */
using System;

using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Compact.Exchanging
{
	internal class BatchConnectionFolderInfo
	{
		public string FolderPath { get; set; }

		private AppInstanceInfo _instance;

		public AppInstanceInfo Instance
		{
			get { return _instance; }
			set { _instance = value; }
		}

		private DateTime _lastUpdateTime = DateTime.MinValue;

		public DateTime LastUpdateTime
		{
			get { return _lastUpdateTime; }
			set { _lastUpdateTime = value; }
		}
	}
}
