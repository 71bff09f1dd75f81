/*
 * Holds a named, numbered state and its list of City objects. AddCity builds and appends cities,
 * and FindCityByName searches that same list in insertion order.
 */
using System;
using System.Collections.Generic;

namespace AccuWeatherLocationCodes
{
    public class State
    {
        public State(string name, UInt16 id)
        {
            this.Name = name;
            this.ID = id;
        }

        private UInt16 _id;
        public UInt16 ID
        {
            set { _id = value; }
            get { return _id; }
        }
        private string _name;
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        private List<City> _cities = new List<City>();
        /// <summary>
        /// Exposes the same list AddCity fills, so callers can change it directly.
        /// </summary>
        public List<City> Cities { get { return _cities; } }

        /// <summary>
        /// Duplicate names are not checked, so the same name can be added twice.
        /// </summary>
        public City AddCity(string name, string code)
        {
            City city = new City(name, code);
            _cities.Add(city);
            return city;
        }

        public City FindCityByName(string name)
        {
            foreach (City city in _cities)
            {
                // Case-sensitive exact match; the first city added wins among duplicates, and null
                // means no match.
                if (city.Name == name)
                    return city;
            }
            return null;
        }
    }
}
