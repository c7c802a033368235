/*
 * Paints a view's title. It fills the whole client area with the shading colour, then draws Text
 * vertically centred and left-aligned, clipped to the client rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Controls
{
	/// <summary>
	/// A view's title, in tall bold on a shaded bar.
	/// </summary>
	public class TitleBar : Control
	{
		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			// Repaints at once, so a new title set through Text shows without waiting for another
			// paint.
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (Brush shade = new SolidBrush(Constants.ColorShading))
				e.Graphics.FillRectangle(shade, ClientRectangle);
			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString(Text, Constants.FontTallBold, Constants.BlackBrush, ClientRectangle, sf);
			sf.Dispose();
		}
	}
}
