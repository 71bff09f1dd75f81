/*
 * Font description with value equality over family name, style and size, plus a shared Empty
 * instance whose null family and size of -1 mark an unset font.
 */
using System;
using System.Drawing;
namespace SpeedDial.DataValue
{
    /// <summary>
    /// Contant font's characteristics
    /// </summary>
    public class FontInfo : ICloneable
    {
        // familyName Value Empty
        public string FamilyName;
        // size default Empty
        public float Size =-1;
        public FontStyle FontStyle;
        public static readonly FontInfo Empty = new FontInfo();
        /// <summary>
        /// True when all three fields match Empty: null family, size -1 and the default style.
        /// </summary>
        public bool IsEmpty
        { get{ return Equals(FontInfo.Empty);}}
        #region ICloneable Members

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
        public void AssignTo(FontInfo fontInfo)
        {
            FamilyName = fontInfo.FamilyName;
            FontStyle = fontInfo.FontStyle;
            Size = fontInfo.Size;
        }
        public override bool Equals(object obj)
        {
            FontInfo fontInf = obj as FontInfo;
            // Arguments that are not a FontInfo fall back to reference equality.
            if( fontInf == null ) return base.Equals (obj);
            return (FamilyName == fontInf.FamilyName && FontStyle == fontInf.FontStyle && Size == fontInf.Size);
        }
    }
}
