/*
 * Declares shared enums for image placement, text and image visibility and horizontal and vertical
 * docking, plus two callback delegates, one parameterless and one taking a SmartCellItem.
 */
using SpeedDial;
using SpeedDial.Interfaces;

namespace SpeedDial.Controls
{
public enum ImagePosition 
{
    Center,
    Streich,
    
}
}

namespace SpeedDial.DataValue
{
    public enum ShowingTextOption
    {
        DontShowAlways,
        ShowAlways,
        ImageDisableText,
        Parent
    }

    public enum ShowingImageOption
    {
        DontShowAlways,
        Show,
        Parent,
    }

    public enum DockHorizontal
    {
        Left,Center,Right
    }

    public enum DockVertical
    {
        Top, Center,Bottom
    }

    public delegate void SimpleHandler();
    public delegate void SmartCellItemChangedHandler(SmartCellItem target);
}
