using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace MILEDEX.WinCEControls.SIP
{
    // KeyButtonBase
    /// <remarks>
    ///  This is the base abstract class for all types of key button.  Any new type should
    ///  inherit from it.  This is in effect an 'interface' 
    /// </remarks>
    [Serializable]
    [XmlInclude(typeof(KeyButton))]
    [XmlInclude(typeof(ModifierKeyButton))]
    [XmlInclude(typeof(KeySetChangeButton))]
    [XmlInclude(typeof(SpecialKeyButton))]
    public abstract class KeyButtonBase
    {
        // ButtonStyle
        /// <summary>
        /// Indicates whether the KeyButton should behave as a toggle button, or a
        /// normal (i.e. press-and-release) button
        /// </summary>
        public enum ButtonStyle
        {
            bsPushButton,
            bsToggleButton
        }
        // KeyPressState
        /// <summary>
        /// Indicates whether the key is depressed down or up in its drawing state
        /// </summary>
        public enum KeyPressState
        {
            kpsUp,
            kpsPressed
        }

        #region Public Fields
        /// <summary>
        /// Indicates that the key toggles its pushed state as part of a key combination
        /// </summary>
        public bool CombinationKey;
        public bool Enabled = true;
        #endregion

        #region Public Methods / Properties
        /// <summary>
        /// Constructor; initializes bounds with the given rectangle
        /// and style as bsPushButton 
        /// </summary>
        protected KeyButtonBase(Rectangle aBounds)
        {
            this.Bounds = aBounds;
            this.Style = ButtonStyle.bsPushButton;
        }

        public KeyButtonBase()
        {
        }

        /// <summary>
        /// indicates whether it is up or pressed
        /// </summary>
        public KeyPressState PressState;

        /// <summary>
        /// Overriden by subclasses to return a string based upon the given combination
        /// of special modifier keys.
        /// </summary>
        /// <param name="currentModifiers"></param>
        /// <returns></returns>
        protected virtual string GetButtonText(List<ModifierKey> currentModifiers)
        {
            return "";
        }

        /// <summary>
        /// Resets the CombinationKey, if that Pushed property is true.
        /// </summary>
        public virtual void CombinationKeySequenceEnded()
        {
            if (this.CombinationKey && this.Pushed)
                this.Pushed = false;
        }

        /// <summary>
        /// Indicates the bounds of the button
        /// </summary>
        Rectangle _bounds;
        public Rectangle Bounds
        {
            get { return _bounds; }
            set { _bounds = value; }
        }

        /// <summary>
        /// Indicates the push-button (normal) behaviour, or the
        /// toggle button behaviour
        /// </summary>
        ButtonStyle _style;
        public ButtonStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// Indicates whether the button is held in its pushed state
        /// </summary>
        bool _pushed;
        /// <summary>
        /// The latched state is runtime only and is not saved with the layout.
        /// </summary>
        [XmlIgnore]
        public bool Pushed
        {
            get { return _pushed; }
            set { _pushed = value; }
        }


        /// <summary>
        /// Returns true if the point is contained within the bounds of the button
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool Hit(Point pt)
        {
            return (this.Enabled && this.Bounds.Contains(pt));
        }
        /// <summary>
        /// Returns true if the point is contained within the bounds of the button
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool Hit(int x, int y)
        {
            return (this.Enabled &&  this.Bounds.Contains(x, y));
        }

        /// <summary>
        /// The MouseXXX methods call the overridable DoXXX versions.
        /// </summary>
        /// <param name="currentModifiers"></param>
        protected virtual void DoMouseDown(List<ModifierKey> currentModifiers)
        {
            this.PressState = KeyPressState.kpsPressed;
        }
        public void MouseDown(List<ModifierKey> currentModifiers)
        {
            this.DoMouseDown(currentModifiers);
        }

        /// <summary>
        /// The MouseXXX methods call the overridable DoXXX versions.
        /// </summary>
        /// <param name="currentModifiers"></param>
        protected virtual void DoMouseAbandon(List<ModifierKey> currentModifiers)
        {
            this.PressState = KeyPressState.kpsUp;
        }
        public void MouseAbandon(List<ModifierKey> currentModifiers)
        {
            this.DoMouseAbandon(currentModifiers);
        }

        /// <summary>
        /// The MouseXXX methods call the overridable DoXXX versions.
        /// </summary>
        /// <param name="currentModifiers"></param>
        protected virtual void DoMouseUp(List<ModifierKey> currentModifiers)
        {
            this.PressState = KeyPressState.kpsUp;
            // swap the state if it is a toggle key or its a combo key
            if ((this.Style == ButtonStyle.bsToggleButton) || (this.CombinationKey))
                this.Pushed = !this.Pushed;
        }
        public void MouseUp(List<ModifierKey> currentModifiers)
        {
            this.DoMouseUp(currentModifiers);
        }

        /// <summary>
        /// Draw the button itself.  Firstly uses the overridable GetButtonText()
        /// to obtain a string, then draws itself onto the Graphics context.
        /// </summary>
        /// <remarks>
        /// This can be overriden by subclasses to provide a more sophisticated drawing
        /// </remarks>
        /// <param name="canvas"></param>
        /// <param name="clipRect"></param>
        /// <param name="currentModifiers"></param>
        /// <param name="aFont"></param>
        /// <param name="IsBackSpace"></param>
        protected virtual void DoPaint(Graphics canvas, Rectangle clipRect, List<ModifierKey> currentModifiers, Font aFont, bool IsBackSpace)
        {
            Rectangle bounds;
            string caption;
            // draw the basic button; this is all it does right now
            Brush myBrush;
            Point[] r;

            bounds = new Rectangle(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);

            bounds.Height--;
            bounds.Width--;
            bounds.Offset(1, 1);

            // draw a normal kind of button; by default it is just the 'up' style
            if ((this.Pushed == true) || (PressState == KeyPressState.kpsPressed))
            {
                canvas.FillRectangle(new SolidBrush(Color.LightYellow), bounds);
            }
            else if (this.Enabled)
            {
                canvas.FillRectangle(new SolidBrush(Color.LightGray), bounds);
            }
            else
            {
                canvas.FillRectangle(new SolidBrush(Color.DarkGray), bounds);
            }
            canvas.DrawRectangle(new Pen(Color.Black), bounds);

            // The caption is laid out against the full, unshrunk bounds.
            bounds = Bounds;
            caption = this.GetButtonText(currentModifiers);

            if (Enabled) myBrush = new SolidBrush(Color.Black);
            else myBrush = new SolidBrush(Color.DarkGray);
            {
                if (IsBackSpace == true)
                {
                    // The backspace arrow is drawn at fixed pixel offsets from the key's top-left
                    // corner, so it does not scale with the key size.
                    r = new Point[] {new Point(bounds.X + 9, bounds.Y+21),
			        new Point(bounds.X +17, bounds.Y+29),
			        new Point(bounds.X +17, bounds.Y+23),
			        new Point(bounds.X +37, bounds.Y+23),
			        new Point(bounds.X +37, bounds.Y+21),
			        new Point(bounds.X +17, bounds.Y+21),
			        new Point(bounds.X +17, bounds.Y+13)};
                    {
                        canvas.FillPolygon(myBrush, r);
                    }
                } // IsBackSpace == true

                else
                {
                    Size sz = canvas.MeasureString(caption, aFont).ToSize();
                    // The caption is centred by offsetting the rectangle by half the spare space.
                    // For example, a key 40 wide with text 10 wide is offset by 15.
                    bounds.Offset((bounds.Width - sz.Width) / 2, (bounds.Height - sz.Height) / 2);
                    canvas.DrawString(caption, aFont, myBrush, bounds);
                }
            }
        }

        public virtual void Paint(Graphics canvas, Rectangle clipRect, List<ModifierKey> currentModifiers, Font aFont, bool IsBackSpace)
        {
            this.DoPaint(canvas, clipRect, currentModifiers, aFont, IsBackSpace);
        }
        public virtual void Paint(Graphics canvas, Rectangle clipRect, List<ModifierKey> currentModifiers, Font aFont)
        {
            this.DoPaint(canvas, clipRect, currentModifiers, aFont, false);
        }

        /// <summary>
        /// Returns the string that is 'contained' in the current button based
        /// upon the combination it refers to
        /// </summary>
        public string ResultingString(List<ModifierKey> modKeys)
        {
            return this.GetButtonText(modKeys);
        }

        protected virtual string GetResultingString(List<ModifierKey> modKeys)
        {
            return "";
        }

        #endregion
        /// <summary>
        /// Upper case applies when exactly one of Shift and CapsLock is active, because XOR makes
        /// both together cancel.
        /// </summary>
        internal static bool IsUpper(List<ModifierKey> modKeys)
        {
            return (modKeys.Contains(ModifierKey.ShiftKey) ^ modKeys.Contains(ModifierKey.CapsLock)); // Both shift and capslock cancels eachother
        }
    }

    public class KeyButton : KeyButtonBase
    {
        public char Key;
        public char UpperKey;

        public KeyButton()
        {
        }

        public KeyButton(Rectangle aBounds, char aKey, char anUpperKey)
            : base(aBounds)
        {
            this.Key = aKey;
            this.UpperKey = anUpperKey;
        }

        protected override string GetButtonText(List<ModifierKey> currentModifiers)
        {
            if (KeyButtonBase.IsUpper(currentModifiers))
            {
                return this.UpperKey.ToString();
            }
            else
            {
                return this.Key.ToString();
            }
        }
    }

    /// <summary>
    /// This key ignores CapsLock and switches to its upper character only while Shift is held.
    /// </summary>
    public class KeyCapsIndependent : KeyButton
    {
        public KeyCapsIndependent(Rectangle aBounds, char aKey, char anUpperKey)
            : base(aBounds, aKey, anUpperKey)
        {
        }
        protected override string GetButtonText(List<ModifierKey> currentModifiers)
        {
            if (currentModifiers.Contains(ModifierKey.ShiftKey))
                return this.UpperKey.ToString();
            else
                return this.Key.ToString();
        }
    }
}
