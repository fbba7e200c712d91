/*
 * Runs a full-screen form that lets the user pick one language region (Central Europe, Eastern
 * Europe or Asia) or English only. On load it asks the system for its supported locales through
 * EnumSystemLocales and enables the language checkboxes whose locale strings match. Each enabled
 * language is then checked only if a folder named by its code exists under
 * Controller.LANGUAGE_SOURCE_DIRECTORY, and disabled if not. A region checkbox and its panel stay
 * enabled only if one of its languages ended up checked, and CheckedRegionsControl preselects a
 * region when none is chosen. The CheckStateChanged handlers keep the region choices mutually
 * exclusive, and OK validates the choice and hides the form, leaving the public checkboxes
 * readable.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Globalization;
using MILEDEX.WinCEControls;
#endregion

namespace PostUpdate
{
    public class FormSelectLanguageGroup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Captured once when the form is constructed; CheckedRegionsControl compares it exactly
        /// with "en-US", so a neutral name such as "hu" or another English culture does not trigger
        /// the English-only default.
        /// </summary>
        private string currentLocaleName = CultureInfo.CurrentCulture.Name; // "hu","hu-HU", "en-US"

        /// <summary>
        /// Static because the static Callback fills it; it is shared by every instance, and
        /// EnumLocales clears it before each enumeration, so it holds only the last run's strings.
        /// </summary>
        private static List<string> allLocales = new System.Collections.Generic.List<string>();

        #region localization
        /// <summary>
        /// Matches the native locale callback: it receives one locale string per call, and a
        /// nonzero return tells the enumeration to continue.
        /// </summary>
        public delegate int LOCALE_ENUMPROC(string s);
        /// <summary>
        /// Appends every string it is given and always returns 1, so the enumeration runs to the
        /// end; duplicates, if any were reported, would simply be added twice.
        /// </summary>
        public static int Callback(string s) { allLocales.Add(s); return 1; }

        /// <summary>
        /// P/Invoke into coredll.dll, the Windows CE system library; the delegate is marshalled as
        /// a native function pointer for the duration of the call.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "EnumSystemLocales")]
        private static extern int EnumSystemLocales(LOCALE_ENUMPROC l, LocaleFlags lf);

        /// <summary>
        /// Refills allLocales synchronously: the native call invokes Callback once per supported
        /// locale before returning, so the list is complete when EnumLocales returns and the local
        /// delegate is no longer needed.
        /// </summary>
        private void EnumLocales()
        {
            allLocales.Clear();
            LOCALE_ENUMPROC dele = new FormSelectLanguageGroup.LOCALE_ENUMPROC(FormSelectLanguageGroup.Callback);
            EnumSystemLocales(dele, LocaleFlags.Supported);
        }

        /// <summary>
        /// Flag values passed to EnumSystemLocales; Installed limits the enumeration to installed
        /// locales, Supported lists every locale the system supports, and only Supported is used
        /// here.
        /// </summary>
        public enum LocaleFlags : uint
        {
            Installed   = 0x1,
            Supported   = 0x2,
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private MILEDEX.WinCEControls.TransparentPanel pnlCentralEurope;
        private MILEDEX.WinCEControls.TransparentPanel pnlEasternEurope;
        private MILEDEX.WinCEControls.TransparentPanel transparentPanel3;
        private System.Windows.Forms.Button btnOK;
        private MILEDEX.WinCEControls.TransparentPanel pnlAsia;

        /// <summary>
        /// Public so the code that shows the form can read the chosen region and languages after
        /// the form is hidden.
        /// </summary>
        public MILEDEX.WinCEControls.CheckBoxSound cbCentralEurope;
        public MILEDEX.WinCEControls.CheckBoxSound cbEasternEurope;
        public System.Windows.Forms.CheckBox cbHungarian;
        public System.Windows.Forms.CheckBox cbSlovenian;
        public System.Windows.Forms.CheckBox cbCroatian;
        public System.Windows.Forms.CheckBox cbPortuguese;
        public System.Windows.Forms.CheckBox cbSerbian;
        public System.Windows.Forms.CheckBox cbRomanian;
        public System.Windows.Forms.CheckBox cbItalian;
        public System.Windows.Forms.CheckBox cbGerman;
        public System.Windows.Forms.CheckBox cbFrench;
        public System.Windows.Forms.CheckBox cbDutch;
        public System.Windows.Forms.CheckBox cbDanish;
        public System.Windows.Forms.CheckBox cbCzech;
        public System.Windows.Forms.CheckBox cbNorwegian;
        public System.Windows.Forms.CheckBox cbTurkish;
        public System.Windows.Forms.CheckBox cbSwedish;
        public System.Windows.Forms.CheckBox cbSpanish;
        public System.Windows.Forms.CheckBox cbRussian;
        public MILEDEX.WinCEControls.CheckBoxSound cbAsia;
        public System.Windows.Forms.CheckBox cbArabic;
        public System.Windows.Forms.CheckBox cbChinese;
        public MILEDEX.WinCEControls.CheckBoxSound cbEnglishOnly;
        private System.Windows.Forms.Label lblCurrentCultureName;
        private System.ComponentModel.IContainer components = null;

        public FormSelectLanguageGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Counts the checked region boxes: more than one shows a message and keeps the form open;
        /// none asks to confirm an English-only install; exactly one hides the form. cbEnglishOnly
        /// is not counted, so English only with no region goes through the confirmation. For
        /// example Central Europe plus Asia gives a count of 2 and the form stays. Hide rather than
        /// Close keeps the checkbox states available to the caller.
        /// </summary>
        private void coloredButtonOK_Click(object sender, System.EventArgs e)
        {
            int checkedRegCount = 0;
            // Assigning 1 is the same as incrementing here because the count starts at 0.
            if (cbCentralEurope.Checked) checkedRegCount = 1;
            if (cbEasternEurope.Checked) checkedRegCount++;
            if (cbAsia.Checked) checkedRegCount++;
            if (checkedRegCount > 1)
            {
                FormYesNo.ShowDialog("Please select only one region");
                return;
            }
            if (checkedRegCount == 0)
            {
                // Only Yes hides the form; No or Cancel returns and leaves the user on the form to
                // choose again.
                if(FormYesNo.ShowDialog("This machine will only have the English language installed, OK", MessageBoxButtons.YesNoCancel).Equals(DialogResult.Yes))
                    this.Hide();
                else
                    return;
            }
            else
                this.Hide();
        }

        /// <summary>
        /// Returns true only if a subdirectory named after the language code exists, e.g. "de"
        /// checks Combine(LANGUAGE_SOURCE_DIRECTORY, "de"); file contents are not inspected.
        /// </summary>
        private bool CheckLanguage(string lang) // "de"
        {
            string path = System.IO.Path.Combine(Controller.LANGUAGE_SOURCE_DIRECTORY, lang);
            if (System.IO.Directory.Exists(path))
                return true;
            return false;
        }

        /// <summary>
        /// Maps a language code to its region checkbox using the same grouping as the designer
        /// panels; any code not listed, including English, returns null.
        /// </summary>
        private CheckBox GetRegionCheckboxFromLanguage(string lang)
        {
            switch (lang)
            {
                case "ro":
                case "sr":
                case "pt":
                case "hr":
                case "hu":
                case "sl":
                    return cbEasternEurope;
                case "cs":
                case "da":
                case "nl":
                case "fr":
                case "de":
                case "it":
                case "es":
                case "sv":
                case "tr":
                case "no":
                case "ru":
                    return cbCentralEurope;
                case "zh-CN":
                case "ar":
                    return cbAsia;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a locale string of the form "0407" to its region checkbox; the two English strings
        /// return null just as an unknown string does.
        /// </summary>
        private CheckBox GetRegionCheckboxFromLocaleString(string s)
        {
            switch (s)
            {
                    //Central Europe
                case "0405": // cs cs
                case "0406": // da da
                case "0407": // de de
                case "040c": // fr fr
                case "0410": // it it
                case "0413": // nl nl
                case "0414": // nb no
                case "0419": // ru ru
                case "041d": // sv sv
                case "041f": // tr tr
                case "0814": // nn no
                case "0c0a": // es es
                    return cbCentralEurope;

                case "0409": // English
                case "0809": // English (UK)
                    return null;

                    //Eastern Europe
                case "040e": // hu hu
                case "0416": // pt pt
                case "0418": // ro ro
                case "041a": // hr hr
                case "0424": // sl sl
                case "0816": // pt-PT pt
                case "081a": // sr-Latn-CS
                    return cbEasternEurope;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a locale string to the language checkbox it enables; two strings can share one box,
        /// "0414" and "0814" both give Norwegian and "0416" and "0816" both give Portuguese, while
        /// English and unknown strings give null.
        /// </summary>
        private CheckBox GetCheckBoxFromLocaleString(string s)
        {
            switch (s)
            {
                    //Central Europe
                case "0401":
                    return cbArabic;
                case "0405":
                    return cbCzech;
                case "0406":
                    return cbDanish;
                case "0407":
                    return cbGerman;
                case "0409":
                    return null;
                case "040c":
                    return cbFrench;
                case "040e":
                    return cbHungarian;
                case "0410":
                    return cbItalian;
                case "0413":
                    return cbDutch;
                case "0414":
                    return cbNorwegian;
                case "0416":
                    return cbPortuguese;
                case "0418":
                    return cbRomanian;
                case "0419":
                    return cbRussian;
                case "041a":
                    return cbCroatian;
                case "041d":
                    return cbSwedish;
                case "041f":
                    return cbTurkish;
                case "0424":
                    return cbSlovenian;
                case "0804":
                    return cbChinese;
                case "0809":
                    return null;
                case "0814":
                    return cbNorwegian;
                case "0816":
                    return cbPortuguese;
                case "081a":
                    return cbSerbian;
                case "0c0a":
                    return cbSpanish;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a language code to its checkbox and returns null for any other code; SetupCheckBox
        /// uses the result without a null check, so only codes listed here can be passed to it.
        /// </summary>
        private CheckBox GetCheckBoxFromLanguage(string lang)
        {
            switch (lang)
            {
                case "ro":
                    return cbRomanian;
                case "sr":
                    return cbSerbian;
                case "pt":
                    return cbPortuguese;
                case "hr":
                    return cbCroatian;
                case "hu":
                    return cbHungarian;
                case "sl":
                    return cbSlovenian;
                case "cs":
                    return cbCzech;
                case "da":
                    return cbDanish;
                case "nl":
                    return cbDutch;
                case "fr":
                    return cbFrench;
                case "de":
                    return cbGerman;
                case "it":
                    return cbItalian;
                case "es":
                    return cbSpanish;
                case "sv":
                    return cbSwedish;
                case "tr":
                    return cbTurkish;
                case "no":
                    return cbNorwegian;
                case "ru":
                    return cbRussian;
                case "zh-CN":
                    return cbChinese;
                case "ar":
                    return cbArabic;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Depends on the locale loop in the Load handler having run first: a box still disabled
        /// there is left unchecked and disabled whatever folders exist. For an enabled box, e.g.
        /// "de" enabled by "0407", it is checked if the "de" folder exists and otherwise unchecked
        /// and disabled, so enabled ends up equal to checked.
        /// </summary>
        private void SetupCheckBox(string lang) // "de"
        {
            CheckBox cb = GetCheckBoxFromLanguage(lang);
            if (cb.Enabled)
            {
                cb.Checked = CheckLanguage(lang);
                cb.Enabled = cb.Checked; // enable only checked item
            }
        }

        /// <summary>
        /// Looks only at direct children of the panel; a panel with no children, or only disabled
        /// ones, returns false.
        /// </summary>
        private bool AtLeastOneSieblingIsEnabled(System.Windows.Forms.Panel aPanel)
        {
            foreach (System.Windows.Forms.Control subitem in aPanel.Controls)
            {
                if (subitem.Enabled) return true;
            }
            return false;
        }

        /// <summary>
        /// Counts region boxes that are both enabled and checked, plus English only; if the count
        /// is 0 it picks a starting choice. With the culture "en-US" it checks English only and
        /// disables all three panels; otherwise it checks the first region, in the order Central,
        /// Eastern, Asia, whose box is enabled and whose panel has an enabled language. If none
        /// qualifies, nothing is checked and the panels keep the state Load gave them.
        /// </summary>
        private void CheckedRegionsControl()
        {
            int checkedRegCount = 0;
            if (cbCentralEurope.Enabled && cbCentralEurope.Checked) checkedRegCount = 1;
            if (cbEasternEurope.Enabled && cbEasternEurope.Checked) checkedRegCount++;
            if (cbAsia.Enabled && cbAsia.Checked) checkedRegCount++;
            if (cbEnglishOnly.Checked) checkedRegCount++;

            if (checkedRegCount == 0) // setup Initial Region selection, if there are no region selected
            {
                if (currentLocaleName.Equals("en-US"))
                {
                    cbEnglishOnly.Checked = true;
                    pnlCentralEurope.Enabled = false;
                    pnlEasternEurope.Enabled = false;
                    pnlAsia.Enabled = false;
                    return ;
                }
                if (cbCentralEurope.Enabled && AtLeastOneSieblingIsEnabled(pnlCentralEurope))
                {
                    cbCentralEurope.Checked = true;
                    pnlCentralEurope.Enabled = true;
                    pnlEasternEurope.Enabled = false;
                    pnlAsia.Enabled = false;
                    return ;
                }
                if (cbEasternEurope.Enabled && AtLeastOneSieblingIsEnabled(pnlEasternEurope))
                {
                    cbEasternEurope.Checked = true;
                    pnlCentralEurope.Enabled = false;
                    pnlEasternEurope.Enabled = true;
                    pnlAsia.Enabled = false;
                    return ;
                }
                if (cbAsia.Enabled && AtLeastOneSieblingIsEnabled(pnlAsia))
                {
                    cbAsia.Checked = true;
                    pnlCentralEurope.Enabled = false;
                    pnlEasternEurope.Enabled = false;
                    pnlAsia.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The order of steps matters: locale enumeration enables boxes, SetupCheckBox reads that
        /// Enabled state, the region lines read the Checked state SetupCheckBox leaves, and
        /// CheckedRegionsControl reads both.
        /// </summary>
        private void FormSelectLanguageGroup_Load(object sender, EventArgs e)
        {
            EnumLocales(); // Enumerate all locale identifiers.

            lblCurrentCultureName.Text = 
                "Current Language Name = " +currentLocaleName + "   " + CultureInfo.CurrentCulture.NativeName;

            CheckBox cb;
            // All language boxes start disabled in InitializeComponent, so after this loop only
            // those with a supported locale are enabled; strings without a box are skipped.
            foreach (string s in allLocales)
            {
                cb = GetCheckBoxFromLocaleString(s);
                if (cb != null)
                    cb.Enabled = true;
            }

            // Each code here must be one GetCheckBoxFromLanguage recognises, because SetupCheckBox
            // dereferences its result.
            SetupCheckBox("ro");
            SetupCheckBox("sr");
            SetupCheckBox("pt");
            SetupCheckBox("hr");
            SetupCheckBox("hu");
            SetupCheckBox("sl");
            SetupCheckBox("cs");
            SetupCheckBox("da");
            SetupCheckBox("nl");
            SetupCheckBox("fr");
            SetupCheckBox("de");
            SetupCheckBox("it");
            SetupCheckBox("es");
            SetupCheckBox("sv");
            SetupCheckBox("tr");
            SetupCheckBox("no");
            SetupCheckBox("ru");
            SetupCheckBox("zh-CN");
            SetupCheckBox("ar");

            // A region stays selectable only if at least one of its languages was found, e.g.
            // Eastern Europe needs one of its six language boxes checked.
            cbEasternEurope.Enabled = cbRomanian.Checked || 
                                        cbSerbian.Checked ||
                                        cbPortuguese.Checked ||
                                        cbCroatian.Checked || 
                                        cbHungarian.Checked || 
                                        cbSlovenian.Checked;
            cbCentralEurope.Enabled = cbCzech.Checked || 
                                        cbDanish.Checked || 
                                        cbDutch.Checked ||
                                        cbFrench.Checked || 
                                        cbGerman.Checked ||
                                        cbItalian.Checked ||
                                        cbSpanish.Checked ||
                                        cbSwedish.Checked ||
                                        cbTurkish.Checked ||
                                        cbNorwegian.Checked ||
                                        cbRussian.Checked;
            cbAsia.Enabled = cbChinese.Checked || 
                                        cbArabic.Checked;

            // Each panel follows its region box, so a region without languages shows a disabled
            // panel.
            pnlCentralEurope.Enabled = cbCentralEurope.Enabled;
            pnlEasternEurope.Enabled = cbEasternEurope.Enabled;
            pnlAsia.Enabled = cbAsia.Enabled;

            CheckedRegionsControl();
        }

        #region check box changed, enabling panels
        /// <summary>
        /// Enables the panel only while its region is checked; checking it unchecks the other two
        /// regions and English only, so at most one choice stays selected, and those assignments
        /// run the other handlers, which disable their panels.
        /// </summary>
        private void cbCentralEurope_CheckStateChanged(object sender, System.EventArgs e)
        {
            pnlCentralEurope.Enabled = cbCentralEurope.Checked;
            if (cbCentralEurope.Checked)
            {
                cbEasternEurope.Checked = false;
                cbAsia.Checked = false;
                cbEnglishOnly.Checked = false;
            }
        }

        /// <summary>
        /// Same rule as for Central Europe: the panel follows the check, and checking clears the
        /// other regions and English only.
        /// </summary>
        private void cbEasternEurope_CheckStateChanged(object sender, System.EventArgs e)
        {
            pnlEasternEurope.Enabled = cbEasternEurope.Checked;
            if (cbEasternEurope.Checked)
            {
                cbCentralEurope.Checked = false;
                cbAsia.Checked = false;
                cbEnglishOnly.Checked = false;
            }
        }

        /// <summary>
        /// Same rule for Asia: the panel follows the check, and checking clears both European
        /// regions and English only.
        /// </summary>
        private void cbAsia_CheckStateChanged(object sender, System.EventArgs e)
        {
            pnlAsia.Enabled = cbAsia.Checked;
            if (cbAsia.Checked)
            {
                cbCentralEurope.Checked = false;
                cbEasternEurope.Checked = false;
                cbEnglishOnly.Checked = false;
            }
        }

        /// <summary>
        /// Checking English only clears all three regions; unchecking it changes nothing else, so
        /// no region is reselected automatically.
        /// </summary>
        private void cbEnglishOnly_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (cbEnglishOnly.Checked)
            {
                cbAsia.Checked = false;
                cbEasternEurope.Checked = false;
                cbCentralEurope.Checked = false;
            }
        }
        #endregion
    
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on an explicit Dispose call; the base class is told
            // about the call in either case.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.pnlCentralEurope = new MILEDEX.WinCEControls.TransparentPanel();
            this.cbCzech = new System.Windows.Forms.CheckBox();
            this.cbRussian = new System.Windows.Forms.CheckBox();
            this.cbDanish = new System.Windows.Forms.CheckBox();
            this.cbDutch = new System.Windows.Forms.CheckBox();
            this.cbNorwegian = new System.Windows.Forms.CheckBox();
            this.cbFrench = new System.Windows.Forms.CheckBox();
            this.cbGerman = new System.Windows.Forms.CheckBox();
            this.cbTurkish = new System.Windows.Forms.CheckBox();
            this.cbItalian = new System.Windows.Forms.CheckBox();
            this.cbSpanish = new System.Windows.Forms.CheckBox();
            this.cbSwedish = new System.Windows.Forms.CheckBox();
            this.pnlEasternEurope = new MILEDEX.WinCEControls.TransparentPanel();
            this.cbHungarian = new System.Windows.Forms.CheckBox();
            this.cbSlovenian = new System.Windows.Forms.CheckBox();
            this.cbCroatian = new System.Windows.Forms.CheckBox();
            this.cbPortuguese = new System.Windows.Forms.CheckBox();
            this.cbSerbian = new System.Windows.Forms.CheckBox();
            this.cbRomanian = new System.Windows.Forms.CheckBox();
            this.cbCentralEurope = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbEasternEurope = new MILEDEX.WinCEControls.CheckBoxSound();
            this.transparentPanel3 = new MILEDEX.WinCEControls.TransparentPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbAsia = new MILEDEX.WinCEControls.CheckBoxSound();
            this.pnlAsia = new MILEDEX.WinCEControls.TransparentPanel();
            this.cbArabic = new System.Windows.Forms.CheckBox();
            this.cbChinese = new System.Windows.Forms.CheckBox();
            this.cbEnglishOnly = new MILEDEX.WinCEControls.CheckBoxSound();
            this.lblCurrentCultureName = new System.Windows.Forms.Label();
            this.pnlCentralEurope.SuspendLayout();
            this.pnlEasternEurope.SuspendLayout();
            this.transparentPanel3.SuspendLayout();
            this.pnlAsia.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(800, 34);
            this.label1.Text = "Select language Group";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlCentralEurope
            // 
            this.pnlCentralEurope.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(175)))));
            this.pnlCentralEurope.Controls.Add(this.cbCzech);
            this.pnlCentralEurope.Controls.Add(this.cbRussian);
            this.pnlCentralEurope.Controls.Add(this.cbDanish);
            this.pnlCentralEurope.Controls.Add(this.cbDutch);
            this.pnlCentralEurope.Controls.Add(this.cbNorwegian);
            this.pnlCentralEurope.Controls.Add(this.cbFrench);
            this.pnlCentralEurope.Controls.Add(this.cbGerman);
            this.pnlCentralEurope.Controls.Add(this.cbTurkish);
            this.pnlCentralEurope.Controls.Add(this.cbItalian);
            this.pnlCentralEurope.Controls.Add(this.cbSpanish);
            this.pnlCentralEurope.Controls.Add(this.cbSwedish);
            this.pnlCentralEurope.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlCentralEurope.Framed = true;
            this.pnlCentralEurope.Location = new System.Drawing.Point(230, 70);
            this.pnlCentralEurope.Name = "pnlCentralEurope";
            this.pnlCentralEurope.PenColor = System.Drawing.Color.Black;
            this.pnlCentralEurope.Size = new System.Drawing.Size(160, 388);
            this.pnlCentralEurope.Transparent = true;
            // 
            // cbCzech
            // 
            this.cbCzech.Enabled = false;
            this.cbCzech.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbCzech.Location = new System.Drawing.Point(13, 19);
            this.cbCzech.Name = "cbCzech";
            this.cbCzech.Size = new System.Drawing.Size(136, 28);
            this.cbCzech.TabIndex = 8;
            this.cbCzech.Text = "Czech";
            // 
            // cbRussian
            // 
            this.cbRussian.Enabled = false;
            this.cbRussian.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbRussian.Location = new System.Drawing.Point(13, 339);
            this.cbRussian.Name = "cbRussian";
            this.cbRussian.Size = new System.Drawing.Size(136, 28);
            this.cbRussian.TabIndex = 18;
            this.cbRussian.Text = "Russian";
            // 
            // cbDanish
            // 
            this.cbDanish.Enabled = false;
            this.cbDanish.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbDanish.Location = new System.Drawing.Point(13, 51);
            this.cbDanish.Name = "cbDanish";
            this.cbDanish.Size = new System.Drawing.Size(136, 28);
            this.cbDanish.TabIndex = 9;
            this.cbDanish.Text = "Danish";
            // 
            // cbDutch
            // 
            this.cbDutch.Enabled = false;
            this.cbDutch.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbDutch.Location = new System.Drawing.Point(13, 83);
            this.cbDutch.Name = "cbDutch";
            this.cbDutch.Size = new System.Drawing.Size(136, 28);
            this.cbDutch.TabIndex = 10;
            this.cbDutch.Text = "Dutch";
            // 
            // cbNorwegian
            // 
            this.cbNorwegian.Enabled = false;
            this.cbNorwegian.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbNorwegian.Location = new System.Drawing.Point(13, 307);
            this.cbNorwegian.Name = "cbNorwegian";
            this.cbNorwegian.Size = new System.Drawing.Size(136, 28);
            this.cbNorwegian.TabIndex = 17;
            this.cbNorwegian.Text = "Norwegian";
            // 
            // cbFrench
            // 
            this.cbFrench.Enabled = false;
            this.cbFrench.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbFrench.Location = new System.Drawing.Point(13, 115);
            this.cbFrench.Name = "cbFrench";
            this.cbFrench.Size = new System.Drawing.Size(136, 28);
            this.cbFrench.TabIndex = 11;
            this.cbFrench.Text = "French";
            // 
            // cbGerman
            // 
            this.cbGerman.Enabled = false;
            this.cbGerman.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbGerman.Location = new System.Drawing.Point(13, 147);
            this.cbGerman.Name = "cbGerman";
            this.cbGerman.Size = new System.Drawing.Size(136, 28);
            this.cbGerman.TabIndex = 12;
            this.cbGerman.Text = "German";
            // 
            // cbTurkish
            // 
            this.cbTurkish.Enabled = false;
            this.cbTurkish.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbTurkish.Location = new System.Drawing.Point(13, 275);
            this.cbTurkish.Name = "cbTurkish";
            this.cbTurkish.Size = new System.Drawing.Size(136, 28);
            this.cbTurkish.TabIndex = 16;
            this.cbTurkish.Text = "Turkish";
            // 
            // cbItalian
            // 
            this.cbItalian.Enabled = false;
            this.cbItalian.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbItalian.Location = new System.Drawing.Point(13, 179);
            this.cbItalian.Name = "cbItalian";
            this.cbItalian.Size = new System.Drawing.Size(136, 28);
            this.cbItalian.TabIndex = 13;
            this.cbItalian.Text = "Italian";
            // 
            // cbSpanish
            // 
            this.cbSpanish.Enabled = false;
            this.cbSpanish.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbSpanish.Location = new System.Drawing.Point(13, 211);
            this.cbSpanish.Name = "cbSpanish";
            this.cbSpanish.Size = new System.Drawing.Size(136, 28);
            this.cbSpanish.TabIndex = 14;
            this.cbSpanish.Text = "Spanish";
            // 
            // cbSwedish
            // 
            this.cbSwedish.Enabled = false;
            this.cbSwedish.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbSwedish.Location = new System.Drawing.Point(13, 243);
            this.cbSwedish.Name = "cbSwedish";
            this.cbSwedish.Size = new System.Drawing.Size(136, 28);
            this.cbSwedish.TabIndex = 15;
            this.cbSwedish.Text = "Swedish";
            // 
            // pnlEasternEurope
            // 
            this.pnlEasternEurope.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(175)))));
            this.pnlEasternEurope.Controls.Add(this.cbHungarian);
            this.pnlEasternEurope.Controls.Add(this.cbSlovenian);
            this.pnlEasternEurope.Controls.Add(this.cbCroatian);
            this.pnlEasternEurope.Controls.Add(this.cbPortuguese);
            this.pnlEasternEurope.Controls.Add(this.cbSerbian);
            this.pnlEasternEurope.Controls.Add(this.cbRomanian);
            this.pnlEasternEurope.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlEasternEurope.Framed = true;
            this.pnlEasternEurope.Location = new System.Drawing.Point(408, 70);
            this.pnlEasternEurope.Name = "pnlEasternEurope";
            this.pnlEasternEurope.PenColor = System.Drawing.Color.Black;
            this.pnlEasternEurope.Size = new System.Drawing.Size(170, 388);
            this.pnlEasternEurope.Transparent = true;
            // 
            // cbHungarian
            // 
            this.cbHungarian.Enabled = false;
            this.cbHungarian.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbHungarian.Location = new System.Drawing.Point(13, 221);
            this.cbHungarian.Name = "cbHungarian";
            this.cbHungarian.Size = new System.Drawing.Size(136, 28);
            this.cbHungarian.TabIndex = 7;
            this.cbHungarian.Text = "Hungarian";
            // 
            // cbSlovenian
            // 
            this.cbSlovenian.Enabled = false;
            this.cbSlovenian.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbSlovenian.Location = new System.Drawing.Point(13, 180);
            this.cbSlovenian.Name = "cbSlovenian";
            this.cbSlovenian.Size = new System.Drawing.Size(136, 28);
            this.cbSlovenian.TabIndex = 6;
            this.cbSlovenian.Text = "Slovenian";
            // 
            // cbCroatian
            // 
            this.cbCroatian.Enabled = false;
            this.cbCroatian.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbCroatian.Location = new System.Drawing.Point(13, 139);
            this.cbCroatian.Name = "cbCroatian";
            this.cbCroatian.Size = new System.Drawing.Size(136, 28);
            this.cbCroatian.TabIndex = 5;
            this.cbCroatian.Text = "Croatian";
            // 
            // cbPortuguese
            // 
            this.cbPortuguese.Enabled = false;
            this.cbPortuguese.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbPortuguese.Location = new System.Drawing.Point(13, 96);
            this.cbPortuguese.Name = "cbPortuguese";
            this.cbPortuguese.Size = new System.Drawing.Size(136, 28);
            this.cbPortuguese.TabIndex = 4;
            this.cbPortuguese.Text = "Portuguese";
            // 
            // cbSerbian
            // 
            this.cbSerbian.Enabled = false;
            this.cbSerbian.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbSerbian.Location = new System.Drawing.Point(13, 55);
            this.cbSerbian.Name = "cbSerbian";
            this.cbSerbian.Size = new System.Drawing.Size(136, 28);
            this.cbSerbian.TabIndex = 3;
            this.cbSerbian.Text = "Serbian";
            // 
            // cbRomanian
            // 
            this.cbRomanian.Enabled = false;
            this.cbRomanian.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbRomanian.Location = new System.Drawing.Point(13, 19);
            this.cbRomanian.Name = "cbRomanian";
            this.cbRomanian.Size = new System.Drawing.Size(136, 28);
            this.cbRomanian.TabIndex = 2;
            this.cbRomanian.Text = "Romanian";
            // 
            // cbCentralEurope
            // 
            this.cbCentralEurope.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbCentralEurope.Location = new System.Drawing.Point(230, 37);
            this.cbCentralEurope.Name = "cbCentralEurope";
            this.cbCentralEurope.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbCentralEurope.Silent = true;
            this.cbCentralEurope.Size = new System.Drawing.Size(160, 27);
            this.cbCentralEurope.TabIndex = 1;
            this.cbCentralEurope.Text = "Central Europe ";
            this.cbCentralEurope.CheckStateChanged += new System.EventHandler(this.cbCentralEurope_CheckStateChanged);
            // 
            // cbEasternEurope
            // 
            this.cbEasternEurope.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbEasternEurope.Location = new System.Drawing.Point(408, 37);
            this.cbEasternEurope.Name = "cbEasternEurope";
            this.cbEasternEurope.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbEasternEurope.Silent = true;
            this.cbEasternEurope.Size = new System.Drawing.Size(170, 27);
            this.cbEasternEurope.TabIndex = 2;
            this.cbEasternEurope.Text = "Eastern Europe";
            this.cbEasternEurope.CheckStateChanged += new System.EventHandler(this.cbEasternEurope_CheckStateChanged);
            // 
            // transparentPanel3
            // 
            this.transparentPanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(175)))));
            this.transparentPanel3.Controls.Add(this.btnOK);
            this.transparentPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.transparentPanel3.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.transparentPanel3.Framed = false;
            this.transparentPanel3.Location = new System.Drawing.Point(0, 502);
            this.transparentPanel3.Name = "transparentPanel3";
            this.transparentPanel3.PenColor = System.Drawing.Color.Black;
            this.transparentPanel3.Size = new System.Drawing.Size(800, 73);
            this.transparentPanel3.Transparent = false;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnOK.Location = new System.Drawing.Point(338, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 48);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.coloredButtonOK_Click);
            // 
            // cbAsia
            // 
            this.cbAsia.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbAsia.Location = new System.Drawing.Point(598, 37);
            this.cbAsia.Name = "cbAsia";
            this.cbAsia.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbAsia.Silent = true;
            this.cbAsia.Size = new System.Drawing.Size(170, 27);
            this.cbAsia.TabIndex = 5;
            this.cbAsia.Text = "Asia";
            this.cbAsia.CheckStateChanged += new System.EventHandler(this.cbAsia_CheckStateChanged);
            // 
            // pnlAsia
            // 
            this.pnlAsia.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(175)))));
            this.pnlAsia.Controls.Add(this.cbArabic);
            this.pnlAsia.Controls.Add(this.cbChinese);
            this.pnlAsia.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlAsia.Framed = true;
            this.pnlAsia.Location = new System.Drawing.Point(598, 70);
            this.pnlAsia.Name = "pnlAsia";
            this.pnlAsia.PenColor = System.Drawing.Color.Black;
            this.pnlAsia.Size = new System.Drawing.Size(170, 388);
            this.pnlAsia.Transparent = true;
            // 
            // cbArabic
            // 
            this.cbArabic.Enabled = false;
            this.cbArabic.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbArabic.Location = new System.Drawing.Point(13, 55);
            this.cbArabic.Name = "cbArabic";
            this.cbArabic.Size = new System.Drawing.Size(136, 28);
            this.cbArabic.TabIndex = 3;
            this.cbArabic.Text = "Arabic";
            // 
            // cbChinese
            // 
            this.cbChinese.Enabled = false;
            this.cbChinese.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbChinese.Location = new System.Drawing.Point(13, 19);
            this.cbChinese.Name = "cbChinese";
            this.cbChinese.Size = new System.Drawing.Size(136, 28);
            this.cbChinese.TabIndex = 2;
            this.cbChinese.Text = "Chinese";
            // 
            // cbEnglishOnly
            // 
            this.cbEnglishOnly.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cbEnglishOnly.Location = new System.Drawing.Point(30, 37);
            this.cbEnglishOnly.Name = "cbEnglishOnly";
            this.cbEnglishOnly.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbEnglishOnly.Silent = true;
            this.cbEnglishOnly.Size = new System.Drawing.Size(170, 27);
            this.cbEnglishOnly.TabIndex = 10;
            this.cbEnglishOnly.Text = "English only";
            this.cbEnglishOnly.CheckStateChanged += new System.EventHandler(this.cbEnglishOnly_CheckStateChanged);
            // 
            // lblCurrentCultureName
            // 
            this.lblCurrentCultureName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCurrentCultureName.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblCurrentCultureName.Location = new System.Drawing.Point(0, 465);
            this.lblCurrentCultureName.Name = "lblCurrentCultureName";
            this.lblCurrentCultureName.Size = new System.Drawing.Size(800, 34);
            this.lblCurrentCultureName.Text = "Current Culture Name = ";
            this.lblCurrentCultureName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormSelectLanguageGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(175)))));
            this.ClientSize = new System.Drawing.Size(800, 575);
            this.ControlBox = false;
            this.Controls.Add(this.lblCurrentCultureName);
            this.Controls.Add(this.cbEnglishOnly);
            this.Controls.Add(this.pnlAsia);
            this.Controls.Add(this.cbAsia);
            this.Controls.Add(this.cbEasternEurope);
            this.Controls.Add(this.transparentPanel3);
            this.Controls.Add(this.cbCentralEurope);
            this.Controls.Add(this.pnlEasternEurope);
            this.Controls.Add(this.pnlCentralEurope);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectLanguageGroup";
            this.Load += new System.EventHandler(this.FormSelectLanguageGroup_Load);
            this.pnlCentralEurope.ResumeLayout(false);
            this.pnlEasternEurope.ResumeLayout(false);
            this.transparentPanel3.ResumeLayout(false);
            this.pnlAsia.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
