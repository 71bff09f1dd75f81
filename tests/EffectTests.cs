/*
 * Checks the transition effects and the animator that drives them, using two solid 120 x 80
 * images: red for the first image and blue for the second. The theory test steps each effect frame
 * by frame and measures how much of each frame is blue. The blue share must start below half,
 * never fall, and end at exactly 1. The fact test wraps an effect in a counter to show that the
 * animator raises its finish event only after Start has returned and the frames have run through
 * the message loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SmartControls.Effect;
using SmartControls.Interfaces;
using Xunit;

namespace Tests
{
    public class EffectTests
    {
        /// <summary>
        /// Makes a bitmap the same size as the control the effects are created for, painted in one
        /// colour.
        /// </summary>
        private static Bitmap Filled(Color color)
        {
            Bitmap bitmap = new Bitmap(120, 80);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        /// <summary>
        /// Loose bounds rather than an exact match with Color.Blue, so pixels the effect blends or
        /// scales still count as the second image.
        /// </summary>
        private static bool IsBlue(Color c) { return c.B > 200 && c.R < 60; }

        /// <summary>
        /// Samples every second pixel in each direction: for 120 x 80 that is 60 x 40 = 2400
        /// points, the same number the divisor gives, so a fully blue frame yields exactly 1.
        /// </summary>
        private static float BlueShare(Bitmap frame)
        {
            int blue = 0;
            for (int x = 0; x < frame.Width; x += 2)
                for (int y = 0; y < frame.Height; y += 2)
                    if (IsBlue(frame.GetPixel(x, y)))
                        blue++;
            return blue / (float)((frame.Width / 2) * (frame.Height / 2));
        }

        /// <summary>
        /// edgeX and edgeY name a pixel on the side the option sets where the second image must
        /// already show in the first frame: x 0 for left-to-right, x 119 for right-to-left, the top
        /// middle for in-to-out and the bottom middle for out-to-in.
        /// </summary>
        [Theory]
        [InlineData("Slide", AnimateOption.LeftToRight, 0, 40)]
        [InlineData("NewSlide", AnimateOption.RightToLeft, 119, 40)]
        [InlineData("Cube", AnimateOption.InToOut, 60, 0)]
        [InlineData("Virtual Cube", AnimateOption.OutToIn, 60, 79)]
        public void FramesGoFromTheFirstImageToTheSecondFromTheSideOfTheOption(string name, AnimateOption option, int edgeX, int edgeY)
        {
            Dictionary<string, IEffectFactory> factories = new Dictionary<string, IEffectFactory>
            {
                { "Slide", new SlideEffectFactory() }, { "NewSlide", new NewSlideEffectFactory() },
                { "Cube", new CudeEffectFactory() }, { "Virtual Cube", new PseudoCudeEffectFactory() }
            };
            // The cast expects each factory to return a TransitionEffect, whose Frame holds the
            // image that NextFrame last drew.
            TransitionEffect effect = (TransitionEffect)factories[name].Create(new Control { Size = new Size(120, 80) });
            effect.Init(Filled(Color.Red), Filled(Color.Blue), option);

            List<float> shares = new List<float>();
            bool firstFrame = true;
            // The 500 cap ends the loop if NextFrame never returns false, and the range check
            // below then fails.
            while (shares.Count < 500 && effect.NextFrame())
            {
                Bitmap frame = (Bitmap)effect.Frame;
                if (firstFrame)
                    Assert.True(IsBlue(frame.GetPixel(edgeX, edgeY)), "the second image comes in at " + edgeX + "," + edgeY);
                firstFrame = false;
                shares.Add(BlueShare(frame));
            }

            Assert.InRange(shares.Count, 4, 100);
            Assert.True(shares[0] < 0.5f, "first frame mostly the first image: " + shares[0]);
            for (int i = 1; i < shares.Count; i++)
                Assert.True(shares[i] >= shares[i - 1], "frame " + i + " goes back: " + string.Join(", ", shares));
            // Exactly 1 means every sampled pixel of the last frame is blue, so the transition
            // ends wholly on the second image.
            Assert.Equal(1f, shares[shares.Count - 1]);
        }

        /// <summary>Counts the frames that the animator asks of the effect it wraps.</summary>
        private class CountingEffect : IEffect
        {
            private readonly IEffect effect;
            public int Frames;
            /// <summary>
            /// Set once the wrapped effect returns false, so the finish handler can tell a finish
            /// after the last frame from an early one.
            /// </summary>
            public bool Exhausted;
            public CountingEffect(IEffect effect) { this.effect = effect; }
            public void Init(Image first, Image second, AnimateOption option) { effect.Init(first, second, option); }
            public bool NextFrame()
            {
                bool drawn = effect.NextFrame();
                if (drawn) Frames++; else Exhausted = true;
                return drawn;
            }
            public void Dispose() { effect.Dispose(); }
        }

        [Fact]
        public void AnimatorRaisesAnimationFinishedAfterStartReturnsAndTheFramesAreDrawn()
        {
            CountingEffect effect = new CountingEffect(new SlideEffectFactory().Create(new Control { Size = new Size(120, 80) }));
            effect.Init(Filled(Color.Red), Filled(Color.Blue), AnimateOption.RightToLeft);
            EffectAnimator animator = new EffectAnimator(15);
            animator.Effect = effect;
            int started = 0, finished = 0, framesAtFinish = -1;
            animator.AnimationStarted += delegate { started++; };
            // A value of -1 marks a finish raised before the effect ran out of frames.
            animator.AnimationFinished += delegate { finished++; framesAtFinish = effect.Exhausted ? effect.Frames : -1; };

            // Start is expected to return with the start event raised and the finish still
            // pending, so the frames are drawn later through the message loop.
            animator.Start();
            Assert.Equal(1, started);
            Assert.Equal(0, finished);

            Stopwatch watch = Stopwatch.StartNew();
            // Pumps the message loop for up to ten seconds so the animator's frames can run; the
            // loop stops as soon as the finish event fires.
            while (finished == 0 && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }

            Assert.Equal(1, finished);
            Assert.True(framesAtFinish > 3, "frames before the finish: " + framesAtFinish);
        }
    }
}
