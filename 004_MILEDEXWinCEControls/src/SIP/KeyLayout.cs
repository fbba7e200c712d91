/*
 * Builds the button grid of an on-screen keyboard for one of several language layouts and turns
 * pointer events from the owning SipControl into key presses. Setting Layout empties the shared
 * button and modifier lists and runs one Load method. Each Load method walks a Rectangle across
 * the rows with PositionButtonRect and NewRow and appends every button to keyButtons; most finish
 * with LoadEnterButtonAndLastRow, which adds Enter, Shift, space and Caps Lock. DoMouseDown,
 * DoMouseMove and DoMouseUp hit-test that list, keep the pressed key in activeKey and repaint
 * buttons with the shared modifier list and the parent's font. On release the key is reported to
 * the parent and the modifiers are pruned; DoPaint redraws buttons inside a clip rectangle, and
 * Save and Load write and read the button list as XML.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Drawing;

namespace MILEDEX.WinCEControls.SIP
{
    /// <summary>
    /// Holds a keyboard's buttons and its pointer state between events. mouseIsDown and activeKey
    /// carry over from DoMouseDown through DoMouseMove to DoMouseUp, so a key is reported only when
    /// a release follows a recorded press.
    /// </summary>
    [Serializable]
    public class KeyLayout
    {
        /// <summary>
        /// Selects a row indent in NewRow and a backspace size in AddBackSpaceButton. SMALL means
        /// no extra indent and a 45 pixel backspace; BIG means an 11 pixel indent and a backspace
        /// widened to 75 pixels.
        /// </summary>
        private const int SMALL = 1;
        private const int BIG = 2;
        /// <summary>
        /// Gap in pixels between neighbouring buttons. Added to the 45 pixel button size, each
        /// PositionButtonRect step moves 47 pixels right and each NewRow moves 47 pixels down.
        /// </summary>
        private const int SPACE_X = 2;
        private const int SPACE_Y = 2;
        /// <summary>
        /// Size of one standard key. Wider keys are derived from it: BUTTON_WIDTH / 3 = 15 is the
        /// widening step for Enter and the BIG backspace, and the Numeral Enter key spans 3 × 45 +
        /// 2 × 2 = 139 pixels.
        /// </summary>
        private const int BUTTON_WIDTH = 45;
        private const int BUTTON_HEIGHT = 45;
        /// <summary>
        /// Owning control that supplies the font and background colour for painting and receives
        /// KeyPressed and Refresh calls. As a private field it is not written by XmlSerializer, so
        /// Load attaches it after reading a file.
        /// </summary>
        private SipControl parent;
        /// <summary>
        /// Set by DoMouseDown and cleared by DoMouseUp. DoMouseUp ignores a release with no
        /// recorded press, and DoMouseMove presses a newly entered key only while this is true.
        /// </summary>
        private bool mouseIsDown = false;
        /// <summary>
        /// Button currently drawn as pressed, or null. Each new hit is compared with it so the old
        /// key can be abandoned and repainted when the pointer leaves it.
        /// </summary>
        private KeyButtonBase activeKey = null;
        /// <summary>
        /// Backing field for Layout; only the Layout setter assigns it, and that setter also
        /// rebuilds the buttons.
        /// </summary>
        private ButtonLayout layout;

        /// <summary>
        /// Caption text given to every backspace button created in this class.
        /// </summary>
        string BSKey = 'Õ'.ToString();

        /// <summary>
        /// Member order sets the implicit values 0 to 21; the trailing comments record the
        /// positions of the last five. Inserting a member shifts the value of every later one.
        /// </summary>
        public enum ButtonLayout : int
        {
            layoutCzech,
            layoutDanish,
            layoutGermanAustrian,
            layoutUSInternational,
            layoutFrench,
            layoutGreek,
            layoutDutch,
            layoutItalian,
            layoutNorwegian,
            layoutRussian,
            layoutSpanish,
            layoutSwedishFinnish,
            layoutTurkish,
            layoutSpecial,
            layoutNumeral,
            layoutCLIA,
            layoutRomanian,
            layoutPortuguese, // = 17,
            layoutHungarian, // = 18,
            layoutSlovenian, // = 19,
            layoutCroatian,  // = 20,
            layoutSerbian,   // = 21
        }
        /// <summary>
        /// Every button of the current layout, in creation order. TestButtonHit returns the first
        /// one containing the point, and DoPaint draws them in the same order. The list is rebuilt
        /// by the Layout setter or replaced through the KeyButtons setter during deserialization.
        /// </summary>
        private List<KeyButtonBase> keyButtons = new List<KeyButtonBase>();
        /// <summary>
        /// Modifier keys in effect. The list is shared with the buttons through MouseDown, MouseUp,
        /// MouseAbandon and Paint, and DoMouseUp prunes it after each key that is not a combination
        /// key.
        /// </summary>
        private List<ModifierKey> currentModifiers = new List<ModifierKey>();

        /// <summary>
        /// To indentify a KeyButton with a input char, you must get the Font of your PPC,
        /// because the KeyButton will draw the char to make him self.
        /// When you work in Visual Studio in Design Mode, and you load the key definitions in the InitializeComponent() , 
        /// you will get a .NET Framework Font, and it will no work when ther Microsoft.WindowsCE.Forms is run in your device.
        /// </summary>
        /// <param name="aParent"></param>
        /// <param name="layout"></param>
        public KeyLayout(SipControl aParent, ButtonLayout layout)
        {
            // Layout is assigned before parent. The Load methods only add buttons and never read
            // parent, so this order works; painting and pointer handling do dereference parent.
            Layout = layout;
            this.parent = aParent;
        }

        /// <summary>
        /// Parameterless constructor, which XmlSerializer requires. It leaves both lists empty and
        /// parent null; Load then fills the buttons from the file and attaches the parent
        /// afterwards.
        /// </summary>
        public KeyLayout()
        {

        }

        /// <summary>
        /// Public read-write so XmlSerializer can write the buttons and restore them. The setter
        /// replaces the list object, so a reference taken earlier keeps pointing at the old list.
        /// </summary>
        public List<KeyButtonBase> KeyButtons
        {
            get { return keyButtons; }
            set { keyButtons = value; }
        }

        /// <summary>
        /// Left out of the XML so transient modifier state is never saved. It is internal, so only
        /// code inside this assembly can reach it.
        /// </summary>
        [XmlIgnore]
        internal List<ModifierKey> CurrentModifiers
        {
            get { return currentModifiers; }
            set { currentModifiers = value; }
        }


        /// <summary>
        /// The layout from the keyboard.
        /// </summary>
        [XmlIgnore]
        public ButtonLayout Layout
        {
            get
            {
                return layout;
            }
            set
            {
                // The field is stored before any Load method runs, because LoadSpecialChars reads
                // this.Layout to build its KeySetChangeButton.
                layout = value;
                // Both lists are emptied first. Switching layouts therefore replaces the buttons
                // instead of appending to them, and no Shift or Caps Lock from the old layout
                // carries over.
                currentModifiers.Clear();
                keyButtons.Clear();
                // default shares the US International branch, so any integer outside the enum that
                // is cast to ButtonLayout also loads that layout. The last five members reach an
                // empty break and leave the button list empty.
                switch (layout)
                {
                    case ButtonLayout.layoutCzech: LoadCzech(); break;
                    case ButtonLayout.layoutDanish: LoadDanish(); break;
                    case ButtonLayout.layoutGermanAustrian: LoadGermanAustrian(); break;
                    case ButtonLayout.layoutUSInternational:
                    default:
                        LoadUSInternational(); break;
                    case ButtonLayout.layoutFrench: LoadFrench(); break;
                    case ButtonLayout.layoutGreek: LoadGreek(); break;
                    case ButtonLayout.layoutDutch: LoadDutch(); break;
                    case ButtonLayout.layoutItalian: LoadItalian(); break;
                    case ButtonLayout.layoutNorwegian: LoadNorwegian(); break;
                    case ButtonLayout.layoutRussian: LoadRussian(); break;
                    case ButtonLayout.layoutSpanish: LoadSpanish(); break;
                    case ButtonLayout.layoutSwedishFinnish: LoadSwedish(); break;
                    case ButtonLayout.layoutTurkish: LoadTurkish(); break;
                    case ButtonLayout.layoutSpecial: LoadSpecialChars(); break;
                    case ButtonLayout.layoutNumeral: LoadNumeral(); break;
                    case ButtonLayout.layoutCLIA: LoadCLIA(); break;
                    case ButtonLayout.layoutRomanian: LoadRomanian(); break;
                    case ButtonLayout.layoutPortuguese:
                    case ButtonLayout.layoutHungarian:
                    case ButtonLayout.layoutSlovenian:
                    case ButtonLayout.layoutCroatian:
                    case ButtonLayout.layoutSerbian:
                        break;
                }
            }
        }

        /// <summary>
        /// Linear scan in list order: the first button whose Hit accepts the point wins, so where
        /// bounds overlap the button added earlier takes the press. Returns null when the point
        /// misses every button, and callers treat null as no key.
        /// </summary>
        private KeyButtonBase TestButtonHit(int x, int y)
        {
            foreach (KeyButtonBase aButton in keyButtons)
            {
                if (aButton.Hit(x, y))
                    return aButton;
            }
            return null;
        }

        public void DoMouseDown(Graphics g, int xPos, int yPos)
        {
            // The press is recorded before hit-testing, so a later DoMouseUp is honoured even when
            // this press landed between buttons.
            mouseIsDown = true;
            KeyButtonBase aButton = TestButtonHit(xPos, yPos);
            // probably can't happen because mouseout will be the first
            if ((activeKey != null) && (activeKey != aButton))
            {
                // The previously pressed key is released visually and repainted, but it is not
                // reported to the parent.
                activeKey.MouseAbandon(currentModifiers);
                activeKey.Paint(g, activeKey.Bounds, currentModifiers, parent.Font);
            }
            // activeKey becomes the hit button, or null when the press missed every key.
            activeKey = aButton;
            if (aButton != null)
            {
                aButton.MouseDown(currentModifiers);
                aButton.Paint(g, aButton.Bounds, currentModifiers, parent.Font);
                // The caller's Graphics is disposed once the pressed key is painted, so each event
                // needs a fresh Graphics.
                g.Dispose();
            }
            if (aButton != null)
            {
                // The click sound plays only when a key was actually hit.
                Sound.PlayClick();
            }
        }

        public void DoMouseUp(Graphics g, int xPos, int yPos)
        {
            // A release with no recorded press is ignored.
            if (!mouseIsDown)
                return;
            // The flag is cleared first, so DoMouseMove stops pressing keys even if the rest of
            // this method finds no key.
            mouseIsDown = false;
            KeyButtonBase aButton = TestButtonHit(xPos, yPos);
            // if the mousebuttondown was done on a key, and now in the mouseup we moved of this key, the mouseout
            // was not catched.
            if ((activeKey != null) && (activeKey != aButton))
            {
                activeKey.MouseAbandon(currentModifiers);
                activeKey.Paint(g, activeKey.Bounds, currentModifiers, parent.Font);
            }
            // Cleared before the release is handled, so the pressed state ends whether the release
            // lands on a key, on another key or on nothing.
            activeKey = null;
            if (aButton != null)
            {
                // Only the key under the release point is released and reported. If the press
                // started on a different key, that key was abandoned above and nothing is reported
                // for it.
                aButton.MouseUp(currentModifiers);
                aButton.Paint(g, aButton.Bounds, currentModifiers, parent.Font);
                // KeyPressed runs with the modifier list as the button's MouseUp left it, so the
                // parent sees any Shift or Caps Lock for this key before the list is pruned below.
                parent.KeyPressed(aButton);
                // Combination keys, such as the Shift button built in LoadEnterButtonAndLastRow,
                // leave the modifier list intact so the next key is typed with it. The whole
                // control is then repainted so every caption can follow the new state.
                if (aButton.CombinationKey)
                {
                    parent.Refresh();
                }
                else
                {
                    // The case state is captured before pruning, so the repaint below runs only
                    // when it changes. For example, with ShiftKey in the list and no CapsLock,
                    // tapping 'a' reaches the final else branch and empties the list. If IsUpper
                    // turns false as a result, the keyboard is refreshed to show lower-case
                    // captions.
                    bool oldIsUpper = KeyButtonBase.IsUpper(currentModifiers);
                    // Caps Lock stays latched across keys: the list is cut down to just CapsLock,
                    // which drops a one-shot Shift and any other modifier.
                    if (currentModifiers.Contains(ModifierKey.CapsLock))
                    {
                        currentModifiers.Clear();
                        currentModifiers.Add(ModifierKey.CapsLock);
                    }
                    // When a Combined text is sent (using KeyChar(0x100|code), the shift (but not the caps-locked) is removed.
                    else if ((aButton is SpecialKeyButton) && ((aButton as SpecialKeyButton).ButtonType == SpecialKeyButton.SpecialKeyType.sktReturn))
                    {
                        // For the Return key only, a held Shift survives as the sole modifier.
                        // Without Shift the list is not touched here and keeps whatever it holds.
                        if (currentModifiers.Contains(ModifierKey.ShiftKey))
                        {
                            currentModifiers.Clear();
                            currentModifiers.Add(ModifierKey.ShiftKey);
                        }
                    }
                    else
                    {
                        // Any other key ends all modifiers.
                        currentModifiers.Clear();
                    }

                    // Every button in the layout is told the combination sequence ended, not only
                    // the pressed one.
                    foreach (KeyButtonBase keyButton in keyButtons)
                    {
                        keyButton.CombinationKeySequenceEnded();
                    }

                    // The full refresh happens only when the case state flipped. Otherwise an
                    // ordinary keystroke repaints just its own button, done above.
                    if (oldIsUpper != KeyButtonBase.IsUpper(currentModifiers))
                        parent.Refresh();
                }
            }
            // Disposed on every path after the early return, including a release that hit no key.
            g.Dispose();
        }

        public void DoMouseMove(Graphics g, int xPos, int yPos)
        {
            // Runs on every move, pressed or not, and hit-tests the whole list each time.
            KeyButtonBase aButton = TestButtonHit(xPos, yPos);
            // Leaving the active key releases it visually without reporting it and clears
            // activeKey, so sliding off a key cancels it.
            if ((activeKey != null) && (activeKey != aButton))
            {
                activeKey.MouseAbandon(currentModifiers);
                activeKey.Paint(g, activeKey.Bounds, currentModifiers, parent.Font);
                activeKey = null;
            }
            // While the pointer is down, entering a different key presses and repaints that key.
            // Dragging across the keyboard moves the highlight, and DoMouseUp reports whichever
            // key is under the final release point.
            if (mouseIsDown && (activeKey != aButton))
            {
                activeKey = aButton;
                aButton.MouseDown(currentModifiers);
                aButton.Paint(g, aButton.Bounds, currentModifiers, parent.Font);
            }
            // The caller's Graphics is disposed after each move, so every call needs a fresh one.
            g.Dispose();
        }

        public void DoPaint(Graphics canvas, Rectangle clipRect)
        {
            // The canvas is filled with the parent's background colour first. Then only the
            // buttons whose Bounds intersect clipRect are drawn, and each receives clipRect rather
            // than its own Bounds.
            canvas.Clear(parent.BackColor);
            foreach (KeyButtonBase aButton in keyButtons)
            {
                if (clipRect.IntersectsWith(aButton.Bounds))
                {
                    aButton.Paint(canvas, clipRect, currentModifiers, parent.Font);
                }
            }

        }

        public void Save(string fileName)
        {
            // XmlSerializer writes only public read-write members, here KeyButtons. Layout and
            // CurrentModifiers carry XmlIgnore, and parent, activeKey and mouseIsDown are private,
            // so the file holds just the buttons.
            XmlSerializer s = new XmlSerializer(typeof(KeyLayout));

            // StreamWriter creates or overwrites fileName, and the using block closes it after
            // writing, including when Serialize throws.
            using (StreamWriter writer = new StreamWriter(fileName))
                s.Serialize(writer, this);
        }

        /// <summary>
        /// The result comes through the out parameter: read from fileName when that file exists,
        /// otherwise a new US International layout bound to aParent.
        /// </summary>
        public static void Load(SipControl aParent, string fileName, out KeyLayout keyLayout)
        {
            if (File.Exists(fileName))
            {
                XmlSerializer s = new XmlSerializer(typeof(KeyLayout));
                using (StreamReader reader = new StreamReader(fileName))
                    keyLayout = (KeyLayout)s.Deserialize(reader);
                // parent is not stored in the XML, so it is attached after reading; painting and
                // key reporting dereference it.
                keyLayout.parent = aParent;
            }
            else
                keyLayout = new KeyLayout(aParent, ButtonLayout.layoutUSInternational);
        }

        #region Helper methods

        #region 1 char button
        /// <summary>
        /// Both captions come from one character through Char.ToLower and Char.ToUpper, which use
        /// the current culture. 'q' gives 'q' and 'Q', and 'ç' gives 'ç' and 'Ç'. A digit or symbol
        /// such as ',' gives the same character twice.
        /// </summary>
        private KeyButton CreateNormalButton(Rectangle posRect, Char aKey)
        {
            return CreateNormalButton(posRect, Char.ToLower(aKey), Char.ToUpper(aKey));
        }
        /// <summary>
        /// Builds a KeyButton at posRect and appends it to keyButtons, so creation order is both
        /// hit-test and paint order. The button is returned so callers can adjust it, as
        /// LoadSpecialChars does with Enabled.
        /// </summary>
        private KeyButton CreateNormalButton(Rectangle posRect, Char aLowerKey, Char aUpperKey)
        {
            KeyButton aButton = new KeyButton(posRect, aLowerKey, aUpperKey);
            keyButtons.Add(aButton);
            return aButton;
        }
        #endregion

        /// <summary>
        /// Appends a KeyCapsIndependent button and returns it through its KeyButton base type. Most
        /// layouts use it for the digit row, with the digit first and the shifted symbol second,
        /// for example '1' and '!'.
        /// </summary>
        private KeyButton CreateCapsIndependentButton(Rectangle posRect, Char aLowerKey, Char aUpperKey)
        {
            KeyCapsIndependent aButton = new KeyCapsIndependent(posRect, aLowerKey, aUpperKey);
            keyButtons.Add(aButton);
            return aButton;
        }
        /// <summary>
        /// Appends the same plain KeyButton as the two-character CreateNormalButton. Layouts call
        /// it for accent characters such as '´', '`', '^' and '¨'.
        /// </summary>
        private KeyButton CreateDeadKeyButton(Rectangle posRect, Char aLowerKey, Char aUpperKey)
        {
            KeyButton aButton = new KeyButton(posRect, aLowerKey, aUpperKey);
            keyButtons.Add(aButton);
            return aButton;
        }

        /// <summary>
        /// Returns the rectangle one slot to the right: 45 pixels of width plus the 2 pixel gap. A
        /// key at x=2 is followed by one at x=49, then x=96. Rectangle is a struct, so the caller's
        /// copy is unchanged until it assigns the result.
        /// </summary>
        private Rectangle PositionButtonRect(Rectangle r)
        {
            r.Offset(BUTTON_WIDTH + SPACE_X, 0);
            return r;
        }

        /// <summary>
        /// Shortcut for a new row with no extra indent, starting at x=2.
        /// </summary>
        private Rectangle NewRow(Rectangle r)
        {
            return NewRow(r, SMALL);
        }
        /// <summary>
        /// Moves r down one row (45 + 2 = 47 pixels) and back to the left margin, then adds an
        /// indent that grows by 11 pixels per level, since (int)(5.5 * 2.0) = 11. SMALL (1) starts
        /// at x=2, BIG (2) at 13, 3 at 24 and 4 at 35, so the rows step right one above another.
        /// </summary>
        private Rectangle NewRow(Rectangle r, int row)
        {
            const double big = 5.5;
            switch (row)
            {
                // default shares the SMALL branch, so any row value other than 2, 3 or 4 gets no
                // indent.
                case SMALL:
                default:
                    // Offsetting by -r.Left cancels the current x before the margin is added, so
                    // the result does not depend on where the previous row ended.
                    r.Offset(-r.Left + SPACE_X, BUTTON_HEIGHT + SPACE_Y);
                    break;
                case BIG:
                    r.Offset(-r.Left + SPACE_X + (int)(big * 2.0), BUTTON_HEIGHT + SPACE_Y);
                    break;
                case 3:
                    r.Offset(-r.Left + SPACE_X + (int)(big * 2.0 * 2.0), BUTTON_HEIGHT + SPACE_Y);
                    break;
                case 4:
                    r.Offset(-r.Left + SPACE_X + (int)(big * 2.0 * 3.0), BUTTON_HEIGHT + SPACE_Y);
                    break;
            }
            return r;
        }

        #region multiple buttons on 1 row
        private List<KeyButton> CreateNormalButtons(List<Char> buttonChars, Rectangle r)
        {
            List<KeyButton> result = new List<KeyButton>();
            foreach (Char c in buttonChars)
            {
                result.Add(CreateNormalButton(r, c));
            }
            return result;
        }
        #endregion

        /// <summary>
        /// BIG widens the key from 45 to 75 pixels and keeps its left edge. Inflate(15, 0) moves x
        /// 15 to the left and adds 30 to the width, then Offset(15, 0) moves it back. For example,
        /// r at x=541 stays at x=541 with width 75, so its right edge is 616. SMALL or any other
        /// value keeps the 45 pixel rectangle.
        /// </summary>
        private Rectangle AddBackSpaceButton(Rectangle r, int size)
        {
            if (size == BIG)
            {
                r.Inflate(BUTTON_WIDTH / 3, 0);
                r.Offset(BUTTON_WIDTH / 3, 0);
            }
            keyButtons.Add(new SpecialKeyButton(r, BSKey, SpecialKeyButton.SpecialKeyType.sktBackspace));
            return r;
        }

        /// <summary>
        /// Places Enter in the slot r, widened to 75 pixels with its left edge kept, the same way
        /// as a BIG backspace. Then adds the final row used by most layouts: Shift, a space bar and
        /// Caps Lock.
        /// </summary>
        private void LoadEnterButtonAndLastRow(Rectangle r)
        {
            r.Inflate(BUTTON_WIDTH / 3, 0);
            r.Offset(BUTTON_WIDTH / 3, 0);
            keyButtons.Add(new SpecialKeyButton(r, "Enter", SpecialKeyButton.SpecialKeyType.sktReturn));
            // -BUTTON_WIDTH / 3 is -15, so shrinking brings the width back to 45 but leaves x 15
            // pixels further right. NewRow below resets x to the margin, so only y and height
            // carry over.
            r.Inflate(-BUTTON_WIDTH / 3, 0);

            r = NewRow(r); // Last row of keys in all layouts
            // The last row takes r's y and height from NewRow but uses fixed widths. Each x adds
            // the previous widths plus a 2 pixel gap: Shift sits at x=2 and is 135 wide, space at
            // 2 + 135 + 2 = 139 and 348 wide, Caps Lock at 139 + 348 + 2 = 489, ending at x=624.
            Rectangle r1 = new Rectangle(r.X, r.Y, 135, r.Height);
            Rectangle r2 = new Rectangle(r.X + 135 + SPACE_X, r.Y, 348, r.Height);
            Rectangle r3 = new Rectangle(r.X + 135 + SPACE_X + 348 + SPACE_X, r.Y, 135, r.Height);
            ModifierKeyButton buttonMOD1 = new ModifierKeyButton(r1, ModifierKey.ShiftKey, "Shift");
            // As a combination key, Shift makes DoMouseUp keep the modifier list after it, so
            // Shift applies to the following key.
            buttonMOD1.CombinationKey = true;
            keyButtons.Add(buttonMOD1);
            // The space bar is an ordinary KeyButton that sends ' ' in both cases.
            keyButtons.Add(new KeyButton(r2, ' ', ' '));
            ModifierKeyButton buttonMOD2 = new ModifierKeyButton(r3, ModifierKey.CapsLock, "CAPS LOCK");
            // A toggle-style button. Whenever CapsLock is in the modifier list, DoMouseUp keeps it
            // there across ordinary keys.
            buttonMOD2.Style = KeyButtonBase.ButtonStyle.bsToggleButton;
            keyButtons.Add(buttonMOD2);
        }
        #endregion

        #region LoadCzech
        /// <summary>
        /// Builds the Czech buttons in the shared five-row grid. The number row has 13 keys from
        /// x=2 to 611, the next rows are indented 13, 24 and 35 pixels, backspace ends row two and
        /// LoadEnterButtonAndLastRow ends row four. On the number row each digit key has a Czech
        /// letter as its second character, for example '2' with 'ě'.
        /// </summary>
        private void LoadCzech()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, ';', '°');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '+');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', 'ě');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', 'š');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', 'č');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', 'ř');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', 'ž');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', 'ý');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', 'á');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', 'í');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', 'é');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '%', '=');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, 'ˇ', '´');
            r = PositionButtonRect(r);

            // Row two starts at x=13. Its 11 letters and the ')' key fill 12 slots, so the
            // backspace lands at 13 + 12 × 47 = 577 and ends at 622.
            r = NewRow(r, BIG);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', 'ú' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }

            // The pair is given explicitly, so ')' is the first character and '(' the second.
            CreateNormalButton(r, ')', '(');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            // Row three starts at x=24 and holds 12 keys; it has no backspace or Enter.
            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'ů' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '§', '!');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '\"', '\'');
            r = PositionButtonRect(r);

            // Row four starts at x=35. Its 11 keys end at 35 + 10 × 47 + 45 = 550, so Enter's slot
            // starts at 552.
            r = NewRow(r, 4);
            CreateNormalButton(r, '\\', '|');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', '?');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadDanish
        /// <summary>
        /// Danish characters in the same grid as LoadCzech. 'å', 'æ' and 'ø' use the one-character
        /// overload, which pairs each with its upper-case form from Char.ToUpper.
        /// </summary>
        private void LoadDanish()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '½', '§');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '\"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '#');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '¤');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '/');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', ')');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', '=');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '+', '?');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, '´', '`');
            r = PositionButtonRect(r);

            // Row two holds 11 letters and an accent key, so the backspace lands at 13 + 12 × 47 =
            // 577.
            r = NewRow(r, BIG);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', 'å' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateDeadKeyButton(r, '¨', '^');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            // Row three: 11 letters plus the '\'' key fill 12 slots from x=24.
            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'æ', 'ø' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '\'', '*');
            r = PositionButtonRect(r);

            // Row four: '<', seven letters and three punctuation keys make 11 slots from x=35, so
            // Enter starts at 552.
            r = NewRow(r, 4);
            CreateNormalButton(r, '<', '>');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadGermanAustrian
        /// <summary>
        /// QWERTZ arrangement: 'z' sits in row two and 'y' opens the letters of row four. 'ß' is
        /// explicitly paired with '?', and the umlaut letters use the one-character overload.
        /// </summary>
        private void LoadGermanAustrian()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '^', '°');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '\"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '§');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '$');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '/');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', ')');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', '=');
            r = PositionButtonRect(r);

            CreateNormalButton(r, 'ß', '?');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, '´', '`');
            r = PositionButtonRect(r);

            // Row two holds 11 letters and '+', so the backspace lands at 577, as in the Danish
            // layout.
            r = NewRow(r, BIG);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'z', 'u', 'i', 'o', 'p', 'ü' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '+', '*');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'ö', 'ä' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '#', '\'');
            r = PositionButtonRect(r);

            // Row four starts with '<' at x=35, followed by seven letters and three punctuation
            // keys.
            r = NewRow(r, 4);
            CreateNormalButton(r, '<', '>');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'y', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadUSInternational
        /// <summary>
        /// The fallback layout, also built by Load when no file exists. Row two has 13 keys and no
        /// backspace. Row three ends with a BIG backspace at x = 24 + 11 × 47 = 541, 75 pixels
        /// wide. Row four holds 10 keys, so Enter starts at 35 + 10 × 47 = 505.
        /// </summary>
        private void LoadUSInternational()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateDeadKeyButton(r, '`', '~');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '@');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '#');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '$');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '^');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '*');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', ')');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '=', '+');
            r = PositionButtonRect(r);

            // NewRow(r, 2) is the same as NewRow(r, BIG): an indent of 13.
            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '[', '{');
            r = PositionButtonRect(r);
            CreateNormalButton(r, ']', '}');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '\\', '|');
            r = PositionButtonRect(r);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ';', ':');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, '\'', '\"');
            r = PositionButtonRect(r);
            // Row three holds 9 letters and two punctuation keys before this widened backspace.
            AddBackSpaceButton(r, BIG);

            r = NewRow(r, 4);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', '<');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', '>');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '/', '?');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadFrench
        /// <summary>
        /// AZERTY arrangement: 'a' and 'z' open row two, 'q' opens row three and 'w' follows '&lt;'
        /// in row four. Each digit key's second character is a symbol or an accented letter, for
        /// example '2' with 'é'. The first key pairs '²' with a space.
        /// </summary>
        private void LoadFrench()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '²', ' ');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', 'é');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '\"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '\'');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '-');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', 'è');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '_');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', 'ç');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', 'à');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '°', ')');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '+', '=');
            r = PositionButtonRect(r);

            // Row two: 10 letters, an accent key and '$' fill 12 slots from x=13, then the
            // backspace at 577.
            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'a', 'z', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateDeadKeyButton(r, '^', '\"');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '$', '£');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'q', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, 'ù', '%');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '*', 'µ');
            r = PositionButtonRect(r);

            // Row four: '<', six letters and four punctuation keys make 11 slots, so Enter starts
            // at 552.
            r = NewRow(r, 4);
            CreateNormalButton(r, '<', '>');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'w', 'x', 'c', 'v', 'b', 'n' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', '?');
            r = PositionButtonRect(r);
            CreateNormalButton(r, ';', '.');
            r = PositionButtonRect(r);
            CreateNormalButton(r, ':', '/');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '!', '§');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadGreek
        /// <summary>
        /// Greek letters use the one-character overload, so each gets its upper-case form from
        /// Char.ToUpper. The number row and its punctuation match the US layout.
        /// </summary>
        private void LoadGreek()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '`', '~');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '@');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '#');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '$');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '^');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '*');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', ')');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '=', '+');
            r = PositionButtonRect(r);

            // Row two opens with ';' and 'ς', each paired explicitly, then eight letters and two
            // bracket keys: 12 slots from x=13, with the backspace at 577.
            r = NewRow(r, 2);

            CreateNormalButton(r, ';', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, 'ς', '΅');
            r = PositionButtonRect(r);

            List<Char> chars;
            chars = new List<char>(new Char[] { 'ε', 'ρ', 'τ', 'υ', 'θ', 'ι', 'ο', 'π' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '[', '{');
            r = PositionButtonRect(r);
            CreateNormalButton(r, ']', '}');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            // Row three: nine letters and three further keys, 12 slots from x=24.
            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'α', 'σ', 'δ', 'φ', 'γ', 'η', 'ξ', 'κ', 'λ' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateDeadKeyButton(r, '´', '¨');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '\'', '"');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '\\', '|');
            r = PositionButtonRect(r);

            // Row four: '<', seven letters and three punctuation keys make 11 slots, so Enter
            // starts at 552.
            r = NewRow(r, 4);
            CreateNormalButton(r, '<', '>');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'ζ', 'χ', 'ψ', 'ω', 'β', 'ν', 'μ' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', '<');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', '>');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '/', '?');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadDutch
        /// <summary>
        /// Dutch arrangement in the shared grid, with accent keys in rows one, two and three.
        /// </summary>
        private void LoadDutch()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '@', '§');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '\"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '#');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '$');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '_');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', ')');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', '\'');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '/', '?');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, '°', '~');
            r = PositionButtonRect(r);

            // Row two: 10 letters, an accent key and '*' fill 12 slots, then the backspace at 577.
            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateDeadKeyButton(r, '¨', '^');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '*', '|');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            // Row three: nine letters and three further keys, 12 slots from x=24.
            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '+', '±');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, '´', '`');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '<', '>');
            r = PositionButtonRect(r);

            // Row four opens with ']' paired with '['; its 11 slots put Enter at 552.
            r = NewRow(r, 4);
            CreateNormalButton(r, ']', '[');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '-', '=');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadItalian
        /// <summary>
        /// Italian arrangement. The accented letters are paired explicitly, for example 'è' with
        /// 'é', so their second character does not come from Char.ToUpper.
        /// </summary>
        private void LoadItalian()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '\\', '|');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '£');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '$');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '/');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', ')');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', '=');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '\'', '?');
            r = PositionButtonRect(r);
            CreateNormalButton(r, 'ì', '^');
            r = PositionButtonRect(r);

            // Row two: 10 letters and two further keys, then the backspace at 577.
            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, 'è', 'é');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '+', '*');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, 'ò', 'ç');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, 'à', '°');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, 'ù', '§');
            r = PositionButtonRect(r);

            // Row four has no leading '<' key. Its 10 keys start at x=35, so Enter starts at 35 +
            // 10 × 47 = 505.
            r = NewRow(r, 4);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadNorwegian
        /// <summary>
        /// Norwegian arrangement. It matches the Danish rows except that row three puts 'ø' before
        /// 'æ'.
        /// </summary>
        private void LoadNorwegian()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '|', '§');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '#');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '¤');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '/');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', ')');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', '=');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '+', '?');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '\\', '`');
            r = PositionButtonRect(r);

            // Row two: 11 letters and an accent key, then the backspace at 577.
            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', 'å' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateDeadKeyButton(r, '¨', '^');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'ø', 'æ' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '\'', '*');
            r = PositionButtonRect(r);

            // Row four: '<', seven letters and three punctuation keys, so Enter starts at 552.
            r = NewRow(r, 4);
            CreateNormalButton(r, '<', '>');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadRussian
        /// <summary>
        /// Cyrillic letters use the one-character overload. Row two holds 12 letters plus '\\' and
        /// has no backspace. Row three's 11 letters are followed by a BIG backspace at x = 24 + 11
        /// × 47 = 541. Row four has 10 keys, so Enter starts at 505.
        /// </summary>
        private void LoadRussian()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, 'ë', 'Ë');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '№');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', ';');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', ':');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '?');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '*');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', ')');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '=', '+');
            r = PositionButtonRect(r);

            // Row two fills 13 slots from x=13, ending at 13 + 12 × 47 + 45 = 622.
            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<Char>(new Char[] { 'й', 'ц', 'у', 'к', 'е', 'н', 'г', 'ш', 'щ', 'з', 'х', 'ъ' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '\\', '/');
            r = PositionButtonRect(r);

            r = NewRow(r, 3);
            chars = new List<Char>(new Char[] { 'ф', 'ы', 'в', 'а', 'п', 'р', 'о', 'л', 'д', 'ж', 'э' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            AddBackSpaceButton(r, BIG);

            r = NewRow(r, 4);
            chars = new List<Char>(new Char[] { 'я', 'ч', 'с', 'м', 'и', 'т', 'ь', 'б', 'ю' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '.', ',');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadTurkish
        /// <summary>
        /// Turkish arrangement. 'ğ', 'ü', 'ş', 'ö' and 'ç' use the one-character overload. Row
        /// two's 12 letters put the backspace at 577, and row four has 11 slots.
        /// </summary>
        private void LoadTurkish()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '"', 'é');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '\'');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '^');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '+');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '/');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', ')');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', '=');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '*', '?');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, '-', '_');
            r = PositionButtonRect(r);

            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', 'ğ', 'ü' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            AddBackSpaceButton(r, SMALL);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'ş' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            // Pairing 'i' with 'İ' explicitly fixes this key's upper form independently of the
            // current culture, which Char.ToUpper would consult.
            CreateNormalButton(r, 'i', 'İ');
            r = PositionButtonRect(r);
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);

            // Row four: '<', nine letters and '.', 11 slots from x=35, so Enter starts at 552.
            r = NewRow(r, 4);
            CreateNormalButton(r, '<', '>');
            r = PositionButtonRect(r);
            chars = new List<Char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm', 'ö', 'ç' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadSpecialChars
        /// <summary>
        /// A compact character pad rather than a full keyboard. The top row has ten digit buttons
        /// created disabled, the second row ten characters and a backspace, and the third row a
        /// single KeySetChangeButton. It does not call LoadEnterButtonAndLastRow, so it has no
        /// Enter, Shift, space bar or Caps Lock.
        /// </summary>
        private void LoadSpecialChars()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            List<Char> chars;
            chars = new List<char>(new Char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
            foreach (Char c in chars)
            {
                KeyButton aButton = CreateNormalButton(r, c);
                // The digits are created through the normal helper and then switched off via
                // Enabled.
                aButton.Enabled = false;
                r = PositionButtonRect(r);
            }

            // NewRow with no indent: the second row starts at x=2, y=49. Its ten keys end at 2 + 9
            // × 47 + 45 = 470, so the backspace takes the next slot at x=472.
            r = NewRow(r);
            chars = new List<char>(new Char[] { 'å', 'ä', 'ö', '-', '!', '\"', '%', '&', '?', '*' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            keyButtons.Add(new SpecialKeyButton(r, BSKey, SpecialKeyButton.SpecialKeyType.sktBackspace));
            r = PositionButtonRect(r);
            // NewRow resets x to 2 on the third row, and the two steps below place the last button
            // at x = 2 + 2 × 47 = 96.
            r = NewRow(r);

            r = PositionButtonRect(r);
            r = PositionButtonRect(r);
            // aButtons refers to the same list as keyButtons, so adding to it adds to the layout.
            List<KeyButtonBase> aButtons = keyButtons;
            // Built with this.Layout, which the Layout setter already set to layoutSpecial before
            // calling this method.
            KeySetChangeButton aButton1 = new KeySetChangeButton(r, this.Layout, "Return");
            aButton1.Style = KeyButtonBase.ButtonStyle.bsToggleButton;
            aButtons.Add(aButton1);

        }
        #endregion

        #region LoadSwedish
        /// <summary>
        /// Starts directly with the digit keys, so the number row has 12 keys and a backspace in
        /// the 13th slot at x = 2 + 12 × 47 = 566. Unlike most layouts, no backspace ends row two.
        /// Row four has no leading '&lt;' key, so Enter starts at 35 + 10 × 47 = 505.
        /// </summary>
        private void LoadSwedish()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '\"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '#');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '¤');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '/');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', ')');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', '=');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '+', '?');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, '´', '`');
            r = PositionButtonRect(r);
            keyButtons.Add(new SpecialKeyButton(r, BSKey, SpecialKeyButton.SpecialKeyType.sktBackspace));
            r = PositionButtonRect(r);

            // Row two: 11 letters and an accent key, 12 slots from x=13.
            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', 'å' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateDeadKeyButton(r, '^', '¨');
            r = PositionButtonRect(r);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'ö', 'ä' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '\'', '*');
            r = PositionButtonRect(r);

            r = NewRow(r, 4);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region LoadSpanish
        /// <summary>
        /// Spanish arrangement with explicit pairs for '¡'/'¿' and '°'/'ª'. Row two's 12 keys put
        /// the backspace at 577, and row four has 11 slots.
        /// </summary>
        private void LoadSpanish()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, '°', 'ª');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '\"');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '·');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '$');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '/');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', ')');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', '=');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '\'', '?');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '¡', '¿');
            r = PositionButtonRect(r);

            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateDeadKeyButton(r, '`', '^');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '+', '*');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'ñ' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateDeadKeyButton(r, '´', '¨');
            r = PositionButtonRect(r);
            // 'ç' uses the one-character overload, so its second character comes from
            // Char.ToUpper.
            CreateNormalButton(r, 'ç');
            r = PositionButtonRect(r);

            r = NewRow(r, 4);
            CreateNormalButton(r, '<', '>');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion

        #region Numeral
        /// <summary>
        /// A numeric pad starting at x=212, with four rows and no Shift or Caps Lock row. The rows
        /// are 7 8 9 and backspace, 4 5 6 and '.', 1 2 3 and ',', then 0 and a wide Enter. The
        /// digit keys are caps-independent buttons.
        /// </summary>
        private void LoadNumeral()
        {
            int x = 212;
            int y = 2;
            Rectangle r = new Rectangle(x, y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateCapsIndependentButton(r, '7', '7');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '8');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', '9');
            r = PositionButtonRect(r);
            // The fourth column starts at 212 + 3 × 47 = 353.
            keyButtons.Add(new SpecialKeyButton(r, BSKey, SpecialKeyButton.SpecialKeyType.sktBackspace));

            // Unlike NewRow, this returns to x=212 rather than the left margin, since it offsets
            // by 212 - r.Left, and moves down 47 pixels.
            r.Offset(x - r.Left, BUTTON_HEIGHT + SPACE_Y);
            CreateCapsIndependentButton(r, '4', '4');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '5');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '6');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', '.');

            r.Offset(x - r.Left, BUTTON_HEIGHT + SPACE_Y);
            CreateCapsIndependentButton(r, '1', '1');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '2');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '2');
            r = PositionButtonRect(r);
            CreateNormalButton(r, ',', ',');

            r.Offset(x - r.Left, BUTTON_HEIGHT + SPACE_Y);
            CreateCapsIndependentButton(r, '0', '0');
            r = PositionButtonRect(r);
            // Enter starts in the slot after '0' at x=259 and is widened to 3 × 45 + 2 × 2 = 139
            // pixels. It ends at 398, the right edge of the ',' column above (353 + 45).
            r.Width = BUTTON_WIDTH * 3 + SPACE_X * 2;
            keyButtons.Add(new SpecialKeyButton(r, "Enter", SpecialKeyButton.SpecialKeyType.sktReturn));
        }

        #endregion

        #region LoadCLIA
        /// <summary>
        /// Five rows like the other layouts, but the number row has no leading key and several keys
        /// carry the same character in both cases, for example '=' with '='. The last row is
        /// written out here instead of using LoadEnterButtonAndLastRow, and it has a narrower space
        /// bar.
        /// </summary>
        private void LoadCLIA()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateCapsIndependentButton(r, '1', '1');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '2');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '3');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '4');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '5');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '6');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '7');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '8');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', ')');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '=', '=');
            r = PositionButtonRect(r);

            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '[', '[');
            r = PositionButtonRect(r);
            // The ']' key is not followed by PositionButtonRect. NewRow resets x anyway, so only
            // the y position carries over.
            CreateNormalButton(r, ']', ']');

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            // Row three's nine letters end at 24 + 8 × 47 + 45 = 445, so the BIG backspace starts
            // at 447 and is 75 pixels wide.
            AddBackSpaceButton(r, BIG);

            r = NewRow(r, 4);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, '<', '<');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '>', '>');
            r = PositionButtonRect(r);
            // Enter is widened to 75 pixels with its left edge kept at 35 + 9 × 47 = 458, as in
            // LoadEnterButtonAndLastRow.
            r.Inflate(BUTTON_WIDTH / 3, 0);
            r.Offset(BUTTON_WIDTH / 3, 0);
            keyButtons.Add(new SpecialKeyButton(r, "Enter", SpecialKeyButton.SpecialKeyType.sktReturn));
            r.Inflate(-BUTTON_WIDTH / 3, 0);

            r = NewRow(r);
            Rectangle r1 = new Rectangle(r.X, r.Y, 135, r.Height);
            // The space bar is 300 pixels instead of 348, and Caps Lock moves left by the
            // difference of 48. That gives x = 2 + 135 + 2 + 348 + 2 - 48 = 441, the same 2 pixel
            // gap after the space bar, which ends at 139 + 300 = 439.
            Rectangle r2 = new Rectangle(r.X + 135 + SPACE_X, r.Y, 300, r.Height);
            Rectangle r3 = new Rectangle(r.X + 135 + SPACE_X + 348 + SPACE_X - 48, r.Y, 135, r.Height);
            ModifierKeyButton buttonMOD1 = new ModifierKeyButton(r1, ModifierKey.ShiftKey, "Shift");
            // As in the shared last row, Shift is a combination key, so DoMouseUp keeps the
            // modifier list after it.
            buttonMOD1.CombinationKey = true;
            keyButtons.Add(buttonMOD1);
            keyButtons.Add(new KeyButton(r2, ' ', ' '));
            ModifierKeyButton buttonMOD2 = new ModifierKeyButton(r3, ModifierKey.CapsLock, "CAPS LOCK");
            buttonMOD2.Style = KeyButtonBase.ButtonStyle.bsToggleButton;
            keyButtons.Add(buttonMOD2);
        }

        #endregion

        #region LoadRomanian
        /// <summary>
        /// Romanian arrangement. 'ă' and 'ş' use the one-character overload, while 'î' and 'ţ' are
        /// paired explicitly with 'Î' and 'Ţ'.
        /// </summary>
        private void LoadRomanian()
        {
            Rectangle r = new Rectangle(SPACE_X, SPACE_Y, BUTTON_WIDTH, BUTTON_HEIGHT);

            CreateNormalButton(r, ';', '°');
            r = PositionButtonRect(r);

            CreateCapsIndependentButton(r, '1', '!');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '2', '@');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '3', '#');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '4', '$');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '5', '%');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '6', '^');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '7', '&');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '8', '*');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '9', '(');
            r = PositionButtonRect(r);
            CreateCapsIndependentButton(r, '0', ')');
            r = PositionButtonRect(r);

            CreateNormalButton(r, '-', '_');
            r = PositionButtonRect(r);
            CreateDeadKeyButton(r, '=', '+');
            r = PositionButtonRect(r);

            // Row two: 11 letters and the 'î' key, then the backspace at 577.
            r = NewRow(r, 2);
            List<Char> chars;
            chars = new List<char>(new Char[] { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', 'ă' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, 'î', 'Î');
            r = PositionButtonRect(r);
            AddBackSpaceButton(r, SMALL);

            r = NewRow(r, 3);
            chars = new List<char>(new Char[] { 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'ş' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, 'ţ', 'Ţ');
            r = PositionButtonRect(r);

            // Row four opens with '\\' paired with '|'; its 11 slots put Enter at 552.
            r = NewRow(r, 4);
            CreateNormalButton(r, '\\', '|');
            r = PositionButtonRect(r);
            chars = new List<char>(new Char[] { 'z', 'x', 'c', 'v', 'b', 'n', 'm' });
            foreach (Char c in chars)
            {
                CreateNormalButton(r, c);
                r = PositionButtonRect(r);
            }
            CreateNormalButton(r, ',', ';');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '.', ':');
            r = PositionButtonRect(r);
            CreateNormalButton(r, '/', '?');
            r = PositionButtonRect(r);

            LoadEnterButtonAndLastRow(r);
        }
        #endregion
    }
}
