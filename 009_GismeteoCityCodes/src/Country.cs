/*
 * Holds a country name and the cities added to it, kept in insertion order, with lookup by
 * position or by exact name.
 */
using System.Collections;

namespace GismeteoCityCodes
{
    public class Country
    {
        public Country(string  name)
        {
            this.Name = name;
        }

        private string _name;
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        private ArrayList _cities = new ArrayList();
        public void AddCity(City city)
        {
            this._cities.Add(city);
        }
        public int GetCitiesCount()
        {
            return this._cities.Count;
        }
        public City GetCity(int n)
        {
            // AddCity only accepts City, so the cast always succeeds for a valid index.
            return this._cities[n] as City;
        }
        public City GetCity(string name)
        {
            for (int i = 0; i < this._cities.Count; i++)
            { 
            // This is a linear search, so when names repeat, only the first matching city is ever
            // returned.
            if(this.GetCity(i).Name == name) return this.GetCity(i);
            }
            return null;
        }
    }
}
