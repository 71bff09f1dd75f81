/*
 * Loads thumbnail drawers for a list of ThumbItems one at a time, on a lowest-priority thread
 * started by LoadAsync. It reports each drawer it creates through the image callback together with
 * the item's key, then calls the completion callback with itself as sender. ImageLoader uses that
 * sender to drop the loader. CurrentThumbItem exposes the item in progress so that new requests
 * can skip it.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using SmartControls.Interfaces;
using SpeedDial.Interfaces;

namespace SpeedDial.Shell
{
    public class LoaderItem
    {
        public string Key;

        private List<ThumbItem> _imagePack;
        private bool isLoading;
        private ThumbItem _currentThumbItem;

        public ThumbItem CurrentThumbItem
        {
            get { return _currentThumbItem; }
        }

        private Thread _currentThread;

        protected Thread CurrentThread
        {
            get { return _currentThread; }
        }

        public bool IsLoading
        {
            get { return isLoading; }
        }

        public List<ThumbItem> ImagePack
        {
            get { return _imagePack; }
            set { _imagePack = value; }
        }

        protected ImageLoadedHandler imageLoadedHandler;
        protected EventHandler loadCompletedHandler;
        protected IDrawerFactory drawerFactory;

        public LoaderItem(IDrawerFactory drawerFactory, ImageLoadedHandler imageLoadedHandler, EventHandler loadCompletedHandler)
        {
            this.drawerFactory = drawerFactory;
            this.imageLoadedHandler = imageLoadedHandler;
            this.loadCompletedHandler = loadCompletedHandler;
        }

        public void Load()
        {
            isLoading = true;
            IDrawer drawer;
            // ImagePack must be set before Load runs; under LoadAsync, both callbacks run on the
            // loader thread, not the UI thread.
            foreach (ThumbItem item in ImagePack)
            {
                _currentThumbItem = item;
                // An exception for one item is caught and ignored, so a failing file skips only
                // that item and the loop goes on.
                try
                {
                    drawer = null;
                    // A non-empty ThumbFile decides the source: if that file is missing nothing
                    // loads, and AlterThumbFile is tried only when ThumbFile is null or empty.
                    if (!string.IsNullOrEmpty(item.ThumbFile))
                    {
                        if (File.Exists(item.ThumbFile))
                        {
                            drawer = drawerFactory.CreateDrawer(item.ThumbFile);
                        }
                    }
                    else if (!string.IsNullOrEmpty(item.AlterThumbFile) &&  File.Exists(item.AlterThumbFile))
                    {
                        drawer = drawerFactory.CreateDrawer(item.AlterThumbFile);
                    }
                    if (drawer != null)
                    {
                        imageLoadedHandler(drawer, item.Key);
                    }
                }
                catch (Exception)
                {
                }
            }
            isLoading = false;
            // Called even when no item loaded.
            loadCompletedHandler(this, new EventArgs());
        }

        public void LoadAsync()
        {
            _currentThread = new Thread(new ThreadStart(Load));
            _currentThread.Priority = ThreadPriority.Lowest;
            _currentThread.Start();
        }

        /// <summary>
        /// Drops from list the items this loader already holds; ImagePack, which the loader
        /// thread walks, is left as it is.
        /// </summary>
        public void RemoveFromLoadingList(List<ThumbItem> list)
        {
            lock (this)
            {
                // Walks backwards so that RemoveAt does not shift the indexes still to be visited;
                // items are matched by Key, not by reference.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (ImagePack.Exists(delegate(ThumbItem item) { return item.Key == list[i].Key; }))
                    {
                        list.RemoveAt(i);
                    }
                }
            }
        }
    }
}
