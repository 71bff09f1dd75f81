/*
 * Holds a grid position (X, Y) and, in SubMaxX and SubMaxY, the column and row counts for children
 * placed under it, with -1 meaning unset. Clone makes a shallow field copy, and EqualPositon
 * compares only X and Y.
 */
using System;

namespace SpeedDial.DataValue
{
    public class PlanarInfo:ICloneable
    {
        public int X;

        public int Y;

        /// <summary>
        /// The shell's SetCurrentPlanarContransts overwrites this and compares the new count with
        /// the old -1.
        /// </summary>
        public int SubMaxX = -1;

        public int SubMaxY =-1;


        public PlanarInfo()
        {
            this.X = -1;
            this.Y = -1;
        }

        public PlanarInfo(int x, int y)
        {
            this.X = x;
            this.Y = y;

           
        }

        #region ICloneable メンバ

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            
            return base.Equals(obj);
        }

        /// <summary>
        /// A null argument returns false; the Sub limits are ignored.
        /// </summary>
        public bool EqualPositon(PlanarInfo plnInfo)
        {

            if (plnInfo == null)
            {
                return false;
            }

            return (plnInfo.X == this.X && plnInfo.Y == this.Y);

        }

        #endregion
    }
}
