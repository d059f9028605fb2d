using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;

using Alnotor.Warehouse.Com.Design.EnvironmentTree;
using Alnotor.Warehouse.Com.Design;
using Alnotor.Warehouse.Com;
using Alnotor.Warehouse.Com.Design.Forms;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Main form of the Configuration tool
	/// </summary>
	public partial class EditorMainForm : XtraForm
	{
		private void ShowRefOperation() {
			var selectedNodes = environmentControl1.TreeList.Selection;
			if(selectedNodes == null || selectedNodes.Count == 0) return;
			
			var selected = selectedNodes[0];
			var env = environmentControl1.TreeList.EnvironmentHost;
			var op = CompareConfigForm.GetNodeValue(env, selected) as Operation;
			if(op == null) return;

			var find = new FinderDirections(selected, env, AddOperationReferences);
			find.ShowRefOperation();
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			//Opening search by ctrl+f hot key
			if(keyData == (Keys.Control | Keys.F))
			{
				Find();
				return true;
			}

			// The key combination is matched as an exact bit combination of the Keys flags, so any
			// extra modifier makes it fail and the key falls through to base processing.
			if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control))
			{
				ShowRefOperation();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private static EnvPropertyGrid mainPropertyGrid = null;
		private static string formText = MultiLang.TR.Translate("BLI11Q-1938", "Metadata Editor");

		/// <summary>
		/// Client full size without docking windows
		/// </summary>
		/// <returns></returns>
		public Size GetSizeForEnvironmentControl()
		{
			return dockPanel1_Container.ClientRectangle.Size;
		}

	}

	/// <summary>
	/// Actions bar
	/// </summary>
	class ActionsBar : Bar
	{
		public ActionsBar() : base() { }
	}

	/// <summary>
	/// Timer for interval. Works on the UI thread
	/// Alows you to restart the timer without stopping it. Any increase count of calls
	/// made in period
	/// </summary>
	class TimeChecker
	{
		private int callsCount = 0;
		private Timer timer;
		private System.Action action;
		private int interval;

		/// <summary>
		/// Default constructor. Start working after executing
		/// </summary>
		/// <param name="action">Action for timer</param>
		/// <param name="interval">Timer interval</param>
		internal TimeChecker(System.Action action, int interval)
		{
			this.action = action;
			this.interval = interval;
			CreateTimer();
		}

		private void CreateTimer()
		{
			callsCount = 0;
			timer = new Timer();
			timer.Interval = this.interval;
			timer.Tick += Timer_Tick;
			timer.Start();
		}

		/// <summary>
		/// Debounce rule: a tick that sees any calls since the previous tick only resets the count
		/// and waits another full interval; the action runs once, on the first tick with no calls.
		/// With interval 500 and calls every 200 ms, the action runs about 500 to 1000 ms after the
		/// last call.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			if(callsCount > 0)
			{
				callsCount = 0;
				return;
			}
			// The timer is disposed before the action runs, so a call to Add made by the action
			// starts a new cycle instead of being counted.
			timer.Enabled = false;
			timer.Dispose();
			timer = null;
			action.Invoke();
		}

		/// <summary>
		/// Increments count of calls made in period
		/// </summary>
		internal void Add()
		{
			// After the action has run the timer is null, and the first Add only restarts the
			// cycle; it is not counted, so a quiet interval still follows it.
			if(timer == null)
			{
				CreateTimer();
				return;
			}
			callsCount++;
		}
	}

	/// <summary>
	/// Timer for interval. After creation works in separate thread
	/// Alows you to restart the timer without stopping it. Any increase count of calls
	/// made in period
	/// </summary>
	class ThreadTimeChecker
	{
		private int callsCount = 0;
		private System.Threading.Timer timer;
		private System.Action action;
		private int interval;
		private object lockObject = new object();

		/// <summary>
		/// Default constructor. Start working after executing
		/// </summary>
		/// <param name="action">Action for timer</param>
		/// <param name="interval">Timer interval</param>
		internal ThreadTimeChecker(System.Action action, int interval)
		{
			this.action = action;
			this.interval = interval;
			CreateTimer();
		}

		/// <summary>
		/// Create new timer
		/// </summary>
		private void CreateTimer()
		{
			lock(lockObject)
			{
				if(timer == null)
				{
					callsCount = 0;
					timer = new System.Threading.Timer(Timer_Tick, null, interval, interval);
				} else
				{
					callsCount++;
				}
			}
		}

		private void Timer_Tick(object state)
		{
			// The count is read and reset outside the lock, so an Add racing with a tick can be
			// lost and the action may run one interval early.
			if(callsCount > 0)
			{
				callsCount = 0;
				return;
			}
			lock(lockObject)
			{
				if(timer != null)
				{
					timer.Dispose();
					timer = null;
				}
				// The action runs on a thread-pool thread while holding the lock, so Add and Close
				// from other threads wait until it finishes.
				action.Invoke();
			}
		}

		/// <summary>
		/// Increments count of calls made in period
		/// </summary>
		internal void Add()
		{
			if(timer == null)
			{
				CreateTimer();
				return;
			}
			callsCount++;
		}

		/// <summary>
		/// Signal method is put timer in idle state
		/// </summary>
		internal bool IsIdle
		{
			get
			{
				// True once the action has run or Close was called; a later Add starts a new
				// cycle.
				return timer == null;
			}
		}

		/// <summary>
		/// Close the timer, so timer will not execute action
		/// </summary>
		internal void Close()
		{
			lock(lockObject)
			{
				if(timer != null)
				{
					timer.Dispose();
					timer = null;
				}
			}
		}
	}
}
