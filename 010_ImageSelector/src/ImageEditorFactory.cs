using Image_Selector.Interface;

namespace Image_Selector
{
    /// <summary>
    /// Makes the picture frame editor; the caller disposes what it gets.
    /// </summary>
    public class ImageEditorFactory : IImageEditorFactory
    {
        public IImageEditor CreateImageEditor()
        {
            return new ImageEditorShell();
        }
    }
}
