/*
 * Wraps a single ListBoxOwnerDrawn in a borderless form so the drop-down list can appear as its
 * own window over other controls. Most properties forward straight to the inner list box.
 * theListBox exposes that list box directly, and ComboboxOwnerDrawn uses it for events, focus
 * state and the shared box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MILEDEX.WinCEControls
{
	public class FormListBoxOwnerDrawn : System.Windows.Forms.Form
    {
        private ListBoxOwnerDrawn theListBoxControl;

        public FormListBoxOwnerDrawn()
        {
            InitializeComponent();
            // Mono puts a form at a default place when first shown, unlike CE: keep the Location the combo sets.
            this.StartPosition = FormStartPosition.Manual;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup; ComboboxOwnerDrawn later overrides several of these values, such
        /// as silence, background colour, size and auto-sizing.
        /// </summary>
        private void InitializeComponent()
        {
            this.theListBoxControl = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
            this.SuspendLayout();
            // 
            // theListBoxControl
            // 
            this.theListBoxControl.AutoSize = false;
            this.theListBoxControl.BorderColor = System.Drawing.Color.Black;
            this.theListBoxControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.theListBoxControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.theListBoxControl.ForeColor = System.Drawing.Color.Black;
            this.theListBoxControl.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.theListBoxControl.InhibitIndexChangeDelegate = false;
            this.theListBoxControl.Location = new System.Drawing.Point(0, 0);
            this.theListBoxControl.LoosingFocus = false;
            this.theListBoxControl.MarkedIndex = -1;
            this.theListBoxControl.MaxShownItems = 8;
            this.theListBoxControl.Name = "theListBoxControl";
            this.theListBoxControl.OriginalWidth = 300;
            this.theListBoxControl.SelectedIndex = -1;
            this.theListBoxControl.Silent = true;
            this.theListBoxControl.Size = new System.Drawing.Size(300, 304);
            this.theListBoxControl.TabIndex = 0;
            this.theListBoxControl.Text = "listBoxOwnerDrawn1";
            // 
            // FormListBoxOwnerDrawn
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.theListBoxControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormListBoxOwnerDrawn";
            this.Text = "FormListBoxOwnerDrawn";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the colour on both the form and the list box.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                theListBoxControl.BackColor = value;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
        }

        /// <summary>
        /// Forwards to the list box; the form's own AutoSize is not touched.
        /// </summary>
        public bool AutoSize
        {
            get
            {
                return theListBoxControl.AutoSize;
            }
            set
            {
                theListBoxControl.AutoSize = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return theListBoxControl.BorderColor;
            }
            set
            {
                theListBoxControl.BorderColor = value;
            }
        }

        public BorderStyle BorderStyle
        {
            get
            {
                return theListBoxControl.BorderStyle;
            }
            set
            {
                theListBoxControl.BorderStyle = value;
            }
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                theListBoxControl.Font = value;
            }
        }

        /// <summary>
        /// Reads and writes only the inner list box; the form's own ForeColor is never changed.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return theListBoxControl.ForeColor;
            }
            set
            {
                theListBoxControl.ForeColor = value;
            }
        }

        public IndicatorEnum Indicator
        {
            get
            {
                return theListBoxControl.Indicator;
            }
            set
            {
                theListBoxControl.Indicator = value;
            }
        }

        public ListBoxListArray Items
        {
            get
            {
                return theListBoxControl.Items;
            }
            set
            {
                theListBoxControl.Items = value;
            }
        }

        public int MarkedIndex
        {
            get
            {
                return theListBoxControl.MarkedIndex;
            }
            set
            {
                theListBoxControl.MarkedIndex = value;
            }
        }

        public int MaxShownItems
        {
            get
            {
                return theListBoxControl.MaxShownItems;
            }
            set
            {
                theListBoxControl.MaxShownItems = value;
            }
        }

        /// <summary>
        /// Ignores values at or above the item count: with 3 items, 3 and 5 are dropped while 2 is
        /// applied. Negative values are passed through.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return theListBoxControl.SelectedIndex;
            }
            set
            {
                if (theListBoxControl.Items.Count > value)
                {
                    theListBoxControl.SelectedIndex = value;
                }
            }
        }

        public ListBoxOwnerDrawn theListBox
        {
            get
            {
                return theListBoxControl;
            }
        }

        /// <summary>
        /// Skips the base paint and only asks the list box to redraw itself.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            theListBoxControl.Invalidate();
        }
    }
}
