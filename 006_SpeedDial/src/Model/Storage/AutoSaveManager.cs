namespace SpeedDial.Model.Storage
{ 
    /// <summary>
    /// Saves as soon as the executor reports a change. After each save it checks again for changes
    /// that arrived in the meantime.
    /// </summary>
    public class AutoSaveManager
    {
        protected ISaveExecutor saveExecutor;
        protected bool _enable;

        public AutoSaveManager(ISaveExecutor saveExecutor)
        {
            this.saveExecutor = saveExecutor;
            this.saveExecutor.Saved += OnSavedHandler;
            this.saveExecutor.Changed += OnChangedHandler;
            // Setting Enable here runs a check at once, so changes already pending are saved
            // immediately.
            Enable = true;

        }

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
            if (!Enable) return;
            CheckUpdate();
        }

        private void CheckUpdate()
        {
            // A change raised during a save is skipped by OnChangedHandler. This check, run after
            // Saved, picks it up through HasChanged.
            if (saveExecutor.HasChanged && !saveExecutor.IsSaving)
            {
                saveExecutor.Save();
            }
        }

        protected void OnChangedHandler()
        {
            if (!Enable) return;
            if (!saveExecutor.IsSaving) saveExecutor.Save();
        }
    }
}
