/*
 * Converts a rack type (0–255), an expiry month and a 20-bit unique number into a nine-character
 * code, and back. Encode packs the three fields plus a checksum into a 45-bit value. Matrix splits
 * that value into nine 5-bit cells and scrambles them with two rounds of multiply, transpose and
 * mod 32. Base32 then turns each cell into one character. Decode parses the characters, undoes the
 * rounds with the inverse table, unpacks the fields and rejects a code whose checksum does not
 * match. Test checks these round trips.
 */
using System;

namespace MILEDEX.Common
{
	/// <summary>
	/// Validation failures in this file (bad format, length, character, range or checksum) are
	/// raised as this type.
	/// </summary>
	public class RackCodeException : ApplicationException
	{
		public RackCodeException(string message) : base(message)
		{
		}
	}

	/// <summary>
	///  Encodes and decodes RackCodes
	/// </summary>
	public abstract class RackCodeConverter
	{
		/// <summary>
		/// Each code character encodes one 5-bit value, so nine characters carry 45 bits.
		/// </summary>
		private const uint NO_OF_AVALIABLE_CHARS = 32;
		private const uint CODE_LENGTH = 9;
		private const uint FIRST_EXPIRE_YEAR = 2004;

		private const uint NO_OF_MONTHS_PER_YEAR  = 12;


		// Bits in converted code
		private const ulong BITMASK_RACK_TYPE  = 0xFF;
		/// <summary>
		/// Field widths are 8 + 9 + 20 + 8 = 45 bits, exactly filling the nine characters.
		/// </summary>
		private const ulong BITMASK_EXPIRE_DATE  = 0x1FF;
		private const ulong BITMASK_UNIQUE_CODE  = 0xFFFFF;
		private const ulong BITMASK_CHECKSUM  = 0xFF;

		/// <summary>
		/// Layout of the combined value: checksum in bits 0–7, unique number 8–27, expiry code
		/// 28–36, rack type 37–44.
		/// </summary>
		private const int RACKTYPE_SHIFT = 37;
		private const int EXPIRE_DATE_SHIFT = 28;
		private const int UNIQUE_NO_SHIFT = 8;
		private const int CHECKSUM_SHIFT = 0;

		/// <summary>
		/// Public ranges equal the bit masks, so callers can validate before calling Encode.
		/// </summary>
		public const int TYPE_CODE_MAXVALUE = 255;
		public const int EXPIRE_DATE_MAXVALUE = 511;
		public const int UNIQUE_NO_MAXVALUE = 1048575;


		private static uint CalculateCheckSum(uint rackType, uint expireDateCode, uint uniqueCode)
		{
			// Sum modulo 255, giving 0–254; rack 3, expiry 74 and unique 500 give 577 % 255 = 67.
			return (rackType + expireDateCode + uniqueCode) % (uint)BITMASK_CHECKSUM;
		}
     
		/// <summary>
		/// Counts months from January of FIRST_EXPIRE_YEAR and drops the day; six years on in March
		/// gives 6*12 + 2 = 74.
		/// </summary>
		public static uint EncodeExpireDate(DateTime expireDate)
		{
			if ((expireDate.Year - FIRST_EXPIRE_YEAR) < 0)
				throw new RackCodeException("Expire date too early");

			uint code = (uint) (expireDate.Year - FIRST_EXPIRE_YEAR)*NO_OF_MONTHS_PER_YEAR;
			code += (uint) (expireDate.Month - 1);

			return code;
		}

		/// <summary>
		/// Inverse of EncodeExpireDate, always returning the first day of the month; 74 gives year
		/// offset 6 and month 3, and the largest field value 511 gives offset 42 and month 8.
		/// </summary>
		public static DateTime DecodeExpireDate(uint code)
		{
			int year = (int)(code/NO_OF_MONTHS_PER_YEAR);
			int month = (int)(code%NO_OF_MONTHS_PER_YEAR) + 1;
			return new DateTime((int)(FIRST_EXPIRE_YEAR+year), month, 1);
		}

