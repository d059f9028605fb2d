/*
 * Computes 16-bit CRCs over a byte slice. The shorter public overloads only default the offset and
 * length to the whole array or to its tail before calling the three-argument form.
 */
namespace MelleVia
{
    class CRC
    {
        public static ushort CRC16_CCITT(byte[] bytes)
		{
			return CRC16_CCITT(bytes, 0, bytes.Length);
		}
		public static ushort CRC16_CCITT(byte[] bytes, int offset)
        {
            return CRC16_CCITT(bytes, offset, bytes.Length - offset);
        }
        public static ushort CRC16_CCITT(byte[] bytes, int offset, int length)
		{
            // CCITT-16, G(x) = x16 + x12 + x5 + 1, 0x1021 ============================
			const ushort seedValue = 0xFFFF;
			const ushort crcPolynom = 0x1021;

			var end = offset + length;
			var crc = seedValue;
            for (var i = offset; i < end; i++) 
            {                    
                // Each byte enters the high half of the register, then eight MSB-first shifts XOR
                // in 0x1021 whenever the bit shifted out was set.
                crc ^= (ushort)(bytes[i] << 8);
                
                for (var j = 0; j < 8; j++)
                {
                    var bit = crc & 0x8000;
                    crc <<= 1;
                    if (bit != 0)
                        crc ^= crcPolynom;
                }
            }		

			// The final register is inverted, so an empty slice yields 0xFFFF ^ 0xFFFF = 0.
			crc ^= 0xFFFF;

			return crc;
		}

        private static ushort CRC16(byte[] bytes, int offset, int length)
		{
			// CRC-16, G(x) = x16 + x15 + x2 + 1, 0x8005 ==============================
			const ushort seedValue = 0xFFFF;
			const ushort crcPolynom = 0x8005;

			var end = offset + length;
			var crc = seedValue;
			for (var i = offset; i < end; i++) 
			{
				var t = bytes[i];
				for(var j=0;j<8;j++)
				{
					var crcMsb = crc & 0x8000;
					var msb = t & 0x0080;
					crc <<= 1;
					t <<= 1;
					// Unlike the CCITT form, message bits are shifted into the low end of the
					// register, with 0x8005 applied when the old top bit was set.
					if (msb != 0)
						crc |= 1;
					if (crcMsb!=0) 
						crc ^= crcPolynom;
				}
			}

			crc ^= (ushort)0xFFFF;

			return crc;
		}
    }
}
