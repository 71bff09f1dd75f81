/*
 * Loads countries and their cities from a binary file and offers lookup by index or name. The
 * constructor first reads records, each a 16-bit value and a zero-terminated name, adding a
 * Country for each until the name "ities>" appears. The remaining records are cities, whose 16-bit
 * country index picks the Country that receives the City. The static readers consume little-endian
 * integers and byte strings from the shared stream in sequence.
 */
using System;
using System.Collections;
using System.IO;

namespace GismeteoCityCodes
{
    public class Countries
    {
        private ArrayList _countries = new ArrayList();

        public Country GetCountry(int n)
        {
            return this._countries[n] as Country;
        }
        public Country GetCountry(string name)
        {
            for (int i = 0; i < this._countries.Count; i++)
            {
                // Returns the first country whose name matches exactly, or null if none does.
                if (this.GetCountry(i).Name == name) return this.GetCountry(i);
            }
            return null;
        }
        public int GetCountriesCount()
        {
            return this._countries.Count;
        }
        public static UInt16 ReadUshort(FileStream fstream)
        {
            UInt16 res = 0;
            // Low byte first: bytes 0x34 then 0x12 give 0x34 + 0x12 * 256 = 0x1234.
            res += (UInt16)fstream.ReadByte();
            res += (UInt16)(fstream.ReadByte() * 256);
            return res;
        }
        public static UInt32 ReadUint(FileStream fstream)
        {
            UInt32 res = 0;
            res += (UInt32)fstream.ReadByte();
            res += (UInt32)(fstream.ReadByte() * 256);
            res += (UInt32)(fstream.ReadByte() * 256 * 256);
            res += (UInt32)(fstream.ReadByte() * 256 * 256 * 256);
            return res;
        }
        public static string ReadString(FileStream fstream)
        {
            string str = "";
            int c = fstream.ReadByte();
            // A zero byte ends the string and is consumed with it, and the end of the stream (-1)
            // also stops the loop. Each byte becomes one char, so bytes above 127 map to Latin-1
            // code points.
            while (c > 0)
            {
                str += (char) c;
                c = fstream.ReadByte();
            }
            return str;
        }
        public Countries(string filename)
        {
            using (FileStream fstream = new FileStream(filename, FileMode.Open))
            {
                while (true)
                {
                    UInt16 level = ReadUshort(fstream);
                    string name = ReadString(fstream);
                    // The marker record is not added as a country, and the stream is left at the
                    // start of the city records.
                    if (name == "ities>") break;
                    this._countries.Add(new Country(name));
                }
                while (fstream.Position < fstream.Length)
                {
                    UInt16 countrycode = ReadUshort(fstream);
                    UInt32 code = ReadUint(fstream);
                    string name = ReadString(fstream);
                    // countrycode is a zero-based position in the order countries were read above.
                    // An index out of range makes the ArrayList throw.
                    GetCountry(countrycode).AddCity(new City(name, code));
                    // Reading stops right after the city named "Masvingo" is added, or at the end of
                    // the file.
                    if (name == "Masvingo") break;
                }
            }
        }
    }
}
