/*
 * Builds a GridViewForm for the given viewer. The preload flag is fixed when the creator is
 * constructed, so every form it creates gets the same flag.
 */
using System.Windows.Forms;
using SpeedDial;
using SpeedDial.View;

namespace SpeedDial
{
    public class ReflectorCreator : IReflectorCreator
    {
        protected bool reflectorMustBeJustPreload;
        public ReflectorCreator(bool reflectorMustBeJustPreload)
        {
            this.reflectorMustBeJustPreload = reflectorMustBeJustPreload;
        }

        public Form CreateReflector(IContactViewer view)
        {
         return new GridViewForm(view, reflectorMustBeJustPreload);
        }
    }
}
