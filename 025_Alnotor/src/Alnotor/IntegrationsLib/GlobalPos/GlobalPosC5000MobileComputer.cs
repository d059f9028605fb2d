/*
 * Describes the GlobalPos C5000 terminal. It reports a physical keyboard with arrows and numeric
 * keys. Its keyboard processing turns each incoming key event into a single fresh event.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Media;
using Android.OS;
using Android.Util;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.DeviceDependency;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.GlobalPos
{
	public class GlobalPosC5000MobileComputer : DefaultGlobalPosMobileComputer, IHasKeyboardProcessingStrategy
	{
		public GlobalPosC5000MobileComputer(Context context) : base(context) { }

		public override bool HasKeyboard
		{
			get
			{
				return true;
			}
		}

		public override bool HasArrows
		{
			get
			{
				return true;
			}
		}

		public override bool HasNumericKeyboard
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The copy keeps only the action and key code. Meta state, repeat count and timestamps of
		/// the input event are not carried over.
		/// </summary>
		public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
		{			
			var list = new List<KeyEvent>();
			list.Add(new KeyEvent(inputEvent.Action, inputEvent.KeyCode));
			return list;
		}	
	}
}
