/*
 * Looks up an application shell item record by integer key.
 */
using SpeedDial.DataValue;

namespace SpeedDial.Model.ShellCallInf
{
    public interface IShellInfDataSource
    {

        ShellItemInf FindAppInf(int key);
    }
}
