/*
 * Shows a borderless, topmost splash window built from the command-line arguments. args[0] is the
 * background image path, args[1] to args[3] are texts painted onto it, args[4] can name a
 * rectangle to show in grayscale, and a sixth argument turns on a placement-test mode. The
 * constructor builds the image in a fixed order (load, grayscale, texts), sizes the form to it,
 * scales both by screen DPI and starts the timer. Each tick then moves m_status through fade in,
 * hold and fade out, and the form closes at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Splashscreen
{
	/// <summary>
	/// m_status starts at the default value, incrementing, so the form always begins by fading in.
	/// </summary>
	enum TimerOpacityStatus { incrementing, displaying, decrementing };

	public partial class Splash : Form
	{
		private PrivateFontCollection m_EmbeddedFonts = new PrivateFontCollection();
		private TimerOpacityStatus m_status;
		/// <summary>
		/// Hold length in timer ticks; at the designer's 10 ms interval, 200 ticks is nominally
		/// about two seconds.
		/// </summary>
		private int m_OpacityTimeTicks = 200;
		private bool m_TestPlacement;

		public Splash(string[] args)
		{
			// Any argument after the fifth enables test mode, which doubles the hold time and
			// changes the grayscale matrix.
			m_TestPlacement = args.Count() > 5;
			if (m_TestPlacement)
			{
				m_OpacityTimeTicks = m_OpacityTimeTicks * 2;
			}


			InitializeComponent();

			LoadEmbeddedFont("Splashscreen.Resources.proximanova-semibold.ttf");
			LoadEmbeddedFont("Splashscreen.Resources.proximanova-bold.ttf");

			this.BackgroundImage = Image.FromFile(args[0]);
			// Grayscale is applied before the texts, so text drawn inside the rectangle keeps its
			// colour.
			this.BackgroundImage = ApplyGrayscaleRectangle(this.BackgroundImage, args);
			DrawTextsToBackgroundImage(args);

			Size = new Size(this.BackgroundImage.Size.Width, this.BackgroundImage.Size.Height);
			TransparencyKey = Color.FromArgb(255, 0, 255);

			timer.Start();

			// Scale relative to 96 DPI: at 144 DPI the factor is 1.5, so a 400x200 image becomes
			// 600x300, texts included because they are already painted in.
			double dpiScalingFactor = CreateGraphics().DpiX/96d;

			Size = new Size((int)(Size.Width * dpiScalingFactor), (int)(Size.Height * dpiScalingFactor));
			BackgroundImage = ResizeImage(this.BackgroundImage, new Size((int)(this.BackgroundImage.Size.Width * dpiScalingFactor), (int)(this.BackgroundImage.Size.Height * dpiScalingFactor)));
			CenterToScreen();
		}

		void LoadEmbeddedFont(string resourceName)
		{
			using (Stream fontStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
			{
				using (MemoryStream ms = new MemoryStream())
				{
					if (fontStream == null) return;
					fontStream.CopyTo(ms);
					byte[] data = ms.ToArray();

					// AddMemoryFont reads from unmanaged memory, so the font bytes are copied
					// there first.
					IntPtr fontData = Marshal.AllocCoTaskMem(data.Length);
					Marshal.Copy(data, 0, fontData, data.Length);
					m_EmbeddedFonts.AddMemoryFont(fontData, data.Length);
				}
			}
		}

		int GetFontIndex(string fontName)
		{
			for (int i = 0; i < m_EmbeddedFonts.Families.Count(); i++)
			{
				if (m_EmbeddedFonts.Families[i].Name == fontName)
				{
					return i;
				}
			}
			return -1;
		}

		// The embedded fonts are not shipped; without them the texts use the default sans serif.
		FontFamily GetFontFamily(string fontName)
		{
			int index = GetFontIndex(fontName);
			return index < 0 ? FontFamily.GenericSansSerif : m_EmbeddedFonts.Families[index];
		}

		static bool AllParametersEmpty(string[] args)
		{
			// Index 0 is the image path, so only the later arguments are checked; with just a path
			// this returns true.
			for (int i = 1; i < args.Count(); i++)
			{
				if (!string.IsNullOrEmpty(args[i]))
				{
					return false;
				}
			}
			return true;
		}

		void DrawTextsToBackgroundImage(string[] args)
		{
			if (args.Length > 1)
			{
				using (var graphics = Graphics.FromImage(BackgroundImage))
				{
					// Draw text in the top right corner
					using (var font = new Font(GetFontFamily("Proxima Nova Semibold"), 16, GraphicsUnit.Pixel))
					{
						SizeF stringSize = graphics.MeasureString(args[1], font);
						graphics.DrawString(args[1], font, Brushes.Black, this.BackgroundImage.Width - stringSize.Width - 13, 13);
					}

					// Integer division: for a 224-pixel-high image y is 106, and the second text
					// goes 40 pixels lower at 146.
					float y = this.BackgroundImage.Height / 2 - 6;

					// Draw first text to the left of the image
					if (args.Length > 2)
					{
						using (var font = new Font(GetFontFamily("Proxima Nova"), 45, GraphicsUnit.Pixel))
						{
							graphics.DrawString(args[2], font, Brushes.White, 213, y);
						}
					}

					// Draw second text to the left of the image directly below the first text
					if (args.Length > 3)
					{
						using (var font = new Font(GetFontFamily("Proxima Nova"), 45, GraphicsUnit.Pixel))
						{
							graphics.DrawString(args[3], font, Brushes.White, 213, y + 40);
						}
					}
				}
			}
		}

		Image ApplyGrayscaleRectangle(Image originalImage, string[] args)
		{
			if (AllParametersEmpty(args))
			{
				return originalImage;
			}

			if (args.Length < 5)
			{
				return originalImage;
			}

			// args[4] must hold four space-separated integers x y width height; a missing or
			// non-numeric token is caught and the image is returned unchanged.
			var portions = args[4].Split(' ');

			int[] portionValues = new int[4];
			for (int i = 0; i < 4; i++)
			{
				try
				{
					portionValues[i] = int.Parse(portions[i]);
				}
				catch (Exception)
				{
					return originalImage;
				}
			}

			var rectRegion = new Rectangle(portionValues[0], portionValues[1], portionValues[2], portionValues[3]);

			// Each colour channel becomes 0.3R + 0.59G + 0.11B, the usual luminance weights, and
			// alpha passes through unchanged.
			var colorMatrix = new ColorMatrix(new float[][]
			{
				new float[] { .3f, .3f, .3f, 0, 0},
				new float[] {.59f,.59f,.59f, 0, 0},
				new float[] {.11f,.11f,.11f, 0, 0},
				new float[] {0,      0,    0, 1, 0},
				new float[] {0,      0,    0, 0, 1}
			});

			if (m_TestPlacement)
			{
				colorMatrix.Matrix01 = 0.7f;
				colorMatrix.Matrix11 = 0.7f;
				colorMatrix.Matrix11 = 0.7f;
			}

			var imageAttributes = new ImageAttributes();
			imageAttributes.SetColorMatrix(colorMatrix);

			// Draw the image onto the same graphics indicating a source rectangle and a destination rectangle
			using (var graphics = Graphics.FromImage(originalImage))
			{
				// Source and destination rectangles match, so the region is redrawn in place
				// through the matrix, and the same Image instance is returned.
				graphics.DrawImage(
					originalImage,
					rectRegion,
					rectRegion.X,
					rectRegion.Y,
					rectRegion.Width,
					rectRegion.Height,
					GraphicsUnit.Pixel,
					imageAttributes);
			}

			return originalImage;
		}

		public static Image ResizeImage(Image imgToResize, Size size)
		{
			return new Bitmap(imgToResize, size);
		}
			 
		private void Splash_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Without the base call, LostFocus handlers are not raised.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
		}

		/// <summary>
		/// Opacity moves 0.03 per tick, so each fade takes about 34 ticks; the hold ends when the
		/// counter drops below zero, after 201 ticks (401 in test mode).
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			switch (m_status)
			{
				case TimerOpacityStatus.incrementing:
					IncrementOpacity();
					if (AtFullOpacity())
					{
						m_status = TimerOpacityStatus.displaying;
					}
					break;
				case TimerOpacityStatus.displaying:
					DecrementOpacityTicks();
					if (OpacityTimeComplete())
					{
						m_status = TimerOpacityStatus.decrementing;
					}
					break;
				case TimerOpacityStatus.decrementing:
					DecrementOpacity();
					if (AtZeroOpacity())
					{
						Close();
					}
					break;
				default:
					break;
			}
		}

		private void IncrementOpacity()
		{
			Opacity += 0.03;
		}

		private bool AtFullOpacity()
		{
			return Opacity >= 1.0;
		}

		private void DecrementOpacityTicks()
		{
			m_OpacityTimeTicks--;
		}

		private bool OpacityTimeComplete()
		{
			return m_OpacityTimeTicks < 0;
		}

		private void DecrementOpacity()
		{
			Opacity -= 0.03;
		}

		private bool AtZeroOpacity()
		{
			return Opacity <= 0.0;
		}
	}
}
