/*
 * Builds a splash screen from an argument array: image path, version text, two more texts and a
 * rectangle. The test draws a plain red 426 × 224 image and checks the pixels of the shown
 * background. The area inside the rectangle must be grey, the area outside must keep its red, and
 * some white text must appear in a band on the right half.
 */
using System.Drawing;
using System.IO;
using Splashscreen;
using Xunit;

public class SplashTests
{
    [Fact]
    public void SplashDrawsTextsAndGreysTheRectangle()
    {
        string image = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
        using (var bitmap = new Bitmap(426, 224))
        {
            using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.FromArgb(200, 40, 40));
            bitmap.Save(image);
        }

        using (var splash = new Splash(new[] { image, "Version 1", "Big", "Text", "10 10 50 50" }))
        {
            var shown = (Bitmap)splash.BackgroundImage;
            // The shown image may be scaled; positions are given on the 426-wide image and
            // multiplied, so a 852-wide image gives scale 2 and samples (60, 60).
            float scale = shown.Width / 426f;
            // Whether "10 10 50 50" means corners or position and size, (30, 30) lies inside it
            // and (100, 200) outside.
            Color inRect = shown.GetPixel((int)(30 * scale), (int)(30 * scale));
            Color outside = shown.GetPixel((int)(100 * scale), (int)(200 * scale));
            // Equal red, green and blue means the pixel is grey.
            Assert.Equal(inRect.R, inRect.G);
            Assert.Equal(inRect.G, inRect.B);
            Assert.Equal(Color.FromArgb(200, 40, 40).ToArgb(), outside.ToArgb());
            bool white = false;
            // Scans from x = 213, half the width, and y from 106 to 150 for any pure white pixel.
            for (int x = (int)(213 * scale); x < shown.Width && !white; x++)
                for (int y = (int)(106 * scale); y < (int)(150 * scale) && !white; y++)
                    white = shown.GetPixel(x, y).ToArgb() == Color.White.ToArgb();
            Assert.True(white);
        }
        File.Delete(image);
    }
}
