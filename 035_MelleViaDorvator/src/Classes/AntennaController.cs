/*
 * Reads a 16-bit antenna mask from the device into one Antenna object per bit, and writes the
 * whole mask back whenever an antenna's Enabled flag changes.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using MelleVia.Dorvator.Interfaces;

namespace MelleVia.Dorvator.Classes
{
	internal class AntennaController : IEnumerable
	{
		public class Antenna
		{
			public readonly int Id;
			public readonly Action UpdateAction;
			
			private bool _enabled;
			public bool Enabled
			{
				get => _enabled;
				set
				{
					// Assigning the current value returns early, so no device write happens.
					if (_enabled == value)
						return;
					
					_enabled = value;
					UpdateAction?.Invoke();
				}
			}
			
			internal Antenna(bool enabled, int id, Action updateAction = null)
			{
				_enabled = enabled;
				Id = id;
				UpdateAction = updateAction;
			}
		}
		
		private readonly List<Antenna> _antennas;
		private readonly IDorvatorApi _controller;

		/// <summary>
		/// Setting this false lets callers change several antennas and then send them with one
		/// UpdateAntennas call.
		/// </summary>
		public bool EnableAutoUpdate = true;
		
		public AntennaController(IDorvatorApi control)
		{
			_controller = control ?? throw new ArgumentException();

			var antennasBytes = new byte[2];
			if (!_controller.GetANT(antennasBytes))
				throw new Exception("Unable to obtain antennas");

			_antennas = new List<Antenna>(16);
			int antennaId = 1; 
			// After reversing, the second device byte comes first and BitArray reads low bit
			// first, so its bit 0 becomes Id 1 and the first byte's bit 7 becomes Id 16.
			foreach (bool bit in new System.Collections.BitArray(Enumerable.Reverse(antennasBytes).ToArray()))
			{
				_antennas.Add(new Antenna(bit, antennaId++, UpdateAction));
			}
		}

		private void UpdateAction()
		{
			if (EnableAutoUpdate)
				UpdateAntennas();
		}

		/// <summary>
		/// Indexes are zero-based, so this[0] has Id 1.
		/// </summary>
		public Antenna this[int index] => _antennas[index];
		
		private byte[] FormAntennaBytes()
		{
			var antennaBytes = new byte[2];
			// Reversing a copy puts Id 16 first, so byte 0 is built from Ids 16 down to 9, the
			// highest Id becoming the top bit, matching the read order.
			var antennas = new List<Antenna>(_antennas);
			antennas.Reverse();

			for (int i = 0; i < 2; i++)
			{
				string str = "";
				for (int j = 0; j < 8; j++)
				{
					int index = j + 8 * i;
					str += (antennas[index].Enabled ? '1' : '0');
				}
				antennaBytes[i] = Convert.ToByte(str, 2);
			}

			return antennaBytes;
		}
		
		public void UpdateAntennas()
		{
			_controller.SetANT(1, FormAntennaBytes());
		}

		public IEnumerator GetEnumerator() => _antennas.GetEnumerator();
	}
}
