/*
 * Saves shell item information to a single file through the AbstractSaveExecutor cycle. SetData
 * stores a cloned snapshot under the instance lock and marks the data changed. PrepareDataForSave
 * moves that snapshot into the slot UpdateData writes and clears the pending one, so newer SetData
 * calls don't touch the data being written. UnPrepareSave drops the written snapshot afterwards.
 */
namespace SpeedDial.Model.ShellCallInf
{
    using SpeedDial.DataValue;
    using SpeedDial.Model.Storage;
    using SpeedDial.Properties;

    using MivaTroEnviromentConfig;

    public class ShellInfSaveExecutor : AbstractThreadSaveExecutor
    {
        protected ShellSaveInf _newData;
        protected ShellSaveInf _currentSavingData;
        protected string fileName;

        public ShellInfSaveExecutor(string fileName)
        {
            this.fileName = fileName;
        }

        public void SetData(ShellSaveInf saveInf)
        {
            lock (this)
            {
                // Cloning keeps later changes by the caller out of the pending snapshot.
                _newData = (ShellSaveInf)saveInf.Clone();
            }
            OnChanged();
        }

        protected override void PrepareDataForSave()
        {
            lock (this)
            {
                _currentSavingData = _newData;
                _newData = null;
            }
        }

        protected override void UnPrepareSave()
        {
            lock (this)
            {
                _currentSavingData = null;
            }
        }
        protected override void UpdateData()
        {
            try
            {
                // Backs up the existing file first. A missing file is ignored; other errors are
                // shown in a dialog, but the write still goes ahead.
                FileBacker.MakeBackFile(fileName);
            }
            catch (System.IO.FileNotFoundException) { }
            catch (System.Exception e)
            {
                DialogHelper.ShowDialogException(e, Resources.DebugId);
            }
            ShellInfXmlParser.Save(fileName, _currentSavingData.ShellItemInfList, _currentSavingData.GenratorValue);
        }
    }
}
