using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace JPEGWorkarounds
{
	// A picture of a graph that saves itself in the format asked.
	public class TTypedImage
	{
		private readonly Image m_Image;

		public TTypedImage(Image AImage)
		{
			m_Image = AImage;
		}

		public void SaveToFile(string AFileName, ImageFormat AFormat)
		{
			using (FileStream Stream = new FileStream(AFileName, FileMode.Create))
				m_Image.Save(Stream, AFormat);
		}

		public void Free() => m_Image.Dispose();
	}
}

namespace JPEGWorkarounds.Units
{
	public sealed class JPEGWorkarounds { }
}
