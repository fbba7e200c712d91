/*
 * Panel that stores a pen colour, an axis position and a begin/end pixel range for code that draws
 * the axis; nothing here paints. Setting the background to black forces the pen to white so lines
 * stay visible, and a later background change does not restore the old pen.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MILEDEX.WinCEControls
{
    public class Axis: Panel
    {
        public Color penColor = Color.Black;
        private int _axisPosition = 10;
        private int _beginPixel;
        private int _endPixel = 100;

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                if (value == Color.Black)
                    penColor = Color.White;
            }
        }

        public Axis(Color color)
        {
            penColor = color;
            // White does not trigger the swap, so the pen colour passed in is kept.
            BackColor = Color.White;
        }

        public int AxisPosition
        {
            get { return _axisPosition; }
            set { _axisPosition = value; }
        }

        public int BeginPixel
        {
            get { return _beginPixel; }
            set { _beginPixel = value; }
        }

        public int EndPixel
        {
            get { return _endPixel; }
            set { _endPixel = value; }
        }
       
    }
}
