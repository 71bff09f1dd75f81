/*
 * Builds a new dictionary on each call that maps four display names to effect factories. Keys are
 * case-sensitive, so a name spelled or spaced differently finds nothing.
 */
using System.Collections.Generic;
using SmartControls.Effect;
using SmartControls.Interfaces;

namespace SpeedDial.View.Effect
{
    class EffectDictonaryFactory
    {
        public Dictionary<string, IEffectFactory> Create()
        {
            Dictionary<string, IEffectFactory> factories = new Dictionary<string, IEffectFactory>();
            factories["Slide"] = new SlideEffectFactory();
            factories["NewSlide"] = new NewSlideEffectFactory();
            factories["Cube"] = new CudeEffectFactory();
            factories["Virtual Cube"] = new PseudoCudeEffectFactory();
            return factories;
        }
    }
}
