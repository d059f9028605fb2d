/*
 * Keeps a history of exchange state events and renders them as rows in a progress form identified
 * by a guid. The single instance is created on the first read of Current and subscribes to the
 * current AdvDataExchanger. A Started event clears the history, and each state change is appended
 * and, once InitExchangeProgressDisplay has named a form, pushed to that form. FinalizeExchange
 * appends a summary row chosen from the recorded states.
 */
using Android.App;
using Android.Content;

using Alnotor.Compact.Forms;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Alnotor.Warehouse.Compact.Exchanging
{
	public class MainExchangerSingleton
	{
		static MainExchangerSingleton _currentExchanger;

		AlertDialog.Builder _builderExchange = null;

		readonly IList<ExchangeEventArgs> _eventArgs = new List<ExchangeEventArgs>();

		string _lastProgressformGuid = "";

		public event EventHandler StartExchange;
		public event EventHandler StopExchange;

		public bool IsInfoOpen
		{
			get
			{
				return _builderExchange != null;
			}
		}

		public static MainExchangerSingleton Current
		{
			get
			{
				if (_currentExchanger == null)
					_currentExchanger = new MainExchangerSingleton();
				return _currentExchanger;
			}
		}

		MainExchangerSingleton()
		{
			AdvDataExchanger.CurrentExchanger.ExchangeStateChanged += exchanger_ExchangeStateChanged;
			AdvDataExchanger.CurrentExchanger.Started += exchanger_Started;
		}

		void exchanger_Started(object sender, EventArgs e)
		{
			Clear();
		}

		public void Clear()
		{
			_eventArgs.Clear();
		}

		void exchanger_ExchangeStateChanged(object sender, ExchangeEventArgs e)
		{
			_eventArgs.Add(e);

			// Until a form is set, events are only stored; InitExchangeProgressDisplay later
			// replays them.
			if (string.IsNullOrEmpty(_lastProgressformGuid))
				return;

			UpdateStateItemInProgressForm(_lastProgressformGuid);
		}

		public void InitExchangeProgressDisplay(string guid)
		{
			_lastProgressformGuid = guid;
			UpdateStateItemInProgressForm(_lastProgressformGuid);
		}

		private void UpdateStateItemInProgressForm(string guid)
		{
			for (int i = 0; i < _eventArgs.Count; i++)
			{
				ExchangeEventArgs args = _eventArgs[i];

				// FormUpdatedGuid marks rows already shown on this form, so repeated calls add
				// only new rows while a new guid replays the whole history. Rows whose add fails
				// stay unmarked and are retried on the next update.
				if (args.FormUpdatedGuid == guid)
					continue;

				// The previous item id is State minus one and never goes below -1: State 3 gives
				// 2, and State 0 or less gives -1.
				var idItemPrevious = args.State - 1;
				if (idItemPrevious < 0)
					idItemPrevious = -1;

				string itemMessage = GetExchangeListItemMessageTableFormat(args);
				string itemState = GetExchangeListItemStateTableFormat(args);
				bool updatingSucceeded = ProgressForm.AddCurrentRecordTemplate(
					guid, itemMessage, itemState, args.MessageState, args, idItemPrevious);

				if (updatingSucceeded)
					args.FormUpdatedGuid = guid;
			}
		}

		public void UpdateServerDocumentsInfo(Action onSuccess)
		{
			if (StartExchange != null)
				StartExchange(this, EventArgs.Empty);

			// Exceptions from building or sending the device info are swallowed. StopExchange is
			// raised in every case, and onSuccess runs only when the update reports success.
			try
			{
				bool updatingSucceeded = DataExchanging.UpdateServerDocumentsInfo(
					DataExchanging.SaveObjectToString(AdvancedOps.FillDeviceInfo()));

				if (updatingSucceeded && onSuccess != null)
					onSuccess();
			}
			catch {}
			finally
			{
				if (StopExchange != null)
					StopExchange(this, EventArgs.Empty);
			}

		}

		string GetExchangeListItemMessageTableFormat(ExchangeEventArgs arg)
		{
			var sb = new StringBuilder();

			sb.Append("{Item.ResultMessage}");

			// Speed and remaining time are appended only for percentage rows that have a speed.
			if (arg.WithPercents && !String.IsNullOrEmpty(arg.Speed))
			{
				sb.Append("&nbsp;{Item.Speed:(0)}&nbsp;{Item.TimeRemaining:(0)}");
			}

			return sb.ToString();
		}

		string GetExchangeListItemStateTableFormat(ExchangeEventArgs arg)
		{
			if (arg.WithPercents)
			{
				var color = this.GetPercentColor(arg.Percents);
				color = "color:" + color + ";";

				return string.Format("<div style=\"{0}\">", color)
					   + "{Item.PercentString}</div>";
			}

			// Rows without percentages show a state word; Information and any other state show
			// nothing.
			if (arg.MessageState == ExchangeMessageState.Error) return LR.Get("Error");
			if (arg.MessageState == ExchangeMessageState.OK) return "OK";
			if (arg.MessageState == ExchangeMessageState.Skipped) return LR.Get("Skipped");

			return "";
		}

		private string GetPercentColor(int percent)
		{
			if (percent < 45) return "black";
			else if (percent < 100) return "black";
			else return "var(--theme-colorPrimary)";
		}

		private void ExchangeInfoOnOkBtn(object sender, DialogClickEventArgs e)
		{
			_builderExchange = null;
		}

		internal void FinalizeExchange()
		{
			// Goes through the state-change handler, so the summary row is recorded and sent to
			// the current form like any other row.
			var args = new ExchangeEventArgs(-1000, GetFinishText(), false, 0, ExchangeMessageState.Information);
			this.exchanger_ExchangeStateChanged(this, args);
		}

		string GetFinishText()
		{
			// Any error outranks any OK, and with neither the no-data text is returned.
			if (_eventArgs.Any(x => x.MessageState == ExchangeMessageState.Error))
				return LR.Get("The exchange was completed with errors. Not all data may have been updated.");

			if (_eventArgs.Any(x => x.MessageState == ExchangeMessageState.OK))
				return LR.Get("The exchange is completed. All data was updated successfully.");

			return LR.Get("The exchange is completed. No recent data is available.");
		}
	}
}
