/*
 * Builds a PNG in memory and wraps it in an SQLFile that no database backs. It passes the file to
 * AsyncImageViewer, then finds the viewer among the open forms. It checks the caption, the image
 * and its size, the fit to the window, and the zoom-in and actual-size buttons. The infrastructure
 * is given only languages and paths.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.ImageViewer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;
using Xunit;

namespace Quaretix.InShop.Designer.Tests
{
	/// <summary>
	/// The image viewer (008) as the category editor opens it: a picture held by a SQL file system record, loaded on
	/// the background worker behind the wait window and shown in the viewer, which fits it to the window and zooms.
	/// </summary>
	public class ImageViewerTests
	{
		[Fact]
		public void ShowsStoredPictureFittedToWindowAndZoomsIn()
		{
			byte[] png;
			// Only the top-left quarter is painted, so pixel (10, 10) is green and the image stays
			// large enough to be shrunk to fit.
			using (Bitmap bitmap = new Bitmap(1600, 1200))
			using (MemoryStream stream = new MemoryStream())
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.FillRectangle(Brushes.Green, 0, 0, 800, 600);
				bitmap.Save(stream, ImageFormat.Png);
				png = stream.ToArray();
			}
			SQLFile file = new SQLFile();
			file.AssignDataFromArray(png);
			file.OriginalFileName = "meadow";
			file.OriginalExtension = ".png";

			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.Combine(Path.GetTempPath(), "DesignerImageViewerTest");
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(null, null, null, null, null, new LanguageManager(), paths,
				null, null, null, null, null);

			// The test expects the viewer to be open when ShowImage returns, because it is looked
			// up immediately afterwards.
			new AsyncImageViewer().ShowImage(file, infrastructure);

			ImageViewerForm viewer = Application.OpenForms.OfType<ImageViewerForm>().Single();
			try
			{
				// The caption joins the original name and extension.
				Assert.Equal("meadow.png", viewer.Text);
				Assert.Equal(new Size(1600, 1200), viewer.Image.Size);
				Assert.Equal(Color.FromArgb(0, 128, 0), ((Bitmap)viewer.Image).GetPixel(10, 10));
				PictureBox picture = (PictureBox)viewer.Controls.Find("pictureBox", true).Single();
				Panel area = (Panel)viewer.Controls.Find("pnlImage", true).Single();
				Assert.True(viewer.Zoom < 1);
				Assert.True(picture.Width <= area.ClientSize.Width && picture.Height <= area.ClientSize.Height);

				// One zoom-in click multiplies the zoom by 1.25. For example, a fitted 0.5 becomes
				// 0.625, and the picture width becomes Math.Round(1600 * 0.625) = 1000.
				double fitted = viewer.Zoom;
				((ToolStrip)viewer.Controls.Find("toolStrip", true).Single()).Items["tsZoomIn"].PerformClick();
				Assert.Equal(fitted * 1.25, viewer.Zoom, 6);
				Assert.Equal((int)Math.Round(1600 * viewer.Zoom), picture.Width);

				((ToolStrip)viewer.Controls.Find("toolStrip", true).Single()).Items["tsActualSize"].PerformClick();
				// Actual size restores the image's own pixel size, whatever the zoom was before.
				Assert.Equal(new Size(1600, 1200), picture.Size);
			}
			finally
			{
				// Closed in finally so a failed assert doesn't leave the viewer among the open
				// forms for later tests.
				viewer.Close();
			}
		}
	}
}
