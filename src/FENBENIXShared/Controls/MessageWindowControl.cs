/*
 * Paints the message that MessageID selects as wrapped text on a white background, inset 8 scaled
 * units from each edge; the default id 0 shows the first message of the table.
 */
using System.Drawing;
using System.Windows.Forms;

using FENBENIXShared.Data;
using FENBENIXShared.Miscellaneous;

namespace FENBENIXShared.Controls
{
	/// <summary>
	/// Shows one message of the message table, wrapped in the control.
	/// </summary>
	public class MessageWindowControl : UserControl
	{
		private int messageID = 0;

		public int MessageID
		{
			get { return messageID; }
			set
			{
				messageID = value;
				// Invalidate makes the new text show; an id outside the table paints an empty
				// message.
				Invalidate();
			}
		}

		public string Message
		{
			get { return MessageStrings.GetMessage(messageID); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(Constants.WhiteBrush, ClientRectangle);
			Rectangle rc = ClientRectangle;
			rc.Inflate(-Configuration.ScaleX(8), -Configuration.ScaleY(8));
			Utility.WrapString(e.Graphics, Message, rc, Constants.FontNormal);
		}
	}
}
