using System;
using SpeedDial.Shell.DataValue;

/// <summary>Хранит информацию (вид дерева => план его расположения)
/// о дереве</summary>
namespace SpeedDial.Model.CallStruct
{
    /// <summary>Сумка для передачи информации из модели</summary>
    public class QuickCallTreeSaveInf : ICloneable
    {
        public QuickCallTree quickCallTree;

        public QuickCallTreeSaveInf(QuickCallTree quickCallTree)
        {
            this.quickCallTree = quickCallTree;
        }

        public object Clone()
        {
            // The tree is cloned so a saved snapshot is not changed by later edits to the live
            // tree.
            return new QuickCallTreeSaveInf((QuickCallTree)quickCallTree.Clone());
        }
    }
}
