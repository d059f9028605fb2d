/*
 * Converts values to and from bits in a BitStream, choosing the coding by the
 * CustomRfidFieldConvertion kind: Encode writes an object, Decode reads one back. The two Encode
 * overloads differ only in the width used for Int and UInt, which is fixed at 64 or 32 bits in one
 * and taken from the caller's lengthInBits in the other. The Hex, ANSI and ASCII branches ignore
 * the width. Decode takes its width from the caller or, when that is zero or negative, from the
 * bits left in the stream.
 */
using System;

namespace MelleVia
{
	/// <summary>
	/// Extensions for encoding and decoding 
	/// </summary>
	public static class CustomRfidFieldConvertionExtensions
	{
		/// <summary>
		/// Encode 
		/// </summary>
		/// <param name="fieldConvertion"></param>
		/// <param name="stream"></param>
		/// <param name="value"></param>
		public static void Encode( this CustomRfidFieldConvertion fieldConvertion, BitStream stream, object value )
		{
			// A kind that matches no branch writes nothing here, whereas Decode throws for it.
			if( fieldConvertion == CustomRfidFieldConvertion.Int )
			{
				// Int goes through Int64 and is then cast to UInt32, so in the default unchecked
				// context -1 becomes 0xFFFFFFFF before it is written into a 64-bit field.
				stream.Write( (UInt32)Convert.ToInt64( value ), 64 );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.UInt )
			{
				stream.Write( Convert.ToUInt32( value ), 32 );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.Hex )
			{
				// Hex accepts an IBinaryEncodable, written as whatever its Encode returns, or a
				// hex string; any other type throws NotSupportedException.
				if( value is IBinaryEncodable )
				{
					stream.Write( ( value as IBinaryEncodable ).Encode() );
				}
				else if( value is string )
				{
					stream.WriteHex( value as string );
				}
				else
				{
					throw new NotSupportedException();
				}
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.ANSI )
			{
				// ANSI and ASCII first turn the value into text with Convert.ToString, so a number
				// is written as its digits.
				ISO.MemoryBank.BinaryCoding.WriteANSIString( stream, Convert.ToString( value ) );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.ASCII )
			{
				ISO.MemoryBank.BinaryCoding.WriteASCIIString( stream, Convert.ToString( value ) );
			}
		}

		/// <summary>
		/// Encode 
		/// </summary>
		/// <param name="fieldConvertion"></param>
		/// <param name="stream"></param>
		/// <param name="value"></param>
		/// <param name="lengthInBits"></param>
		public static void Encode( this CustomRfidFieldConvertion fieldConvertion, BitStream stream, object value, int lengthInBits )
		{
			if( fieldConvertion == CustomRfidFieldConvertion.Int )
			{
				// This uses the same conversion as the fixed-width overload, but the width comes
				// from lengthInBits.
				stream.Write( (UInt32)Convert.ToInt64( value ), lengthInBits );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.UInt )
			{
				stream.Write( Convert.ToUInt32( value ), lengthInBits );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.Hex )
			{
				if( value is IBinaryEncodable )
				{
					stream.Write( ( value as IBinaryEncodable ).Encode() );
				}
				else if( value is string )
				{
					stream.WriteHex( value as string );
				}
				else
				{
					throw new NotSupportedException();
				}
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.ANSI )
			{
				ISO.MemoryBank.BinaryCoding.WriteANSIString( stream, Convert.ToString( value ) );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.ASCII )
			{
				ISO.MemoryBank.BinaryCoding.WriteASCIIString( stream, Convert.ToString( value ) );
			}
		}

		/// <summary>
		/// Decode
		/// </summary>
		/// <param name="fieldConvertion"></param>
		/// <param name="stream"></param>
		/// <param name="lengthInBits"></param>
		/// <returns></returns>
		public static object Decode( this CustomRfidFieldConvertion fieldConvertion, BitStream stream, Int32 lengthInBits )
		{
			var realLengthInBits = lengthInBits;

			// A non-positive length means reading to the end: with Length 96 and ReadOffset 32, 64
			// bits are read.
			if( lengthInBits <= 0 )
			{
				// чтение остальных бит
				realLengthInBits = stream.Length - stream.ReadOffset;
			}

			if( fieldConvertion == CustomRfidFieldConvertion.Int )
			{
				// Int and UInt take the same path through stream.Read.
				return stream.Read( realLengthInBits );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.UInt )
			{
				return stream.Read( realLengthInBits );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.Hex )
			{
				return stream.ReadHex( realLengthInBits );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.ANSI )
			{
				return ISO.MemoryBank.BinaryCoding.ReadANSIString( stream, realLengthInBits );
			}
			else if( fieldConvertion == CustomRfidFieldConvertion.ASCII )
			{
				return ISO.MemoryBank.BinaryCoding.ReadASCIIString( stream, realLengthInBits );
			}
			else
			{
				throw new ArgumentException();
			}
		}
	}
}