		/// <summary>
		/// actualExpireDate returns the month actually encoded (day set to 1) so the caller sees
		/// what Decode will return.
		/// </summary>
		public static void Encode(uint rackCode, 
			DateTime expireDate, uint uniqueNo, 
			out string code, out DateTime actualExpireDate)
		{
				
			// ExpireDate
			uint expireDateCode = EncodeExpireDate(expireDate);

			// Value validity:
			if (rackCode > BITMASK_RACK_TYPE || uniqueNo > BITMASK_UNIQUE_CODE || expireDateCode > BITMASK_EXPIRE_DATE)
			{
				// Rejects values that do not fit their bit fields, including expiry dates beyond
				// month code 511.
				throw new RackCodeException("Parameters out of range");
			}

			expireDateCode &= (uint) BITMASK_EXPIRE_DATE;
			actualExpireDate = DecodeExpireDate(expireDateCode);

			// Shorten to a few bits
			uint rackType2 = (uint)( rackCode & BITMASK_RACK_TYPE);
			uint uniqueCode2 = (uint)(uniqueNo & BITMASK_UNIQUE_CODE);
			uint expireDateCode2 = expireDateCode;

			// Calculate check sum.
			uint checkSum = CalculateCheckSum(rackType2, expireDateCode2, uniqueCode2);

			// Create a combined code
			ulong combinedCode =
				(((ulong)rackType2) << RACKTYPE_SHIFT) +
				(((ulong)expireDateCode2) << EXPIRE_DATE_SHIFT) +
				(((ulong)uniqueCode2) << UNIQUE_NO_SHIFT) +
				((ulong)checkSum << CHECKSUM_SHIFT);

			// Do string encryption
			Matrix m1 = new Matrix(combinedCode);
			// Multiplying the encode table by the inverse table gives the identity matrix, which
			// is why Decode's two inverse rounds undo these two rounds.
			Matrix m2 = new Matrix(Matrix.CodeMatrix.encode);

			for (int i = 0; i < 2; i++)
			{
				m1 = m1.Multiply(m2);
				m1 = m1.Transpose();	// Interleave
				// Reducing modulo 32 after each round keeps every cell a single 5-bit character
				// value.
				m1 = m1.Mod((int)NO_OF_AVALIABLE_CHARS);
			}

			// Finaly create string
			code = "";
			// Characters are emitted row by row from cell [0,0], which Parse treats as the most
			// significant digit.
			for (int y = 0; y < 3; y++)
			{
				for (int x = 0; x < 3; x++)
				{
					code += Base32.ConvertToChar((uint)(m1.data[y,x] % NO_OF_AVALIABLE_CHARS));
				}
			}
		}

		/// <summary>
		/// Recursive integer power; Parse needs at most 32^8 = 2^40, which fits in a ulong.
		/// </summary>
		protected static ulong Power(uint theBase, uint thePower)
		{
			if (thePower == 0)
				return 1;
			else
				return theBase * Power(theBase, thePower-1);
		}

		private static Matrix Parse(string code)
		{
			// Codes come either in format XXX-XXX-XXX or XXXXXXXXX
			if (code.Length == CODE_LENGTH+2)
			{
				// Only the number of pieces is checked, so any two dashes that split eleven
				// characters into three pieces are accepted.
				string [] codeParts = code.Split('-');
				if (codeParts.Length != 3)
				{
					throw new RackCodeException("Bad code format. Should be XXX-XXX-XXX or XXXXXXXXX");
				}
				code = codeParts[0] + codeParts[1] + codeParts[2];
			}

			if (code.Length != CODE_LENGTH)
				throw new RackCodeException("Bad code length");

			// Create code string
			ulong codeNo = 0;
			int codeLen = code.Length - 1;
			for( int i = 0; i <= codeLen; i++ )
			{
				char myChar = code[i];
				// Reads the code as a base-32 number, most significant character first;
				// "22222222B" gives 9 because '2' is 0 and 'B' is 9.
				codeNo +=  (Base32.ConvertToNo(myChar) * Power(NO_OF_AVALIABLE_CHARS, (uint)(codeLen-i)));
			}
			return new Matrix(codeNo);
		}

		public static void Decode(string code, 
			out uint rackType, out uint uniqueNo, out DateTime expireDate)
		{
			// Parse throws on bad length or characters before any arithmetic is done.
			Matrix m1 = Parse(code);
			Matrix m2 = new Matrix(Matrix.CodeMatrix.inverse);

			for (int i = 0; i < 2; i++)
			{
				m1 = m1.Multiply(m2);
				m1 = m1.Transpose();
				m1 = m1.Mod((int)NO_OF_AVALIABLE_CHARS);
			}

            // Once the rounds are undone, the cells are the original 5-bit groups and DataCode
            // reassembles the 45-bit value.
            ulong combinedCode = m1.DataCode();
			rackType = (uint)((combinedCode & (BITMASK_RACK_TYPE << RACKTYPE_SHIFT)) >> RACKTYPE_SHIFT);
			uniqueNo = (uint)((combinedCode & (BITMASK_UNIQUE_CODE << UNIQUE_NO_SHIFT)) >> UNIQUE_NO_SHIFT);
			uint expireDateCode = (uint)((combinedCode & (BITMASK_EXPIRE_DATE << EXPIRE_DATE_SHIFT)) >> EXPIRE_DATE_SHIFT);
			uint checkSum = (uint)((combinedCode & (BITMASK_CHECKSUM << CHECKSUM_SHIFT)) >> CHECKSUM_SHIFT);

			// Catches codes whose fields do not add up to the stored checksum byte, such as many
			// mistyped codes.
			if (checkSum != CalculateCheckSum(rackType, expireDateCode, uniqueNo))
			{
				throw new RackCodeException("Checksum mismatch");
			}
			
			expireDate = DecodeExpireDate(expireDateCode);
		}

