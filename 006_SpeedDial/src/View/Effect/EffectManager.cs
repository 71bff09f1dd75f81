/*
 * Plays a transition effect between two images on a target control, using effect factories looked
 * up by string id. Setting SelectedEffectId only records the id, and the effect is built on first
 * read of SelectedEffect, which InitEffect performs. The expected order is: set the id, call
 * InitEffect, then Start. The animator's start and finish events are re-raised to this class's
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SmartControls;
using SmartControls.Effect;
using SmartControls.Interfaces;

namespace SpeedDial.View.Effect
{
    public class EffectManager
    {
        protected Control destControl;
        protected EffectAnimator effectAnimator;
        string selectedEffectId;

        SmartControls.Interfaces.IEffect selectedEffect;

        protected Dictionary<string, IEffectFactory> effectDict;

        public EffectManager(Control destControl)
        {
            this.destControl = destControl;
            CreateEffectDictonary();
            // One animator is created here and reused for every effect; InitEffect only replaces
            // its Effect.
            effectAnimator = new EffectAnimator(15);
            effectAnimator.AnimationStarted += new EventHandler(OnAnimationStarted);
            effectAnimator.AnimationFinished += new EventHandler(OnAnimationFinished);
        }

        private void CreateEffectDictonary()
        {
            EffectDictonaryFactory dictonaryFactory = new EffectDictonaryFactory();
            effectDict = dictonaryFactory.Create();
        }

        event EventHandler _AnimationStarted;
        public event EventHandler AnimationStarted
        {
            add { _AnimationStarted += value; }
            remove { _AnimationStarted -= value; }
        }

        event EventHandler _AnimationFinished;
        public event EventHandler AnimationFinished
        {
            add { _AnimationFinished += value; }
            remove { _AnimationFinished -= value; }
        }

        protected void OnAnimationStarted(object sender, EventArgs e)
        {
            if (_AnimationStarted != null)
            {
                // The sender is passed through unchanged, so subscribers receive the animator as
                // sender, not this manager.
                _AnimationStarted(sender, e);
            }
        }

        protected void OnAnimationFinished(object sender, EventArgs e)
        {
            if (_AnimationFinished != null)
            {
                _AnimationFinished(sender, e);
            }
        }

        protected IEffect SelectedEffect
        {
            get 
            {
                // Builds the effect only when no instance exists and an id is set. With no id ever
                // set this returns null, and InitEffect then fails on effect.Init. An id that has
                // no factory in the dictionary throws KeyNotFoundException.
                if (!SelectedEffectHasCreated()
                    && EffectHasSelected())
                {
                    IEffectFactory factory = effectDict[selectedEffectId];
                    selectedEffect = factory.Create(destControl);
                }

                return selectedEffect;
            }
            set { selectedEffect = value; }
        }

        bool EffectHasSelected()
        {
            return !String.IsNullOrEmpty(selectedEffectId);
        }

        bool SelectedEffectHasCreated()
        {
            return (selectedEffect != null);
        }
        
        public void InitEffect(Image fisrtImage,
            Image secondImage,
            AnimateOption animOtion)
        {
            IEffect effect = SelectedEffect;
            effect.Init(fisrtImage, secondImage, animOtion);
            effectAnimator.Effect = effect;
        }

        public void Start()
        {
            effectAnimator.Start();
        }

        public void Stop()
        {
            effectAnimator.Stop();
        }

        public string SelectedEffectId
        {
            get { return selectedEffectId; }
            set 
            {
                // Assigning the current id again does nothing, so the running animation and effect
                // are kept. A new id stops the animator before disposing the old effect, then
                // clears the instance so the next read builds one from the new factory.
                if (SelectedEffectId != value)
                {
                    Stop();
                    if (selectedEffect != null)
                    {
                        selectedEffect.Dispose();
                        selectedEffect = null;
                    }

                    selectedEffectId = value;
                }
            }
        }

        public string[] GetEffectIds()
        {
            // Copies the factory ids into a new array, in the dictionary's enumeration order, so
            // callers can list effects without holding the dictionary.
            string[] effectIds = new string[effectDict.Keys.Count];
            int i = 0;
            foreach (string key in effectDict.Keys)
            {
                effectIds[i++] = key;
            }

            return effectIds;
        }
    }
}
