using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SmartControls.Interfaces;
using SpeedDial.Interfaces;
using SpeedDial.Model.Setting;
using SpeedDial.Model.Storage;

namespace SpeedDial.Shell
{
    /// <summary>
    /// Registers images under keys, writes their files under the THUMBS folders, loads them on
    /// the loader's threads and hands out their drawers. Keys that start with the embed sign name
    /// the launcher's images of the suite's skin (its CubeLauncher folder, the key's name .png).
    /// </summary>
    public class ThumbnalManager : IImageDrawerProvider, IThumbnailRegister
    {
        /// <summary>
        /// Marks of the keys that are no registered file.
        /// </summary>
        public class SmartResourceSigns
        {
            public static string EmbedResourceSign = "@";
            public static string SystemWaterMarkImageKey = "@SystemWaterMark";
        }

        protected ThumbDictonary thumbDictonary = new ThumbDictonary();
        protected Dictionary<string, IDrawer> drawers = new Dictionary<string, IDrawer>();
        protected IDrawerFactory drawerFactory;
        protected ImageLoader imageLoader;
        protected ThumbDictonarySaveExecutor thumbDictonarySaveExecutor;
        protected AutoSaveManager autoSaveManger;

        public event ThumbLoadedHandler ThumbLoaded;

        public ThumbnalManager(IDrawerFactory drawerFactory)
        {
            this.drawerFactory = drawerFactory;
            imageLoader = new ImageLoader(drawerFactory);
            imageLoader.LoadedImage += new ImageLoadedHandler(OnLoadedImage);
            thumbDictonarySaveExecutor = new ThumbDictonarySaveExecutor();
            autoSaveManger = new AutoSaveManager(thumbDictonarySaveExecutor);
        }

        /// <summary>
        /// Runs on a loader thread.
        /// </summary>
        protected void OnLoadedImage(IDrawer drawer, string key)
        {
            lock (drawers)
            {
                drawers[key] = drawer;
            }
            if (ThumbLoaded != null)
            {
                ThumbLoaded(key);
            }
        }

        public void LoadThumbsInf()
        {
            thumbDictonary = SettingsProvider.LoadThumbInf();
        }

        public void SaveThumbInf()
        {
            thumbDictonarySaveExecutor.SetData(thumbDictonary);
        }

        public void LoadDefault()
        {
            thumbDictonary = new ThumbDictonary();
        }

        public void RemoveThumbInfFile()
        {
            SettingsProvider.RemoveThumbInfFile();
        }

        public static bool IsEmbedKey(string key)
        {
            return key.StartsWith(SmartResourceSigns.EmbedResourceSign);
        }

