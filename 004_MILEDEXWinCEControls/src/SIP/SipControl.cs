/*
 * An on-screen keyboard control that paints a KeyLayout into an off-screen bitmap and edits an
 * assigned TextBox. Mouse down, move and up are forwarded to the KeyLayout with a short-lived
 * Graphics. KeyPressed receives a hit button and dispatches by its type: it edits text, toggles
 * modifiers, switches key sets or raises Enter. The layout is picked from the UI culture's
 * three-letter Windows language name at construction, and Layout or SetLayout can replace it.
 * Character insertions pass through InsertionControl, which applies MaxLength and character rules
 * for SIPNumericBox and SIPTextBox targets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

namespace MILEDEX.WinCEControls.SIP
{
    public class SipControl : UserControl
    {
        private const Bitmap NO_BACK_BUFFER = null;
        private const Graphics NO_BUFFER_GRAPHICS = null;
        /// <summary>
        /// Bitmap the size of the control. OnPaint has the layout draw into it through
        /// bufferGraphics and then copies it to the screen in one DrawImage call.
        /// </summary>
        private Bitmap backBuffer;
        private Graphics bufferGraphics;
        /// <summary>
        /// Text box that key presses edit; while it is null, KeyPressed ignores every press.
        /// </summary>
        private TextBox targetTextBox;
        private IContainer components;

        public TextBox TargetTextBox
        {
            get { return targetTextBox; }
            set { targetTextBox = value; }
        }

        /// <summary>
        /// Holds the buttons, the active layout and the shared CurrentModifiers list. It must exist
        /// before SetLayout or any mouse handler runs.
        /// </summary>
        KeyLayout keyLayout;

        /// <summary>
        /// Only the Layout setter writes this field. SelectCulture, SetLayout and key-set buttons
        /// change keyLayout.Layout without touching it.
        /// </summary>
        KeyLayout.ButtonLayout buttonLayout;
        /// <summary>
        /// Raised with EventArgs.Empty when a Return special key is pressed; Return inserts nothing
        /// into the text box.
        /// </summary>
        public event EventHandler Enter;
        /// <summary>
        /// Any of these characters is refused by InsertionControl for SIPTextBox targets while
        /// BlockInvalidInputChars is true. Numeric boxes are not checked against this list.
        /// </summary>
        private readonly string InvalidInputChars = ":,+|;!`@#$%^&*~";


        /// <summary>
        /// Block invalid input chars for default mode.
        /// </summary>
        private bool _blockInvalidInputChars = true;

        /// <summary>
        /// Block invalid input chars for default mode.
        /// </summary>
        public bool BlockInvalidInputChars
        {
            get { return _blockInvalidInputChars; }
            set { _blockInvalidInputChars = value; }
        }

        /// <summary>
        /// Setting stores the value and then applies it through SetLayout, which repaints only if
        /// the layout actually changes.
        /// </summary>
        public KeyLayout.ButtonLayout Layout
        {
            get
            {
                return buttonLayout;
            }
            set
            {
                buttonLayout = value;
                SetLayout(buttonLayout);
            }
        }

        /// <summary>
        /// Order matters: keyLayout is created before SelectCulture because SetLayout reads
        /// keyLayout.Layout. When the culture also maps to US International, no repaint is queued.
        /// </summary>
        public SipControl() : base()
        {
            InitializeComponent();
            keyLayout = new KeyLayout(this, KeyLayout.ButtonLayout.layoutUSInternational);

            //Select current culture
            SelectCulture(CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName);
            this.BorderStyle = BorderStyle.None;
            ResizeBackBuffer();
        }

        /// <summary>
        /// Scales by DPI against a 96-DPI design base and wires the three mouse handlers that
        /// forward touches to keyLayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "SipControl";
            this.Size = new Size(448, 198);
            this.MouseMove += new MouseEventHandler(SipControl1_MouseMove);
            this.MouseDown += new MouseEventHandler(SipControl1_MouseDown);
            this.MouseUp += new MouseEventHandler(SipControl1_MouseUp);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Matches exactly and case-sensitively, and several codes share one layout; unknown, empty
        /// or null names fall to US International. For example, "DEA" gives layoutGermanAustrian,
        /// "deu" gives layoutUSInternational and "DUT" gives US International rather than Dutch.
        /// "NUM" and "CLIA" select the numeral and CLIA layouts through the same lookup.
        /// </summary>
        public static KeyLayout.ButtonLayout GetButtonLayout(string threeLetterWindowsLanguageName)
        {
            switch (threeLetterWindowsLanguageName)
            {
                case "CZE":
                case "CES":
                case "CSY":
                    return KeyLayout.ButtonLayout.layoutCzech;
                case "DAN":
                    return KeyLayout.ButtonLayout.layoutDanish;
                case "DEU":
                case "DEL":
                case "DEA":
                    return KeyLayout.ButtonLayout.layoutGermanAustrian;
                case "DUT":
                case "ENG":
                case "ENU":
                    return KeyLayout.ButtonLayout.layoutUSInternational;
                case "FRA":
                    return KeyLayout.ButtonLayout.layoutFrench;
                case "GRE":
                case "ELL":
                    return KeyLayout.ButtonLayout.layoutGreek;
                case "NLD":
                    return KeyLayout.ButtonLayout.layoutDutch;
                case "ITA":
                    return KeyLayout.ButtonLayout.layoutItalian;
                case "NOR":
                case "NON":
                    return KeyLayout.ButtonLayout.layoutNorwegian;
                case "RUS":
                    return KeyLayout.ButtonLayout.layoutRussian;
                case "SPA":
                case "ESN":
                case "ESV":
                    return KeyLayout.ButtonLayout.layoutSpanish;
                case "SWE":
                case "SVE":
                case "SVF":
                    return KeyLayout.ButtonLayout.layoutSwedishFinnish;
                case "TUR":
                case "TRK":
                    return KeyLayout.ButtonLayout.layoutTurkish;
                case "NUM":
                    return KeyLayout.ButtonLayout.layoutNumeral;
                case "CLIA":
                    return KeyLayout.ButtonLayout.layoutCLIA;
                case "RUM":
                case "ROM":
                case "RON":
                    return KeyLayout.ButtonLayout.layoutRomanian;
                default:
                    return KeyLayout.ButtonLayout.layoutUSInternational;
            }
        }

        public void SelectCulture(string threeLetterWindowsLanguageName)
        {
            SetLayout(GetButtonLayout(threeLetterWindowsLanguageName));
        }

        /// <summary>
        /// Releases the back buffer and its Graphics when the control is finalized; Dispose(bool)
        /// leaves them alone.
        /// </summary>
        ~SipControl()
        {
            if (backBuffer != null) backBuffer.Dispose();
            if (bufferGraphics != null) bufferGraphics.Dispose();
        }

        /// <summary>
        /// Replaces the bitmap with one matching the current Width and Height and binds a new
        /// Graphics to it; runs from the constructor and on every resize.
        /// </summary>
        private void ResizeBackBuffer()
        {
            if (backBuffer != null) backBuffer.Dispose();
            backBuffer = new Bitmap(Width, Height);
            bufferGraphics = Graphics.FromImage(backBuffer);
        }

        /// <summary>
        /// The first matching type test wins, and a button of none of the four types is ignored.
        /// With no TargetTextBox, even modifier toggles and key-set changes do nothing.
        /// </summary>
        internal void KeyPressed(KeyButtonBase hitButton)
        {
            if (TargetTextBox == null) return;

            if (hitButton is ModifierKeyButton)
            {
                ModifierKeyButtonPressed(hitButton as ModifierKeyButton);
            }
            else
                if (hitButton is KeyButton)
                {
                    KeyButtonPressed(hitButton as KeyButton);
                }
                else
                    if (hitButton is SpecialKeyButton)
                    {
                        SpecialKeyButtonPressed(hitButton as SpecialKeyButton);
                    }
                    else
                        if (hitButton is KeySetChangeButton)
                        {
                            KeySetChangeButtonPressed(hitButton as KeySetChangeButton);
                        }
        }

        /// <summary>
        /// Switches the key set and repaints unconditionally, unlike SetLayout, which skips an
        /// unchanged layout.
        /// </summary>
        private void KeySetChangeButtonPressed(KeySetChangeButton hitButton)
        {
            keyLayout.Layout = hitButton.Layout;
            Invalidate();
        }

        public void SetLayout(KeyLayout.ButtonLayout buttonLayout)
        {
            if (keyLayout.Layout != buttonLayout)
            {
                keyLayout.Layout = buttonLayout;
                Invalidate();
            }
        }

        /// <summary>
        /// Only Backspace and Return act; sktLeft and sktRight match no case and do nothing.
        /// </summary>
        private void SpecialKeyButtonPressed(SpecialKeyButton hitButton)
        {
            switch (hitButton.ButtonType)
            {
                case SpecialKeyButton.SpecialKeyType.sktBackspace:
                    //check both for selection
                    if (TargetTextBox.SelectionLength > 0)
                    {
                        // The selection start is saved first because reassigning Text moves the
                        // caret.
                        int cursorPosition = TargetTextBox.SelectionStart;
                        TargetTextBox.Text = TargetTextBox.Text.Remove(TargetTextBox.SelectionStart, TargetTextBox.SelectionLength);
                        //cursor position must be set manually, otherwise it isn't correct
                        TargetTextBox.SelectionStart = cursorPosition;

                    }
                    else
                    {
                        // Without a selection, removes the character before the caret. Example:
                        // caret 5 in "abcdef" removes 'e', leaving "abcdf" with the caret at 4.
                        int newCursorPosition = TargetTextBox.SelectionStart - 1;
                        if (newCursorPosition >= 0)
                        {
                            TargetTextBox.Text = TargetTextBox.Text.Remove(newCursorPosition, 1);
                            TargetTextBox.SelectionStart = newCursorPosition;
                        }
                        else
                        {
                            // With the caret at position 0, Backspace moves focus to a
                            // SIPTextBox's LastControl and selects all of that control's text if
                            // it is also a SIPTextBox. A plain TextBox target is left unchanged.
                            if (TargetTextBox is SIPTextBox)
                            {
                                SIPTextBox target = TargetTextBox as SIPTextBox;
                                if (target.LastControl != null)
                                {
                                    target.LastControl.Focus();
                                    if (target.LastControl is SIPTextBox)
                                    {
                                        SIPTextBox targetTat = target.LastControl as SIPTextBox;
                                        targetTat.SelectAll();
                                    }
                                }
                            }
                        }
                    }
                    break;

                case SpecialKeyButton.SpecialKeyType.sktReturn:
                    if (Enter != null)
                    {
                        Enter(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        /// <summary>
        /// Validates insert, if target is numeric we allow max 1 decimal sep, if its textbox we prevent adding of invalid input chars
        /// </summary>
        /// <param name="target"></param>
        /// <param name="oldString"></param>
        /// <param name="newString"></param>
        /// <returns></returns>
        private bool InsertionControl(TextBox target, string oldString, string newString, char newChar)
        {
            // Returns false to veto the insertion. SIPNumericBox is tested first, so a numeric box
            // gets only the length and separator checks; any other TextBox type is always
            // accepted.
            if (target is SIPNumericBox)
            {
                SIPNumericBox tat = target as SIPNumericBox;
                // Length is checked on the whole string after insertion. With MaxLength 5, "1234"
                // plus "5" passes, but a sixth character is refused.
                if (newString.Length > tat.MaxLength)
                {
                    return false;
                }
                // A dot and a comma count as the same single decimal separator: with "1.5" in the
                // box, a ',' is refused too. Only the first inserted character is examined.
                if (newChar == '.' || newChar == ',')
                {
                    if (oldString.IndexOf('.') > -1 || oldString.IndexOf(',') > -1)
                    {
                        return false;
                    }
                }
            }
            else if (target is SIPTextBox)
            {
                SIPTextBox tat = target as SIPTextBox;
                if (newString.Length > tat.MaxLength)
                {
                    return false;
                }
                // IndexOfAny on a one-character string returns 0 exactly when newChar is one of
                // SIPTextBox.InvalidFolderChars.
                if ((tat.FolderProof) && (newChar.ToString().IndexOfAny(SIPTextBox.InvalidFolderChars) == 0))
                {
                    return false;
                }
                if (BlockInvalidInputChars)
                {
                    if (InvalidInputChars.IndexOf(newChar) > -1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void KeyButtonPressed(KeyButton hitButton)
        {
            // A key whose first resulting character is a control character throws
            // ApplicationException instead of typing.
            if (Char.IsControl(hitButton.ResultingString(keyLayout.CurrentModifiers)[0]))
            {
                throw new ApplicationException("not implemented");
            }
            else
            {
                //save cursor position
                int oldCP = TargetTextBox.SelectionStart;
                //get new text to add
                string newText = hitButton.ResultingString(keyLayout.CurrentModifiers);
                //remove selected text
                if (TargetTextBox.SelectionLength > 0)
                {
                    // The selection is deleted before the insertion is validated, so a refused
                    // character still clears the selected text.
                    TargetTextBox.Text = TargetTextBox.Text.Remove(
                        TargetTextBox.SelectionStart, TargetTextBox.SelectionLength);
                    TargetTextBox.SelectionStart = oldCP;
                }
                //new string
                string newString =
                    TargetTextBox.Text.Insert(TargetTextBox.SelectionStart, newText);

                //save target
                TextBox target = TargetTextBox;

                //before text assigning test if insertion is valid, return if not
                if (!InsertionControl(TargetTextBox, TargetTextBox.Text, newString, newText[0]))
                {
                    // Refused: the box keeps its current text and caret.
                    return;
                }

                //check if target was changed by key pressing
                TargetTextBox.Text = newString;
                // Assigning Text raises TextChanged, whose handlers may switch TargetTextBox, so
                // the caret is only moved if the same box is still the target. Example: caret 2 in
                // "abcd" and key "x" give "abxcd" with the caret at 3.
                if (TargetTextBox == target)
                {
                    // if true, contunue
                    TargetTextBox.SelectionStart = oldCP + newText.Length;
                }
            }
        }

        /// <summary>
        /// Toggles the modifier in the shared CurrentModifiers list and forces the button back to
        /// kpsUp on removal. The repaint redraws captions that are computed from CurrentModifiers.
        /// </summary>
        private void ModifierKeyButtonPressed(ModifierKeyButton hitButton)
        {
            if (keyLayout.CurrentModifiers.Contains(hitButton.ModifierKey))
            {
                keyLayout.CurrentModifiers.Remove(hitButton.ModifierKey);
                hitButton.PressState = KeyButtonBase.KeyPressState.kpsUp;
            }
            else
            {
                keyLayout.CurrentModifiers.Add(hitButton.ModifierKey);
            }
            Invalidate();
        }


        /// <summary>
        /// Left empty so the background is never erased before OnPaint; the bitmap copy covers the
        /// whole control.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// The layout paints into the back buffer within the clip rectangle, then the full bitmap
        /// is drawn at 0,0.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            keyLayout.DoPaint(bufferGraphics, e.ClipRectangle);
            e.Graphics.DrawImage(backBuffer, 0, 0);
        }

        /// <summary>
        /// Each mouse handler passes keyLayout a Graphics of the control that is disposed as soon
        /// as the call returns.
        /// </summary>
        private void SipControl1_MouseDown(object sender, MouseEventArgs e)
        {
            using (Graphics canvas = CreateGraphics())
            {
                keyLayout.DoMouseDown(canvas, e.X, e.Y);
            }
        }

        private void SipControl1_MouseMove(object sender, MouseEventArgs e)
        {
            using (Graphics canvas = CreateGraphics())
            {
                keyLayout.DoMouseMove(canvas, e.X, e.Y);
            }
        }

        private void SipControl1_MouseUp(object sender, MouseEventArgs e)
        {
            using (Graphics canvas = CreateGraphics())
            {
                keyLayout.DoMouseUp(canvas, e.X, e.Y);
            }
        }

        /// <summary>
        /// The back buffer must follow the new size, because OnPaint copies it at full size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeBackBuffer();
        }
    }
}
