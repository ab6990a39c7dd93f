/*
 * Adds an extension that turns any control's protected double-buffering property on or off through
 * reflection.
 */
namespace ZalleDor
{
    using System.Reflection;
    using System.Windows.Forms;

    ///////////////////////////////////////
    //DOUBLE BUFFERED CONTROL /////////////
    ///////////////////////////////
    public static class ControlExtensions
    {
        public static void DoubleBuffered(this Control control, bool enable)
        {
            // NonPublic is needed because Control declares DoubleBuffered as protected, so a
            // public-only lookup would not find it.
            var doubleBufferPropertyInfo = control.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            doubleBufferPropertyInfo.SetValue(control, enable, null);
        }
    } //end: class
} //end: namespace
