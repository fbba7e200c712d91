/*
 * Plays WAV files through the Windows CE coredll PlaySound export. A process-wide Silent switch,
 * on by default, mutes every Play call unless alwaysSound is true, and the question, menu-select
 * and click helpers all pass through that check. Only SND_FILENAME is set, so playback is
 * synchronous and the caller waits until the sound ends.
 */
#region

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Interop with the coredll for PlaySound s
    /// </summary>
    public class Sound
    {
        internal class Helpers
        {
            [Flags]
            public enum PlaySoundFlags
            {
                SND_SYNC = 0x0,
                SND_ASYNC = 0x1,
                SND_NODEFAULT = 0x2,
                SND_MEMORY = 0x4,
                SND_LOOP = 0x8,
                SND_NOSTOP = 0x10,
                SND_NOWAIT = 0x00002000,
                SND_ALIAS = 0x00010000,
                SND_ALIAS_ID = 0x00110000,
                SND_FILENAME = 0x00020000,
                SND_RESOURCE = 0x00040004,
            }

            /// <summary>
            /// Without coredll the call throws DllNotFoundException, which Play catches and
            /// reports.
            /// </summary>
            [DllImport("coredll")]
            public static extern bool PlaySound(string szSound, IntPtr hMod, PlaySoundFlags flags);
        }


        public static bool Silent
        {
            get { return _silent; }
            set { _silent = value; }
        }
        private static bool _silent = true;

        /// <summary>
        /// Play a file with full path
        /// </summary>
        /// <param name="strFileName">Path to the file</param>
        public static void Play(string strFileName)
        {
            Play(strFileName, false);
        }
        /// <summary>
        /// Exceptions are shown in a message box, while a false return from PlaySound is ignored.
        /// </summary>
        public static void Play(string strFileName, bool alwaysSound)
        {
            if (!alwaysSound && _silent)
            {
                return;
            }

            try
            {
                Helpers.PlaySound(strFileName, IntPtr.Zero,
                    Helpers.PlaySoundFlags.SND_FILENAME);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Trouble with Wave file {0}, {1} ", strFileName, e.Message), "Sound Error");
            }
        }
        /// <summary>
        /// Public and writable, so callers can change which file PlayClick plays.
        /// </summary>
        public static string ClickFile = "menusel.wav";

        public static void PlayQuestion()
        {
            Play("question.wav");
        }

        public static void PlayMenuSelect()
        {
            Play("menusel.wav");
        }


        public static void PlayClick()
        {
            Play(ClickFile);
        }
    }
}
