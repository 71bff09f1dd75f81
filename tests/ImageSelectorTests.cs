using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Image_Selector;
using SmartControls;
using Xunit;

namespace Tests
{
    public class ImageSelectorTests
    {
        /// <summary>
        /// Runs the editor on src. While its windows are up, a tick posts the next step for the
        /// window on top (posted, as a step may open a modal window and the timer waits for its
        /// handler); when the steps are done, a window still up is cancelled.
        /// </summary>
        private static Image Edit(int targetW, int targetH, Bitmap src, params Action<Form>[] steps)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            bool posted = false;
            using (ImageEditorShell shell = new ImageEditorShell())
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top == null || posted)
                        return;
                    Action<Form> step = queue.Count > 0 ? queue.Dequeue() : form => form.DialogResult = DialogResult.Cancel;
                    posted = true;
                    top.BeginInvoke((MethodInvoker)delegate { posted = false; step(top); });
                };
                timer.Start();
                return shell.Exec(targetW, targetH, src);
            }
        }

        private static void Click(Form form, string text)
        {
            Stack<Menu> menus = new Stack<Menu>(new Menu[] { form.Menu });
            while (menus.Count > 0)
                foreach (MenuItem item in menus.Pop().MenuItems)
                {
                    if (item.Text == text)
                    {
                        item.PerformClick();
                        return;
                    }
                    menus.Push(item);
                }
            throw new ArgumentException("no menu item " + text);
        }

        private static void Mouse(Control control, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>Drags a frame over the picture's pixels (x1, y1) to (x2, y2), at zoom 1.</summary>
        private static Action<Form> Frame(int x1, int y1, int x2, int y2)
        {
            return delegate(Form form)
            {
                SmartBox box = form.Controls.OfType<SmartBox>().Single();
                int dx = (box.Width - 200) / 2, dy = (box.Height - 100) / 2;
                Mouse(box, "OnMouseDown", dx + x1, dy + y1);
                Mouse(box, "OnMouseMove", dx + (x1 + x2) / 2, dy + (y1 + y2) / 2);
                Mouse(box, "OnMouseMove", dx + x2, dy + y2);
                Mouse(box, "OnMouseUp", dx + x2, dy + y2);
            };
        }

        /// <summary>200 x 100: the left half red, the right half blue.</summary>
        private static Bitmap Halves()
        {
            Bitmap bitmap = new Bitmap(200, 100);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 0, 0, 100, 100);
            }
            return bitmap;
        }

        private static void AssertColor(Color expected, Color actual)
        {
            Assert.Equal(expected.ToArgb(), actual.ToArgb());
        }

        [Fact]
        public void OkInThePreviewGivesTheFramedPictureScaledIntoTheTargetWithItsAspect()
        {
            Image result = Edit(120, 120, Halves(),
                Frame(20, 10, 100, 50),
                form => Click(form, "OK"),
                form => Click(form, "OK"));

            // The frame is 80 x 40, all red; its scale to fit 120 x 120 is 1.5. The editor is
            // disposed by now and the picture is still the caller's.
            Assert.NotNull(result);
            Assert.Equal(new Size(120, 60), result.Size);
            AssertColor(Color.Red, ((Bitmap)result).GetPixel(60, 30));
        }

        [Fact]
        public void CancelInThePreviewKeepsTheEditorAndCancelThereGivesNoPicture()
        {
            List<string> shown = new List<string>();
            Image result = Edit(120, 120, Halves(),
                Frame(20, 10, 100, 50),
                form => Click(form, "OK"),
                form => { shown.Add(form.GetType().Name); Click(form, "Cancel"); },
                form => { shown.Add(form.GetType().Name); Click(form, "Cancel"); });

            Assert.Equal(new[] { "ViewForm", "MainForm" }, shown);
            Assert.Null(result);
        }

        [Theory]
        [InlineData("Rotate left", 240, 10)]
        [InlineData("Rotate right", 10, 240)]
        public void RotatingSwapsWidthAndHeightAndTurnsTheWayNamed(string command, int redY, int blueY)
        {
            // With no frame drawn the frame covers the box, so OK takes the whole picture.
            Image result = Edit(250, 250, Halves(),
                form => Click(form, command),
                form => Click(form, "OK"),
                form => Click(form, "OK"));

            // 100 x 200 after the turn, scaled by 1.25. Turned left, the red left half lies at the
            // bottom; turned right, at the top.
            Assert.Equal(new Size(125, 250), result.Size);
            AssertColor(Color.Red, ((Bitmap)result).GetPixel(62, redY));
            AssertColor(Color.Blue, ((Bitmap)result).GetPixel(62, blueY));
        }

        [Fact]
        public void RotatingIn24BitsTurnsAPictureWhoseRowsArePadded()
        {
            // 101 x 50, the left 50 columns red: 303 bytes a row in 24 bits, padded to 304.
            Bitmap odd = new Bitmap(101, 50, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(odd))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 0, 0, 50, 50);
            }

            Image result = Edit(250, 250, odd,
                form =>
                {
                    object selector = form.GetType().GetField("selector", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    selector.GetType().GetMethod("Rotate").Invoke(selector, new object[] { 3, false });
                },
                form => Click(form, "OK"),
                form => Click(form, "OK"));

            // 50 x 101 after the turn right, scaled by 2.475: the red part on top.
            Assert.Equal(new Size(123, 250), result.Size);
            AssertColor(Color.Red, ((Bitmap)result).GetPixel(10, 10));
            AssertColor(Color.Red, ((Bitmap)result).GetPixel(110, 110));
            AssertColor(Color.Blue, ((Bitmap)result).GetPixel(10, 240));
            AssertColor(Color.Blue, ((Bitmap)result).GetPixel(110, 140));
        }

        [Fact]
        public void RotatingTurnsAPalettePictureAsItDoesAnRgbOne()
        {
            MemoryStream gif = new MemoryStream();
            using (Bitmap halves = Halves())
            {
                halves.Save(gif, ImageFormat.Gif);
            }
            Bitmap palette = new Bitmap(gif);
            Assert.NotEqual(0, (int)(palette.PixelFormat & PixelFormat.Indexed));
            // The palette's nearest colours to red and blue.
            Color red = palette.GetPixel(10, 50), blue = palette.GetPixel(190, 50);

            Image result = Edit(250, 250, palette,
                form => Click(form, "Rotate left"),
                form => Click(form, "OK"),
                form => Click(form, "OK"));

            Assert.Equal(new Size(125, 250), result.Size);
            AssertColor(red, ((Bitmap)result).GetPixel(62, 240));
            AssertColor(blue, ((Bitmap)result).GetPixel(62, 10));
        }
    }
}
