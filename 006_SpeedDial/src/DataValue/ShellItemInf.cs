/*
 * Holds one shell entry's name, exec path, parameters, image key and id; Clone returns a shallow
 * MemberwiseClone copy.
 */
using System;

namespace SpeedDial.DataValue
{
    public class ShellItemInf : ICloneable
    {
        public string Name;

        public string ExecPath;

        public string ExecParams;

        public string ImageKey;

        public int Id;

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
