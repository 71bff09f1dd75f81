/*
 * Saves through an ISaveExecutor as soon as it reports a change, but only while enabled. A change
 * starts Save unless a save is already running. After each save, and whenever Enable is set to
 * true, CheckUpdate saves again if changes remain, which picks up changes skipped while a save was
 * running.
 */
namespace SpeedDial.Model.Storage
{
    public class AutoSaveManager
    {

        protected ISaveExecutor saveExecutor;
        public AutoSaveManager(ISaveExecutor saveExecutor)
        {
            this.saveExecutor = saveExecutor;
            this.saveExecutor.Saved += new SavedHandler(OnSavedHandler);
            this.saveExecutor.Changed += new ChangedHandler(OnChangedHandler);
            // Setting Enable to true here also runs CheckUpdate, which saves at once if the
            // executor already has changes.
            Enable = true;
        }

        protected bool _enable;
        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                if (value)
                {
                    CheckUpdate();
                }
            }
        }

        protected void OnSavedHandler()
        {
            if (!Enable)
            {
                return;
            }
            CheckUpdate();
        }

        void CheckUpdate()
        {
            if (saveExecutor.HasChanged &&
                !saveExecutor.IsSaving)
            {
                saveExecutor.Save();
            }
        }

        protected void OnChangedHandler()
        {
            if (!Enable)
            {
                return;
            }
            if (!saveExecutor.IsSaving)
            {
                saveExecutor.Save();
            }
        }

     
    }
}