		/// <summary>
		/// Tests code algorithms
		/// </summary>
		public static bool Test(int noOfRandomTests)
		{

			// Test Base32
			if (!Base32.Test())
			{
				return false;
			}

			// Test Date code algorithms
			for (uint epxireDateCode = 0; epxireDateCode < BITMASK_EXPIRE_DATE; epxireDateCode++)
			{
				// Every expiry code from 0 up to 510 must survive decode followed by encode
				// unchanged.
				if (EncodeExpireDate(DecodeExpireDate(epxireDateCode)) != epxireDateCode)
				{
					return false;
				}
			}

			// Do random tests of algorithms
			Random myRandom = new Random();
			for (int tries = 0; tries < noOfRandomTests; tries++)
			{
				// NextDouble times the maximum, rounded by Convert.ToUInt32, gives values from 0
				// to the maximum inclusive.
				uint rackType = Convert.ToUInt32(myRandom.NextDouble()*BITMASK_RACK_TYPE);
				uint epxireDateCode = Convert.ToUInt32(myRandom.NextDouble()*BITMASK_EXPIRE_DATE);
				uint uniqueCode = Convert.ToUInt32(myRandom.NextDouble()*BITMASK_UNIQUE_CODE);

				uint checkSum = CalculateCheckSum(rackType, epxireDateCode, uniqueCode);

				string code;
				DateTime expireDate1;
				Encode(rackType, DecodeExpireDate(epxireDateCode), uniqueCode, out code, out expireDate1);

				uint back_rackType;
				DateTime back_expireDate;
				uint back_uniqueCode;

				try
				{
					// Any exception during decoding counts as a failed test.
					Decode(code, out back_rackType, out back_uniqueCode, out back_expireDate);
				}
				catch
				{
					return false;
				}

				// Expiry is compared with actualExpireDate, since Encode has already normalized
				// the day to 1.
				if (rackType != back_rackType || 
					uniqueCode != back_uniqueCode ||
					!back_expireDate.Equals(expireDate1))
				{
					return false;
				}
			}

			return true;
		}
	}

	internal sealed class Base32
	{
		public static char ConvertToChar(uint no)
		{
			uint i = no;
			switch (i)
			{
				case 0: 
					return '2';
				case 1:
					return '3';				
				case 2:
					return '4';
				case 3:
					return '5';
				case 4:
					return '6';
				case 5:
					return '7';
				case 6:
					return '8';
				case 7:
					return '9';
				case 8:
					return 'A';
				case 9:
					return 'B';
				case 10:
					return 'C';
				case 11:
					return 'D';
				case 12:
					return 'E';
				case 13:
					return 'F';
				case 14:
					return 'G';
				case 15:
					return 'H';
				case 16:
					return 'J';
				case 17:
					return 'K';
				case 18:
					return 'L';
				case 19:
					return 'M';
				case 20:
					return 'N';
				case 21:
					return 'P';
				case 22:
					return 'Q';
				case 23:
					return 'R';
				case 24:
					return 'S';
				case 25:
					return 'T';
				case 26:
					return 'U';
				case 27:
					return 'V';
				case 28:
					return 'W';
				case 29:
					return 'X';
				case 30:
					return 'Y';
				case 31:
					return 'Z';
				// Values above 31 throw; Encode reduces each cell modulo 32 before calling.
				default: throw new RackCodeException("Invalid char");
			}
		}

        public static uint ConvertToNo(char ch)
        {
            switch (Char.ToUpper(ch))
            {
                case '2': return 0;
                case '3': return 1;
                case '4': return 2;
                case '5': return 3;
                case '6': return 4;
                case '7': return 5;
                case '8': return 6;
                case '9': return 7;
                case 'A': return 8;
                case 'B': return 9;
                case 'C': return 10;
                case 'D': return 11;
                case 'E': return 12;
                case 'F': return 13;
                case 'G': return 14;
                case 'H': return 15;
                case 'J': return 16;
                case 'K': return 17;
                case 'L': return 18;
                case 'M': return 19;
                case 'N': return 20;
                case 'P': return 21;
                case 'Q': return 22;
                case 'R': return 23;
                case 'S': return 24;
                case 'T': return 25;
                case 'U': return 26;
                case 'V': return 27;
                case 'W': return 28;
                case 'X': return 29;
                case 'Y': return 30;
                case 'Z': return 31;
                default: throw new RackCodeException("Invalid char");
            }
        }

