/*
 * Lists reading positions in a nested structure: root, items, single item, name and path.
 */
using SpeedDial.DataValue;

namespace SpeedDial.Model.ShellCallInf
{
    enum ReadLocation { inRoot, inItems, inItem,inName,inPath }	

}
