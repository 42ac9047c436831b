/*
 * Extension method that turns a grid's double buffering on or off by setting its non-public
 * DoubleBuffered property through reflection.
 */
using System.Reflection;
using System.Windows.Forms;
namespace TSDBOptions
{
    internal static class DataGridViewDoubleBuffer
    {
        internal static void DoubleBuffered(this DataGridView datagridView, bool setting)
        {
            datagridView.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(datagridView, setting, null);
        }
    }
}