		/// <summary>
		/// Round-trips each of the 32 values through both mappings.
		/// </summary>
		internal static bool Test()
		{
			for (uint i = 0; i < 32; i++)
			{
				if (ConvertToNo(ConvertToChar(i)) != i)
				{
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// Nine 5-bit groups of a code value held in a 3×3 int grid; each operation returns a new
	/// matrix and leaves its operands unchanged.
	/// </summary>
	internal class Matrix
	{
		private const int LAG_SIZE = 5;
		private const int BITMASK_DATA = 0x1F;
	
		public int[,] data = new int[3,3];								// 3x3 matrix

		public Matrix()
		{
		}

		/// <summary>
		/// Unpacks the lowest 45 bits: group 0 (bits 0–4) goes to data[2,2] and group 8 (bits
		/// 40–44) to data[0,0]; higher bits are ignored.
		/// </summary>
		public Matrix(UInt64 dataCode)
		{
			int count = 0;
			for (int y = 2; y >= 0; y--)
			{
				for (int x = 2; x >= 0; x--)
				{
					data[y,x] = (int) (dataCode >> (count*LAG_SIZE)) & BITMASK_DATA;
					count++;
				}
			}
		}

		public  enum CodeMatrix
		{
			encode,		// standard	matrix
			inverse		// Inverted	matrix
		}

		/// <summary>
		/// The two tables are exact integer inverses with determinant 1, so they also invert each
		/// other modulo 32.
		/// </summary>
		public Matrix(CodeMatrix multiplyMatrix)
		{
			switch (multiplyMatrix)
			{
				case CodeMatrix.encode:
					data[0,0]	= 2; data[0,1] =	2; data[0,2] =	1;
					data[1,0]	= 1; data[1,1] =	3; data[1,2] =	1;
					data[2,0]	= 6; data[2,1] =	1; data[2,2] =	2;
					break;
				case CodeMatrix.inverse:
					data[0,0]	=  5; data[0,1] = -3; data[0,2] = -1;
					data[1,0]	=  4; data[1,1] = -2; data[1,2] = -1;
					data[2,0]	=-17; data[2,1] = 10; data[2,2] =  4;
					break;
			}
		}

		/// <summary>
		/// Reverses the dataCode constructor; the result is exact only when every cell is in 0..31.
		/// </summary>
		public UInt64 DataCode()
		{
			UInt64 result = 0;
			int count = 0;
			for (int y = 2; y >= 0; y--)
			{
				for (int x = 2; x >= 0; x--)
				{
					result += ((UInt64)data[y,x]) << (count*LAG_SIZE);
					count++;
				}
			}
			return result;
		}

		/// <summary>
		/// Row-by-column product this × m; the sums can be negative when the inverse table is used.
		/// </summary>
		public Matrix Multiply(Matrix m)
		{
			Matrix result = new Matrix();
			for (int y = 0; y < 3; y++)
			{
				for (int x = 0; x < 3; x++)
				{
					int mtmp = 0;
					for (int z = 0; z < 3; z++)
					{
						mtmp += data[y,z] * m.data[z,x];
					}
					result.data[y,x] = mtmp;
				}
			}
			return result;
		}

		public Matrix Transpose()
		{
			Matrix result = new Matrix();
			for (int y = 0; y < 3; y++)
			{
				for (int x = 0; x < 3; x++)
				{
					result.data[x,y] = data[y,x];
				}
			}
			return result;
		}

		public Matrix Mod(int modulo)
		{
			Matrix result = new Matrix();
			for (int y = 0; y < 3; y++)
			{
				for (int x = 0; x < 3; x++)
				{
					int tmp = data[y,x] % modulo;
					// C# % keeps the dividend's sign, so -5 % 32 is -5 and becomes 27 here;
					// negatives come from the inverse table.
					if (tmp < 0)
					{
						result.data[y,x] = tmp + modulo;
					}
					else
					{
						result.data[y,x] = tmp;
					}

				}
			}
			return result;
		}

		public override string ToString()
		{
			// Rows are separated by semicolons, in the order [0,*], [1,*], [2,*].
			return String.Format("[{0}, {1}, {2} ; {3}, {4}, {5} ; {6}, {7}, {8}]",
				data[0,0], data[0,1], data[0,2], 
				data[1,0], data[1,1], data[1,2],
				data[2,0], data[2,1], data[2,2]);
		}
	}
}
