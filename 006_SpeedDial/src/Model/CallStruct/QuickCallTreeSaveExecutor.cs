/*
 * Keeps the latest quick call tree snapshot and writes it to a file through the base save
 * executor. SetData stores a clone under the lock and calls OnChanged. PrepareDataForSave moves
 * that clone into _currentSavingData and clears _newData, so data set during a write waits for the
 * next save. UpdateData reads _currentSavingData, so it needs PrepareDataForSave first; it backs
 * up the file and then writes it.
 */
namespace SpeedDial.Model.CallStruct
{
    using SpeedDial.Model.Storage;
    using SpeedDial.Properties;

    using MivaTroEnviromentConfig;

    public class QuickCallTreeSaveExecutor : AbstractThreadSaveExecutor
    {
        protected QuickCallTreeSaveInf _newData;
        protected QuickCallTreeSaveInf _currentSavingData;
        protected string fileName;

        public QuickCallTreeSaveExecutor(string fileName)
        {
            this.fileName = fileName;
        }

        public void SetData(QuickCallTreeSaveInf saveInf)
        {
            lock (this)
            {
                _newData = (QuickCallTreeSaveInf)saveInf.Clone();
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
                // A missing file is skipped silently; any other backup error is shown, and the
                // write still goes on.
                FileBacker.MakeBackFile(fileName);
            }
            catch (System.IO.FileNotFoundException) { }
            catch (System.Exception e)
            {
                DialogHelper.ShowDialogException(e, Resources.DebugId);
            }
            QuickCallTreeXMLParser.SaveQuickCallTree(fileName, _currentSavingData.quickCallTree);
        }
    }
}
