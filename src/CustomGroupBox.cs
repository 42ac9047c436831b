/*
 * Group box that paints itself, double-buffered, entirely within WM_PAINT to reduce flicker.
 */
using System.Windows.Forms;

namespace TSDBOptions
{
	internal class CustomGroupBox : GroupBox
	{
		internal CustomGroupBox( ): base()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}
