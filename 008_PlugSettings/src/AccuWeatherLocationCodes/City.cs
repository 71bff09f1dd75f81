/*
 * Holds a city's name and code as given to the constructor; both stay writable through their
 * setters.
 */
using System;

namespace AccuWeatherLocationCodes
{
    public class City
    {
        public City(string name, string code)
        {
            this.Name = name;
            this.Code = code;
        }

        private string _name;
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        private string _code;
        public string Code
        {
            set { _code = value; }
            get { return _code; }
        }
    }
}
