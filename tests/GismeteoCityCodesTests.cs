/*
 * Builds a small binary city-code file and checks that Countries parses it. The file holds country
 * records, then a marker, then city records that point back to countries by position.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using GismeteoCityCodes;
using Xunit;

namespace Tests
{
    public class GismeteoCityCodesTests
    {
        /// <summary>
        /// Country record: a two-byte little-endian number, then the name in ASCII ending in a zero
        /// byte.
        /// </summary>
        private static void Record(List<byte> data, ushort number, string name)
        {
            data.Add((byte)number);
            data.Add((byte)(number >> 8));
            data.AddRange(Encoding.ASCII.GetBytes(name));
            data.Add(0);
        }

        /// <summary>
        /// City record: a two-byte country position, then the code as four bytes in the machine's
        /// byte order from BitConverter, then a zero-terminated ASCII name.
        /// </summary>
        private static void City(List<byte> data, ushort country, uint code, string name)
        {
            data.Add((byte)country);
            data.Add((byte)(country >> 8));
            data.AddRange(System.BitConverter.GetBytes(code));
            data.AddRange(Encoding.ASCII.GetBytes(name));
            data.Add(0);
        }

        [Fact]
        public void CountriesReadsTheFileAndGivesACityCode()
        {
            List<byte> data = new List<byte>();
            Record(data, 1, "Norway");
            Record(data, 1, "Zimbabwe");
            data.AddRange(Encoding.ASCII.GetBytes("<cities>\0"));
            City(data, 0, 1234, "Oslo");
            City(data, 1, 98765, "Harare");
            City(data, 1, 42, "Masvingo");
            City(data, 0, 7, "Bergen");
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, data.ToArray());

            Countries countries = new Countries(file);

            Assert.Equal(2, countries.GetCountriesCount());
            // Both countries carry number 1, yet country 0 is Norway and country 1 is Zimbabwe, so
            // cities refer to countries by their order in the file. Codes come back padded to five
            // digits: 1234 as 01234 and 42 as 00042.
            Assert.Equal("01234", countries.GetCountry("Norway").GetCity("Oslo").Code);
            Assert.Equal("00042", countries.GetCountry("Zimbabwe").GetCity("Masvingo").Code);
            // Bergen names country 0 but comes after Zimbabwe's cities, and it is expected not to
            // be found under Norway.
            Assert.Null(countries.GetCountry("Norway").GetCity("Bergen"));
            Assert.Null(countries.GetCountry("Chile"));
        }
    }
}
