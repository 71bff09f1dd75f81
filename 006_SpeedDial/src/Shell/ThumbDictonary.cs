/*
 * Dictionary of ThumbItem by key whose Clone copies keys into a new dictionary, sharing the same
 * ThumbItem objects.
 */
using System;
using System.Collections.Generic;

namespace SpeedDial.Shell
{
    public class ThumbDictonary : Dictionary<string, ThumbItem>, ICloneable 
    {
        public object Clone()
        {
            ThumbDictonary result = new ThumbDictonary();
            foreach (string key in Keys)
            {
                result.Add(key, this[key]);
            }
            return result;
        }
    }
}
