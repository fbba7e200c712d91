using System;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Vial slot of the vial dialog (also the vial type choice of the parameters): a VialStatus
    /// whose caption is its Text, grayed when Dimmed; a tap raises MyClick unless it is Dimmed.
    /// </summary>
    public class VialIndicator : VialStatus
    {
        private bool _isAvailable;
        private bool _editable;
        private bool _dimmed;
        private VialTypeEnum _microVialType;
        private ImageList _imageList;

        /// <summary>
        /// Raised on a tap of a vial that is not Dimmed.
        /// </summary>
        public event EventHandler MyClick;

        /// <summary>
        /// Whether the vial may be given to the patient of the dialog.
        /// </summary>
        public bool IsAvailable
        {
            get { return _isAvailable; }
            set { _isAvailable = value; }
        }

        /// <summary>
        /// Whether the sample time and vial ID of this vial may be changed.
        /// </summary>
        public bool Editable
        {
            get { return _editable; }
            set { _editable = value; }
        }

        public bool Dimmed
        {
            get { return _dimmed; }
            set
            {
                _dimmed = value;
                this.Invalidate();
            }
        }

        public VialTypeEnum MicroVialType
        {
            get { return _microVialType; }
            set { _microVialType = value; }
        }

        /// <summary>
        /// The vial images of the dialog.
        /// </summary>
        public ImageList imageList
        {
            get { return _imageList; }
            set { _imageList = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Caption = Text;
            this.Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!_dimmed && MyClick != null)
                MyClick(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_dimmed)
            {
                Rectangle r = this.ClientRectangle;
                e.Graphics.FillEllipse(new SolidBrush(Color.LightGray), 2, 2, r.Width - 5, r.Height - 5);
            }
        }
    }
}
