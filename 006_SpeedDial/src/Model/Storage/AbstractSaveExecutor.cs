/*
 * Base save cycle for savers that track whether their data has changed. Subclasses call OnChanged
 * when data changes. Save does nothing unless something changed; otherwise it marks itself saving,
 * clears the changed flag, and runs PrepareDataForSave, UpdateData and the Saved notification
 * before UnPrepareSave. The flags are guarded by lock(this), and the Synchronized event accessors
 * lock the same instance. Changed and Saved handlers run synchronously on the thread that raises
 * them.
 */
using System;
using SpeedDial.Controls;
using MivaTroEnviromentConfig;
using SpeedDial.Properties;

namespace SpeedDial.Model.Storage
{
    /// <summary>
    /// Base Abstract implamantetion for ISaveExecutor
    /// </summary>
    public abstract class AbstractSaveExecutor : ISaveExecutor
    {
        #region Changed Events
        private event ChangedHandler _Changed;
        public event ChangedHandler Changed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _Changed += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _Changed -= value; }
        }
        #endregion

        #region Saved Events
        private event SavedHandler _Saved;
        public event SavedHandler Saved
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _Saved += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _Saved -= value; }
        }
        #endregion

        /// <summary>
        ///  has changed state
        /// </summary>
        protected bool _hasChanged;
        /// <summary>
        /// saving state
        /// </summary>
        protected bool _isSaving;



        #region required override mothods
        protected abstract void UnPrepareSave();

        protected abstract void PrepareDataForSave();

        /// <summary>
        /// Save data and update sorce 
        /// </summary>
        protected abstract void UpdateData();
        #endregion

        public AbstractSaveExecutor()
        {

        }

        protected void OnChanged()
        {
            lock (this)
            {
                _hasChanged = true;
            }
            // Raised after the flag is set, so a Changed handler already sees HasChanged as true.
            NotifChanged();
        }

        protected void OnSaved()
        {
            lock (this)
            {
                _isSaving = false;
            }
            NotifSaved();
        }

        protected void NotifSaved()
        {
            if (_Saved != null)
            {
                _Saved();
            }
        }

        protected void NotifChanged()
        {
            if (_Changed != null)
            {
                _Changed();
            }
        }

        public bool HasChanged { get { return _hasChanged; } }
        public bool IsSaving { get { return _isSaving; } }

        protected void checkStateForStartSave()
        {
            // A save already in progress makes a second call throw a plain Exception.
            if (IsSaving) throw new Exception("Error on Save");
        }

        /// <summary>
        /// Prepare data for save
        /// </summary>
        protected virtual void PrepareSave()
        {
            PrepareDataForSave();
        }
        /// <summary>
        /// save data
        /// </summary>
        public virtual void Save()
        {

            if (!HasChanged) return;
            checkStateForStartSave();
            lock (this)
            {
                _isSaving = true;
            }


            lock (this)
            {
                // Cleared before writing, so an OnChanged that arrives during UpdateData sets it
                // again and the next Save picks up the newer data.
                _hasChanged = false;
            }

            try
            {
                PrepareSave();

                UpdateData();

                try
                {
                    // Exceptions from Saved handlers are caught here and do not count as a failed
                    // save; the changed flag stays cleared.
                    OnSaved();
                }
                catch (Exception exception)
                {
                    lock (this)
                    {
                        _isSaving = false;
                    }
                    OnBrokeNotifSaved(exception);
                }
            }
            catch (Exception exception)
            {
                // If preparing or the write fails, the data counts as unsaved again so the next
                // Save retries. The exception is not rethrown.
                lock (this)
                {
                    _isSaving = false;
                    _hasChanged = true;
                }
                OnBrokeSave(exception);
            }

            // Reached after a success and after a caught failure alike, but not on the early
            // return when nothing changed.
            UnPrepareSave();
        }

        private void OnBrokeSave(Exception e)
        {
        }

        private void OnBrokeNotifSaved(Exception e)
        {
        }


    }
    public abstract class AbstractThreadSaveExecutor : AbstractSaveExecutor
    {
        /// <summary>
        /// Goes through ThreadStartPoint, which runs the base cycle on the calling thread.
        /// </summary>
        public override void Save()
        {
            ThreadStartPoint();
        }

        private void ThreadStartPoint()
        {
            base.Save();
        }
    }
}
