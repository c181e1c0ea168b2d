/*
 * Answers one tab-control message with 1 at run time, passing all others to the base procedure.
 */
using System.Windows.Forms;

namespace BELRORO.Controls
{
	public class BELMETOWizardTabControl : TabControl
	{
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x1300 + 40 && !DesignMode)
			{
				m.Result = (System.IntPtr)1;
			}
			else
			{
				base.WndProc(ref m);
			}
		}
	}
}
