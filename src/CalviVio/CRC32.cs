/*
 * Computes a CRC-32 with a 256-entry lookup table built once, shared by all instances, then used
 * one byte per step by Calc.
 */
namespace CalviVio
{
	/// <summary>
	/// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320).
	/// </summary>
	public class CRC32
	{
		private static readonly uint[] table = CreateTable();

		private static uint[] CreateTable()
		{
			uint[] result = new uint[256];
			for (uint i = 0; i < 256; i++)
			{
				// Eight shift steps per byte value; i = 0 stays 0, so table[0] is 0.
				uint c = i;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
				result[i] = c;
			}
			return result;
		}

		public uint Calc(byte[] bytes)
		{
			// Starts from all ones and inverts at the end, so an empty array gives 0xFFFFFFFF ^
			// 0xFFFFFFFF = 0.
			uint crc = 0xFFFFFFFFu;
			for (int i = 0; i < bytes.Length; i++)
			{
				// The low byte of crc mixed with the next byte picks the table entry; a null array
				// throws here.
				crc = table[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
