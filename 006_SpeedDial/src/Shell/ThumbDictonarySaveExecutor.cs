/*
 * SetData stores the newest ThumbDictonary under a lock on this and calls OnChanged.
 * PrepareDataForSave keeps the Clone result in _currentSavingData, UpdateData passes it to
 * SettingsProvider.SaveThumbInf, and UnPrepareSave drops it.
 */
using SpeedDial.Model.Storage;
using SpeedDial.Model.Setting;

namespace SpeedDial.Shell
{
    public class ThumbDictonarySaveExecutor : AbstractThreadSaveExecutor
    {

        protected ThumbDictonary _newData;     
        protected ThumbDictonary _currentSavingData;

        public ThumbDictonarySaveExecutor()
        {
 
        }

        public void SetData(ThumbDictonary dict)
        {
            lock (this)
            {
                _newData = dict;
            }
            OnChanged();

        }

        protected override void UnPrepareSave()
        {
            _currentSavingData = null;
        }

        protected override void PrepareDataForSave()
        {
            // Needs SetData to have run first, since _newData starts null.
            _currentSavingData = _newData.Clone() as ThumbDictonary; 
        }

        protected override void UpdateData()
        {
            SettingsProvider.SaveThumbInf(_currentSavingData);
        }
    }
}
