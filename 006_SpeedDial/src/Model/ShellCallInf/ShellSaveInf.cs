/*
 * Pairs a ShellItemInfList with an int GenratorValue so that both are passed on together. Clone
 * builds a new ShellSaveInf from the list's own Clone result and the same GenratorValue.
 */
using System;
using SpeedDial.DataValue;
using SpeedDial.Shell;
using System.Xml.Serialization;
using SpeedDial.Model.CallStruct;

namespace SpeedDial.Model.ShellCallInf
{
    /// <summary>Bаписывает информацию о данных(вложенных элементах) RootShell</summary>
    public class ShellSaveInf : ICloneable
    {
        public ShellItemInfList ShellItemInfList;

        public int GenratorValue;

        public ShellSaveInf(ShellItemInfList shellItemInfList, int genratorValue)
        {
            ShellItemInfList = shellItemInfList;

            GenratorValue = genratorValue;
        }

        public object Clone()
        {
            return new ShellSaveInf((ShellItemInfList)ShellItemInfList.Clone(), GenratorValue);
        }
    }
}
