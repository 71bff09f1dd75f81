using System;
using System.Collections.Generic;
using System.Threading;
using SmartControls.Interfaces;
using SpeedDial.Interfaces;
namespace SpeedDial.Shell
{
    /// <summary>
    /// Delegate handler for loading an image
    /// </summary>
    /// <param name="img">IDrawer instance</param>
    /// <param name="key">Thumb item key</param>
    public delegate void ImageLoadedHandler(IDrawer img, string key);

    /// <summary>
    /// the image loader of the MivaTro casheManager
    /// </summary>
    public class ImageLoader
    {
        protected List<string> _loadingItems;
        protected Dictionary<string, Thread> _loadingThreads;
        
        /// <summary>
        /// Event fire when image of thumb is loaded.
        /// </summary>
        public event ImageLoadedHandler LoadedImage;

        /// <summary>
        /// Event fire when all of thumb images are loaded.
        /// </summary>
        public event EventHandler loadCompleted;

        protected LoaderItem loaderItem;
        protected List<LoaderItem> _loaderList;
        private readonly IDrawerFactory drawerFactory;

        /// <summary>
        /// is initialized cashManager instance
        /// </summary>
        /// <param name="drawerFactory"></param>
        public ImageLoader(IDrawerFactory drawerFactory)
        {
            this.drawerFactory = drawerFactory;
            loaderItem = new LoaderItem(this.drawerFactory,OnHandleLoadItem, onHandleLoadComplete);
            _loaderList = new List<LoaderItem>();
        }

        /// <summary>
        /// Called from the loader's worker thread, so LoadedImage subscribers run off the UI thread
        /// and must marshal before touching controls.
        /// </summary>
        protected void OnHandleLoadItem(IDrawer img, string key)
        {
            if (LoadedImage != null)
            {
                LoadedImage(img, key);
            }
        }

        /// <summary>
        /// Also runs on a worker thread. The finished loader is removed before subscribers are
        /// told, so a request made from a handler is not filtered against it.
        /// </summary>
        protected void onHandleLoadComplete(object sender, EventArgs e)
        {
            RemoveLoader(sender as LoaderItem);
            if (loadCompleted != null)
            {
                loadCompleted(this, e);
            }
        }

        /// <summary>
        /// Request image loading
        /// </summary>
        public void LoadImageRequest(List<ThumbItem> requestImageList)
        {
            // Both filters change the caller's list in place. Items some loader is working on
            // right now are dropped first, then items queued in other loaders. If nothing remains,
            // no loader or thread is created.
            ExcludeCurrentLoadingItems(requestImageList);
            ExcludeThumbItemsFromExistLoaders(requestImageList);
            if (requestImageList.Count == 0) return;

            // Each request gets its own loader and thread, so several loaders can run at the same
            // time.
            LoaderItem newLoaderItem = new LoaderItem(drawerFactory, OnHandleLoadItem, onHandleLoadComplete);
            newLoaderItem.ImagePack = requestImageList;

            lock (this)
            {
                _loaderList.Add(newLoaderItem);
            }
            newLoaderItem.LoadAsync();

        }

        protected void ExcludeThumbItemsFromExistLoaders(List<ThumbItem> requestImageList)
        {
            lock (this)
            {
                foreach (LoaderItem loader in _loaderList)
                {
                    loader.RemoveFromLoadingList(requestImageList);
                }
            }
        }

        /// <summary>
        /// Exlude from loading list current loading items.
        /// </summary>
        /// <param name="requestImageList">list of thumbItems</param>
        protected void ExcludeCurrentLoadingItems(List<ThumbItem> requestImageList)
        {
            lock (this)
            {
                foreach (LoaderItem loader in _loaderList)
                {
                    // Remove matches by ThumbItem equality. A loader that has not started yet has
                    // a null current item, which matches nothing here.
                    requestImageList.Remove(loader.CurrentThumbItem);
                }
            }

        }

        private void RemoveLoader(LoaderItem loaderItem)
        {
            lock (this)
            {
                _loaderList.Remove(loaderItem);
            }
        }
        /// <summary>
        /// Cancel loading request
        /// </summary>
        public void CancelLoadRequest()
        {

        }


    }
}
