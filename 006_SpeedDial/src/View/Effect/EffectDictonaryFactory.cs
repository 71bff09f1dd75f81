using System.Collections.Generic;
using SmartControls.Interfaces;
using SmartControls.Effect;

namespace SpeedDial.View.Effect
{
    class EffectDictonaryFactory
    {
        public Dictionary<string, IEffectFactory> Create()
        {
            // A new dictionary is built on each call. Keys are effect names, and the indexer
            // replaces a repeated key instead of throwing.
            Dictionary<string, IEffectFactory> dict = new Dictionary<string, IEffectFactory>();

            dict["Slide"] = new SlideEffectFactory();               
            dict["NewSlide"] = new NewSlideEffectFactory();
            dict["Cube"] = new CudeEffectFactory();
            dict["Virtual Cube"] = new PseudoCudeEffectFactory();
            return dict;                          
        }
    }
}