        /// <summary>
        /// Read through a stream: GDI+ opens a file by its name itself, past the path mapping the
        /// "\" paths need.
        /// </summary>
        public static Image LoadImage(string fileName)
        {
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));
        }

        /// <summary>
        /// Scaled to fit targetWidth by targetHeight with its proportions kept.
        /// </summary>
        public Bitmap CreateThumbnal(string fileName, int targetWidth, int targetHeight)
        {
            using (Image image = LoadImage(fileName))
            {
                return CreateThumbnal(image, targetWidth, targetHeight);
            }
        }

        public static Bitmap CreateThumbnal(Image image, int targetWidth, int targetHeight)
        {
            float scale = Math.Min((float)targetWidth / image.Width, (float)targetHeight / image.Height);
            Bitmap thumb = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
            using (Graphics graphics = Graphics.FromImage(thumb))
            {
                graphics.DrawImage(image, 0, 0, thumb.Width, thumb.Height);
            }
            return thumb;
        }

        public string RegisterAvatar(string fileName, bool isLarge)
        {
            using (Image image = LoadImage(fileName))
            {
                return RegisterAvatar(image, isLarge);
            }
        }

        public string RegisterAvatar(Image image, bool isLarge)
        {
            int width = isLarge ? SettingsProvider.getLargeAvatarWidth() : SettingsProvider.getNormalAvatarWidth();
            int height = isLarge ? SettingsProvider.getLargeAvatarHeight() : SettingsProvider.getNormalAvatarHeight();
            using (Bitmap thumb = CreateThumbnal(image, width, height))
            {
                return RegisterImage(thumb, isLarge ? SettingsProvider.LargeThumbFolder : SettingsProvider.NormalThumbFolder);
            }
        }

        /// <summary>
        /// The file itself is the thumbnail, at its own size. Its loading starts at once, so the
        /// tile that takes the key shows it.
        /// </summary>
        public string RegisterAsIs(string fileName)
        {
            return RequestLoadThumb(Register(new ThumbItem(NewKey(), fileName, null, true)));
        }

        public string RegisterAsIs(Image image)
        {
            return RequestLoadThumb(RegisterImage(image, SettingsProvider.LargeThumbFolder));
        }

        protected string RequestLoadThumb(string key)
        {
            RequestLoadThumbs(new string[] { key });
            return key;
        }

        /// <summary>
        /// Kept only while the program runs; alterFileName is loaded when fileName is empty. A
        /// built-in key is its own key.
        /// </summary>
        public string RegisterTempThumb(string fileName, string alterFileName)
        {
            if (!string.IsNullOrEmpty(fileName) && IsEmbedKey(fileName))
            {
                return fileName;
            }
            return Register(new ThumbItem(NewKey(), fileName, alterFileName, false));
        }

        public string RegisterThumb(Image image, bool forceLoad)
        {
            string key = RegisterAvatar(image, true);
            return forceLoad ? RequestLoadThumb(key) : key;
        }

        protected string RegisterImage(Image image, string folder)
        {
            Directory.CreateDirectory(folder);
            string key = NewKey();
            string fileName = folder + key + ".png";
            using (Stream stream = File.Create(fileName))
            {
                image.Save(stream, ImageFormat.Png);
            }
            return Register(new ThumbItem(key, fileName, null, true));
        }

        protected string Register(ThumbItem thumbItem)
        {
            thumbDictonary[thumbItem.Key] = thumbItem;
            if (thumbItem.IsStorable)
            {
                SaveThumbInf();
            }
            return thumbItem.Key;
        }

        protected static string NewKey()
        {
            return Guid.NewGuid().ToString("N");
        }

        public ThumbItem FindThumbInf(string key)
        {
            ThumbItem thumbItem;
            thumbDictonary.TryGetValue(key, out thumbItem);
            return thumbItem;
        }

        /// <summary>
        /// Empty, repeated, loaded and unknown keys are passed over. Built-in images are made at
        /// once and ThumbLoaded is raised for each at once, the others on a loader thread, which
        /// raises ThumbLoaded for each.
        /// </summary>
        public void RequestLoadThumbs(string[] keys)
        {
            List<ThumbItem> request = new List<ThumbItem>();
            foreach (string key in keys)
            {
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }
                if (IsEmbedKey(key))
                {
                    if (GetDrawerByKey(key) != null && ThumbLoaded != null)
                    {
                        ThumbLoaded(key);
                    }
                    continue;
                }
                if (GetLoadedDrawer(key) != null)
                {
                    continue;
                }
                ThumbItem thumbItem = FindThumbInf(key);
                if (thumbItem != null && !request.Contains(thumbItem))
                {
                    request.Add(thumbItem);
                }
            }
            if (request.Count > 0)
            {
                imageLoader.LoadImageRequest(request);
            }
        }

        public void RequestUnLoadThumbs(string[] keys)
        {
            lock (drawers)
            {
                foreach (string key in keys)
                {
                    IDrawer drawer;
                    if (key != null && drawers.TryGetValue(key, out drawer))
                    {
                        drawers.Remove(key);
                        drawer.Dispose();
                    }
                }
            }
        }

        protected IDrawer GetLoadedDrawer(string key)
        {
            IDrawer drawer;
            lock (drawers)
            {
                drawers.TryGetValue(key, out drawer);
            }
            return drawer;
        }

        #region IImageDrawerProvider Members

        /// <summary>
        /// Null until the image has loaded, and for an unknown key. A skin image is made on the
        /// first request.
        /// </summary>
        public IDrawer GetDrawerByKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            IDrawer drawer = GetLoadedDrawer(key);
            if (drawer == null && IsEmbedKey(key))
            {
                string fileName = Path.Combine(SettingsProvider.MivaTroCurrentSkinFolder(), key.Substring(SmartResourceSigns.EmbedResourceSign.Length) + ".png");
                if (File.Exists(fileName))
                {
                    drawer = drawerFactory.CreateDrawer(LoadImage(fileName));
                    lock (drawers)
                    {
                        drawers[key] = drawer;
                    }
                }
            }
            return drawer;
        }

        #endregion
    }
}
