/*
 * Tests the image selector dialog and the thumbnail maker on temporary solid blue PNG files.
 * Infrastructure supplies only a language manager and paths that put the log under the temp
 * folder. The first test answers the modal dialog from a timer by setting the file and clicking
 * OK, then makes a thumbnail from the returned name. The second checks how a nearly square
 * landscape picture is scaled.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Xunit;

// the dialog is driven through Application.OpenForms, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.ImageSelector.Tests
{
	/// <summary>
	/// The image selector (041) as the category editor calls it: choosing a picture file in the dialog, then making
	/// its thumbnail behind the wait window.
	/// </summary>
	public class ImageSelectorTests
	{
		private static DesignerInfrastructure Infrastructure()
		{
			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.Combine(Path.GetTempPath(), "DesignerImageSelectorTest");
			// Only the language manager and the paths are supplied; every other argument is null.
			return new DesignerInfrastructure(null, null, null, null, null, new LanguageManager(), paths, null, null, null, null, null);
		}

		private static string PictureFile(int width, int height)
		{
			// A new GUID in the name keeps files from separate tests and runs apart.
			string file = Path.Combine(Path.GetTempPath(), "DesignerImageSelectorTest_" + Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap bitmap = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(Color.Blue);
				bitmap.Save(file, ImageFormat.Png);
			}
			return file;
		}

		[Fact]
		public void ChosenFileIsReturnedAndItsThumbnailHasTheRequestedSize()
		{
			DesignerInfrastructure infrastructure = Infrastructure();
			string file = PictureFile(800, 600);

			// The timer polls every 50 ms while SelectImage is blocked in the dialog's modal loop.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				ImageSelectorForm form = Application.OpenForms.OfType<ImageSelectorForm>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				// Disposed as soon as the dialog is seen, so OK is clicked only once.
				timer.Dispose();
				form.ImageFileControl.FileName = file;
				((Button)form.Controls.Find("btnOK", true).Single()).PerformClick();
			};
			timer.Start();
			string fileName;
			bool checkUrl;
			ImageSelectorReturnType returnType;
			Assert.True(ImageSelector.SelectImage(infrastructure, out fileName, out checkUrl, out returnType, false));
			Assert.Equal(file, fileName);
			Assert.Equal(ImageSelectorReturnType.FileName, returnType);

			using (MemoryStream thumbnail = new MemoryStream())
			{
				int width, height, size;
				// Factor 2 halves the 800×600 source to 400×300; the out values report the source
				// size and the file length, not the thumbnail's.
				Assert.True(ImageProcessor.CreateThumbnailFromFile(fileName, thumbnail, infrastructure, 2, null, false, out width, out height, out size));
				Assert.Equal(new[] { 800, 600, (int)new FileInfo(file).Length }, new[] { width, height, size });
				thumbnail.Position = 0;
				using (Image image = Image.FromStream(thumbnail))
				{
					Assert.Equal(new Size(400, 300), image.Size);
					// The centre pixel of the thumbnail is still the source blue.
					Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)image).GetPixel(200, 150).ToArgb());
				}
			}
		}

		[Fact]
		public void ThumbnailOfANearlySquareLandscapePictureFitsTheBox()
		{
			DesignerInfrastructure infrastructure = Infrastructure();
			string file = PictureFile(1000, 900);

			using (MemoryStream thumbnail = new MemoryStream())
			{
				int width, height, size;
				// Bound by height: 1000 × 150 / 900 = 166.67, truncated to 166, with the height at
				// 150.
				Assert.True(ImageProcessor.CreateThumbnailFromFile(file, thumbnail, infrastructure, 1, null, false, out width, out height, out size));
				thumbnail.Position = 0;
				using (Image image = Image.FromStream(thumbnail))
					Assert.Equal(new Size(166, 150), image.Size);
			}
		}
	}
}
