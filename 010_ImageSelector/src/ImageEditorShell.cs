/*
 * Wraps the picture selector and its main form behind IImageEditor. Exec sets the output size and
 * loads a picture, either from a picker dialog or from the caller. It then shows the form modally
 * and returns the cropped, scaled result only when the form closes with DialogResult.Yes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;

namespace Image_Selector
{
    public class ImageEditorShell : Image_Selector.Interface.IImageEditor, IDisposable
    {
        private MainForm mainForm;
        private Selector selector;
        
        /// <summary>
        /// Для отладки.
        /// </summary>
        static void Main()
        {
            // Debug entry point: with no source image, Exec opens the picture dialog and asks for
            // a result fitting 250 by 250.
            new ImageEditorShell().Exec(250, 250);
        }
        
        #region Implement

        public ImageEditorShell()
        {
            selector = new Selector();
            // The form gets the same Selector instance, so both work on one picture state.
            mainForm = new MainForm(selector);
        }
        public void Dispose()
        {         
            mainForm.Dispose();
            selector.Dispose();
        }
        public Image Exec(int targetWidht, int targetHeight,Image sourceImage)
        {
            
            selector.setTagetSize(targetWidht, targetHeight);
            // A caller's image goes to SetImage, which copies it and then disposes it, so the
            // caller must not use sourceImage afterwards.
            if (sourceImage == null)
                selector.LoadImage();
            else
                selector.SetImage((Bitmap)sourceImage);
            mainForm.ShowDialog();
            // Yes is set by Selector.Prew once the preview is accepted; any other close returns
            // null.
            if (mainForm.DialogResult == DialogResult.Yes)
            {
                // The picture is the caller's from here on: Dispose leaves it alone.
                Image result = selector.img;
                selector.img = null;
                return result;
            }
            else
                return null;
        }
        public Image Exec(int targetWidht, int targetHeight)
        {
            return Exec(targetWidht, targetHeight, null);
        }
        #endregion
    }
}
namespace Image_Selector.Interface
{
    public interface IImageEditor : IDisposable
    {
        Image Exec(int targetWidht, int targetHeight,Image sourceImage);
        Image Exec(int targetWidht, int targetHeight);
    }
    public interface IImageEditorFactory
    {
        IImageEditor CreateImageEditor();
    }
}
