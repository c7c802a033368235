/*
 * Keeps one off-screen bitmap and its Graphics: CreateDoubleBuffer sizes them, callers draw
 * through g, and Render copies the whole bitmap to the target at (0,0).
 */
using System.Drawing;

namespace FENBENIXShared.Miscellaneous
{
	/// <summary>
	/// A memory bitmap controls paint into, then copy to the screen at once.
	/// </summary>
	public class DBGraphics
	{
		public Graphics g;
		private Bitmap memoryBitmap;

		public bool CreateDoubleBuffer(Graphics g, int width, int height)
		{
			if (width <= 0 || height <= 0)
				return false;

			// At the same size the existing bitmap and its contents are kept, so nothing is
			// reallocated.
			if (memoryBitmap != null && memoryBitmap.Width == width && memoryBitmap.Height == height)
				return true;

			// At any other size the old pair is freed first.
			Dispose();
			memoryBitmap = new Bitmap(width, height);
			this.g = Graphics.FromImage(memoryBitmap);
			return true;
		}

		public bool CanDoubleBuffer()
		{
			return g != null;
		}

		public void Render(Graphics g)
		{
			if (memoryBitmap != null)
				g.DrawImage(memoryBitmap, 0, 0);
		}

		public void Dispose()
		{
			if (g != null)
			{
				g.Dispose();
				g = null;
			}
			if (memoryBitmap != null)
			{
				memoryBitmap.Dispose();
				memoryBitmap = null;
			}
		}
	}
}
