/*
 * Drives a serial printer. Escape-sequence commands, text lines and bitmap bands go out, and
 * newline-terminated replies come back as status events. Every write ends in doWrite, which writes
 * only while doPrint is true. Most writes first call WaitForCTS, which clears doPrint after five
 * seconds without CTS, so later output is dropped. Text printing picks a symbol set for each line,
 * sends the selection commands, maps each character to one byte and may add a line feed. Replies
 * are buffered in CommBuffer until a newline arrives, cut into parts by GetPart and raised through
 * StatusEvent, then one CommEvent follows for each batch.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Text;
using System.Collections;
using System.IO.Ports;

namespace MILEDEX.Printer.XE_50
{
    public class PrintCommands
    {
        /// <summary>
        /// Chosen with SelectFont. Points10 gives a 24-character wrap width and Points8 a
        /// 32-character one, both in PrintSingleLine and in PrintLine(bool, string).
        /// </summary>
        public enum FontSize
        { Points10, Points8 };

        /// <summary>
        /// SetLineSize sends the numeric value of these members, so their order fixes the codes:
        /// normal 0, expanded 1, condensed 2, none 3.
        /// </summary>
        public enum LineSize
        { normal, expanded, condensed, none };

        /// <summary>
        /// SelectMainSymbolSet maps each member to its command with an explicit switch, so the
        /// order here does not change the codes sent. AutoSelectSymbolSet returns only
        /// GSILumonicsSymbolSet, ISO8859_1, ISO8859_2 or ISO8859_3.
        /// </summary>
        public enum SymbolSet { GSILumonicsSymbolSet, ISO8859_1, ISO8859_2, ISO8859_3, ISO8859_4, ISO8859_9 };

        /// <summary>
        /// Sent by SelectExtraSymbolSet through an explicit switch; PrintLine(bool, string) selects
        /// MScp1252 before every line.
        /// </summary>
        public enum ExtraSymbolSet { GSIBasicSymbols, MScp1252, MScp1250, MScp1257, MScp1254 };

        /// <summary>
        /// Starts as Points8, so wrapping uses 32 characters until SelectFont is called. Assigning
        /// it directly changes the wrap width without sending any font command to the printer.
        /// </summary>
        public FontSize PrinterFontSize = FontSize.Points8;

        /// <summary>
        /// Created and opened in the constructor. It stays null if the SerialPort constructor
        /// throws and stays closed if Open throws, because the failure is only shown in a message
        /// box.
        /// </summary>
        public SerialPort comm;

        /// <summary>
        /// Holds received text that has not yet ended in a newline. It starts null, and the first
        /// append in comm_OnComm works because string concatenation treats null as empty.
        /// </summary>
        private string _CommBuffer;

        /// <summary>
        /// Rewritten by AutoSelectSymbolSet on every print call, so a value set from outside lasts
        /// only until the next PrintLine or Print.
        /// </summary>
        private bool _greekCharacters;

        /// <summary>
        /// Read only in PrintLine(bool, string), where it makes each character keep its low byte;
        /// this class never sets it.
        /// </summary>
        private bool _russianCharacters;

        /// <summary>
        /// ESC, byte 27, starts every printer command built in this class; adding it to a string
        /// yields the command text.
        /// </summary>
        private char Esc = (char)27;

        private string CommBuffer
        {
            get
            {
                return _CommBuffer;
            }
            set
            {
                _CommBuffer = value;
            }
        }

        public bool GreekCharacters
        {
            get
            {
                return _greekCharacters;
            }
            set
            {
                _greekCharacters = value;
            }
        }

        public bool RussianCharacters
        {
            get
            {
                return _russianCharacters;
            }
            set
            {
                _russianCharacters = value;
            }
        }

        /// <summary>
        /// Gate for all output. doWrite sends nothing while this is false, and WaitForCTS sets it
        /// false on a CTS timeout; after that every write is dropped until a caller sets it back to
        /// true.
        /// </summary>
        public bool doPrint = true;

        /// <summary>
        /// The only place where bytes reach the port. Callers decide whether to wait for CTS first,
        /// and SendPictureBand does not wait.
        /// </summary>
        private void doWrite(byte[] buffer, int offset, int count)
        {
            if (doPrint)
            {
                comm.Write(buffer, offset, count);
            }
        }

        public PrintCommands(int comPort)
        {
            try
            {
                // For comPort 3 the name is "COM3:", with a trailing colon.
                String portName = String.Format("COM{0}:", comPort);
                // Opens at 115200 baud with eight data bits, no parity and one stop bit. Handshake
                // is None, so CTS is instead polled by hand in WaitForCTS.
                comm =
                    new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
                comm.Handshake = Handshake.None;
                // RTS and DTR are asserted while the port is open; ResetRTS briefly drops RTS and
                // then raises it again.
                comm.RtsEnable = true;
                comm.DtrEnable = true;
                // The default threshold of 1 raises DataReceived for every byte (Mono has no
                // setter for it). comm_OnComm therefore buffers until it has a newline.

                comm.DataReceived += new SerialDataReceivedEventHandler(comm_OnComm);
                // Open comes after the DataReceived handler is attached, so replies that arrive
                // right after opening already reach comm_OnComm.
                comm.Open();
            }
            catch
            {
                // Any failure, from the SerialPort constructor or from Open, ends in this message
                // box, and the object is still returned. The caller cannot tell from construction
                // alone whether the port works.
                System.Windows.Forms.MessageBox.Show(string.Concat("Failed to open port ", comPort, " as printer"));
            }
        }

        public void Close()
        {
            // After closing, no further DataReceived events arrive; if comm is null this call
            // throws.
            comm.Close();
        }


        /// <summary>
        /// Prints a bitmap as vertical bands. Each pixel column becomes one band of bytes in which
        /// every set bit marks a dark pixel, and the bands are sent left to right through
        /// SendPictureBand.
        /// </summary>
        public void PrintBitMap(Bitmap myBitmap)
        {
            int totalbytes = 0;
            bool endWithLF = true;
            byte temp = 0;
            byte cTmp = 0;

            // One byte per eight rows, plus one; a height of 20 gives 3 bytes (rows 0-7, 8-15,
            // 16-19). The array is reused for every column. When the height is a multiple of
            // eight, the last byte is never written and stays zero.
            byte[] cBytes = new byte[myBitmap.Height / 8 + 1];

            byte BandSize; // position within the band
            // Read image information
            int bitmap_height = myBitmap.Height;
            int bitmap_width = myBitmap.Width;

            // Per-pixel colour fields indexed [column, row, field], filled from the locked bitmap
            // before any band is built.
            byte[,,] rgb = new byte[bitmap_width, bitmap_height, 3];

            //  data is stored in an array forming a rectangular array
            //  then  cut it by columnes

            System.Drawing.Imaging.BitmapData bmpData =
                   myBitmap.LockBits(new Rectangle(0, 0, bitmap_width, bitmap_height),
                   System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);

            //get the address of first line
            IntPtr ptr = bmpData.Scan0;

            //declare an array to store the bytes
            int bytes = bmpData.Stride * bitmap_height;
            // LockBits was asked for Format16bppRgb565, so each pixel takes two bytes and the code
            // reads the low byte at the even offset. The buffer holds Stride bytes per row, and
            // Stride can be more than twice the width.
            byte[] rgbValues = new byte[bytes];

            //copy the RGB array
            System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);

            //Then  each pixel was read from the array rgbValues 
            byte lowByte = 0;
            byte highByte = 0;
            // column always equals i. It also moves on for stride positions past the width, where
            // nothing is written.
            int column = 0;
            // Walks stride bytes but skips any index not below the width, so padding bytes at the
            // end of a row are never decoded. The read uses i as the column and j as the row (j *
            // Stride + 2 * i), and the rgb array is indexed [column, j].
            for (int i = 0; i < bmpData.Stride; i++)
            {
                for (int j = 0; j < bitmap_height; j++)
                {
                    if (i < bitmap_width)
                    {
                        // For pixel (i, j) the two bytes sit at j * Stride + 2i and the next
                        // offset; with Stride 64, pixel (3, 2) starts at byte 2 * 64 + 6 = 134.
                        lowByte = rgbValues[j * bmpData.Stride + 2 * i];
                        highByte = rgbValues[j * bmpData.Stride + 2 * i + 1];
                        // Splits the 16-bit value into three fields: bits 0-4 (0 to 31), bits 5-10
                        // (0 to 63, three bits from each byte) and bits 11-15 (0 to 31). The value
                        // 0xFFFF gives 31, 63, 31 and zero gives 0, 0, 0.
                        rgb[column, j, 0] = (byte)(lowByte & 31);
                        rgb[column, j, 1] = (byte)(((lowByte & 224) >> 5) + ((highByte & 7) << 3));
                        rgb[column, j, 2] = (byte)((highByte & 248) >> 3);
                    }
                }
                column++;
            }

            // The rest of the method works only on the rgb array, so the bitmap is not read again
            // after this.
            myBitmap.UnlockBits(bmpData);

            // Builds and sends one band per pixel column, from left to right.
            for (int i = 0; i < bitmap_width; i++)
            {
                temp = 0;
                // Each column restarts at the first byte of cBytes, so the previous column's bytes
                // are overwritten in order.
                BandSize = 0;
                for (int j = 0; j < bitmap_height; j++)
                {
                    // Reset on every row and cleared only when a row closes a group of eight.
                    // After the loop it is true exactly when the height is not a multiple of eight
                    // and a partial byte remains.
                    endWithLF = true;

                    // A pixel counts as dark only when all three fields are below 10. The same
                    // limit also applies to the six-bit middle field, whose range is twice as
                    // wide. Because all three fields share the limit, the order of the fields does
                    // not change the result.
                    if (rgb[i, j, 0] < 10 && rgb[i, j, 1] < 10 && rgb[i, j, 2] < 10)
                    {

                        // Row j sets bit j % 8, so the top row of each group is the least
                        // significant bit; if rows 0 and 3 of a group are dark, the byte is 1 + 8
                        // = 9.
                        cTmp = (byte)((byte)1 << (j % 8));
                        temp += cTmp;
                    }

                    // After the eighth row of a group (j = 7, 15, ...) the byte is stored and a
                    // new one starts at zero.
                    if ((j + 1) % 8 == 0)
                    {
                        cBytes[BandSize] = temp;
                        BandSize += 1;
                        temp = 0;
                        totalbytes += 1;
                        endWithLF = false;
                    }
                }

                // Stores the partial last byte; for a height of 20, rows 16-19 fill bits 0-3 of
                // cBytes[2].
                if (endWithLF)
                {
                    cBytes[BandSize] = temp;
                    totalbytes += 1;
                }

                // Send picture as band
                SendPictureBand(cBytes);
            }
        }

        /// <summary>
        /// Sends one band: an ESC !p header carrying the band length in decimal and ending in W,
        /// then the band bytes. Neither write waits for CTS.
        /// </summary>
        private void SendPictureBand(byte[] barray)
        {
            // The length is taken from the whole array, not from the bytes filled, so every band
            // of one bitmap has the same length, height / 8 + 1.
            byte BandSize = (byte)barray.GetLength(0);

            // A bitmap 40 rows high gives 6 bytes and the header ESC !p6W; one 80 rows high gives
            // 11 bytes and ESC !p11W from the two-digit branch.
            if (BandSize < 10)
            {
                // If band is really small, Send band as single digit
                byte[] c = new ASCIIEncoding().GetBytes(Esc + String.Format("!p{0}", BandSize.ToString()) + "W");
                doWrite(c, 0, c.Length);
            }
            else
            {
                // Send 2-digit band size
                byte[] c = new ASCIIEncoding().GetBytes(Esc + String.Format("!p{0}{1}", (BandSize / 10).ToString(), (BandSize % 10).ToString()) + "W");
                doWrite(c, 0, c.Length);
            }

            // The band bytes follow the header directly, with no terminator.
            doWrite(barray, 0, barray.Length);
            // Send the picture data

        }

        private void SendArray(ArrayList s)
        {
            byte[] c = new byte[s.Count];
            for (int i = 0; i < s.Count; i++)
            {
                c[i] = (byte)s[i];
            }
            doWrite(c, 0, c.Length);
        }

        /// <summary>
        /// Sends the font command and records the choice in PrinterFontSize, which sets the wrap
        /// width; any value other than Points10 selects the 8-point command.
        /// </summary>
        public void SelectFont(FontSize fontSize)
        {
            if (fontSize == FontSize.Points10)
            {
                SendString(Esc + "!f0E");
                PrinterFontSize = FontSize.Points10;
            }
            else
            {
                SendString(Esc + "!f1E");
                PrinterFontSize = FontSize.Points8;
            }
        }

        /// <summary>
        /// Each member maps to ESC !f&lt;n&gt;D with n from 0 to 4; a value outside the enum sends
        /// nothing.
        /// </summary>
        public void SelectExtraSymbolSet(ExtraSymbolSet extraSymbolSet)
        {
            switch (extraSymbolSet)
            {
                case ExtraSymbolSet.GSIBasicSymbols:
                    SendString(Esc + "!f0D");
                    break;
                case ExtraSymbolSet.MScp1252:
                    SendString(Esc + "!f1D");
                    break;
                case ExtraSymbolSet.MScp1250:
                    SendString(Esc + "!f2D");
                    break;
                case ExtraSymbolSet.MScp1257:
                    SendString(Esc + "!f3D");
                    break;
                case ExtraSymbolSet.MScp1254:
                    SendString(Esc + "!f4D");
                    break;
            }
        }

        /// <summary>
        /// Each member maps to ESC !f&lt;n&gt;C with n from 0 to 5. PrintLine(bool, string) calls
        /// this before every line, using the set returned by AutoSelectSymbolSet.
        /// </summary>
        public void SelectMainSymbolSet(SymbolSet symbolSet)
        {
            switch (symbolSet)
            {
                case SymbolSet.GSILumonicsSymbolSet:
                    SendString(Esc + "!f0C");
                    break;
                case SymbolSet.ISO8859_1:
                    SendString(Esc + "!f1C");
                    break;
                case SymbolSet.ISO8859_2:
                    SendString(Esc + "!f2C");
                    break;
                case SymbolSet.ISO8859_3:
                    SendString(Esc + "!f3C");
                    break;
                case SymbolSet.ISO8859_4:
                    SendString(Esc + "!f4C");
                    break;
                case SymbolSet.ISO8859_9:
                    SendString(Esc + "!f5C");
                    break;
            }
        }

        /// <summary>
        /// Sends each character as one byte through PutByte, keeping only the low eight bits of the
        /// char. It waits for CTS before every byte, and after a CTS timeout the rest of the string
        /// is dropped.
        /// </summary>
        public void SendString(string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                PutByte((byte)s[i]);
            }
        }


        /// <summary>
        /// Appends a newline and encodes with ASCIIEncoding, which turns every character above 127
        /// into '?'. Accented or Greek letters print as '?' here, whereas PrintLine maps them to
        /// bytes.
        /// </summary>
        public void SendLine(string s)
        {
            if (WaitForCTS())
            {
                byte[] c = new ASCIIEncoding().GetBytes(s + "\n");
                doWrite(c, 0, c.Length);
            }

        }

        /// <summary>
        /// Feeds the printout out of the printer: 8 blank lines, as many as the user GUI feeds.
        /// </summary>
        public void FeedPrintOut()
        {
            // Each pass sends a single newline byte after its own CTS wait.
            for (int i = 0; i < 8; i++)
            {
                SendLine("");
            }
        }

        /// <summary>
        /// Writes the array as given after one CTS wait; PrintLine(bool, string) sends each mapped
        /// line through here.
        /// </summary>
        public void PutByteArray(byte[] b)
        {
            if (WaitForCTS())
            {
                doWrite(b, 0, b.Length);
            }
        }

        /// <summary>
        /// One CTS wait and one port write for every byte.
        /// </summary>
        public void PutByte(byte b)
        {
            if (WaitForCTS())
            {
                byte[] c = { b };
                doWrite(c, 0, c.Length);
            }
        }

        /// <summary>
        /// With WordWrap, the text is split at each '\n' and every piece is wrapped separately.
        /// Without it, the whole string goes unwrapped to PrintLine(string), embedded newlines
        /// included.
        /// </summary>
        public void PrintLine(string s, bool WordWrap)
        {
            if (WordWrap)
            {
                // Consecutive newlines give empty pieces, and PrintSingleLine prints nothing at
                // all for an empty piece.
                string[] p = s.Split("\n".ToCharArray());
                for (int k = 0; k < p.Length; k++)
                {
                    PrintSingleLine(p[k]);
                }
            }
            else
            {
                PrintLine(s);
            }
        }

        /// <summary>
        /// Greedy word wrap. Words joined by single spaces are collected until the next word would
        /// pass the width, and each finished line goes to PrintLine(string).
        /// </summary>
        private void PrintSingleLine(string s)
        {
            int lineLength;
            int cl;
            string[] words;
            string current;
            int l;

            // 32 characters for Points8 and 24 for Points10. PrintLine(bool, string) compares
            // against the same two numbers to decide on the line feed, so they must change
            // together.
            lineLength = 32;
            if (PrinterFontSize == FontSize.Points10)
            {
                lineLength = 24;
            }


            // Splitting on single spaces keeps runs of spaces: "a  b" gives "a", "" and "b", and
            // the empty word adds one space back when joined.
            words = s.Split(" ".ToCharArray());
            current = "";

            for (l = 0; l < words.Length; l++)
            {
                // The candidate length counts the joining space only when current is not empty.
                cl = current.Length + words[l].Length;
                if (current.Length > 0)
                {
                    cl += 1;
                }

                // Too long: current is printed and the word starts the next line. A word longer
                // than the width is never split; if current is empty at that point, an empty line
                // is printed first.
                if (cl > lineLength)
                {
                    PrintLine(current);
                    current = words[l];
                }
                else if (cl == lineLength)
                {
                    // An exact fit prints the line with this word at once. With width 24, a
                    // 12-letter word and an 11-letter word give 12 + 1 + 11 = 24, so they are
                    // printed together and current is left empty.
                    PrintLine(current.Length > 0 ? current + " " + words[l] : words[l]);
                    current = "";
                }

                else
                {
                    if (current == "")
                    {
                        current += words[l];
                    }
                    else
                    {
                        current = current + " " + words[l];
                    }
                }
            }


            // Prints whatever remains after the last word.
            if (current.Length > 0)
            {
                PrintLine(current);
            }
        }


        /// <summary>
        /// Chooses the symbol set for one string and, as a side effect, sets GreekCharacters, which
        /// PrintLine(bool, string) then reads. Greek wins over everything else; otherwise the first
        /// character that decides between Latin-2 and Latin-3 wins, scanning left to right.
        /// </summary>
        public SymbolSet AutoSelectSymbolSet(string s)
        {
            foreach (char c in s)
            {
                // U+0384 to U+03CE covers the Greek tonos, the capitals and the lower-case
                // letters, including final sigma; one such character anywhere makes the whole line
                // Greek.
                if (c >= '\u0384' && c <= '\u03CE')
                {
                    GreekCharacters = true;
                    return SymbolSet.GSILumonicsSymbolSet;
                }
            }

            // Not Greek chars
            GreekCharacters = false;
            bool sCedilla = false;

            foreach (char c in s)
            {
                switch (c)
                {
                    // Any of these returns ISO8859_2 at once. Î and î are not remapped in
                    // PrintLine and keep their Latin-1 byte values 206 and 238, which Latin-2
                    // shares.
                    case 'Î':
                    case 'î':
                    case 'Ă':
                    case 'ă':
                    case 'Č':
                    case 'č':
                    case 'Ď':
                    case 'ď':
                    case 'Ě':
                    case 'ě':
                    case 'Ň':
                    case 'ň':
                    case 'Ř':
                    case 'ř':
                    case 'Š':
                    case 'š':
                    case 'Ţ':
                    case 'ţ':
                    case 'Ť':
                    case 'ť':
                    case 'Ů':
                    case 'ů':
                    case 'Ž':
                    case 'ž':
                        return SymbolSet.ISO8859_2;
                    case 'Ş':
                    case 'ş':
                        // S-cedilla has the same byte in Latin-2 and Latin-3, so it does not decide.
                        sCedilla = true;
                        break;
                    // These return ISO8859_3 as soon as they are met, unless a Latin-2 letter came
                    // earlier; "Işık" gives ISO8859_3 because ı follows ş.
                    case 'Ğ':
                    case 'ğ':
                    case 'İ':
                    case 'ı':
                        return SymbolSet.ISO8859_3;
                }
            }
            // Only Ş or ş was found, so Latin-2 is used; "Şu" gives ISO8859_2.
            if (sCedilla)
            {
                return SymbolSet.ISO8859_2;
            }
            // No letter called for another set, so Latin-1 is used.
            return SymbolSet.ISO8859_1;
        }

        /// <summary>
        /// Prints without a trailing line feed; the symbol set commands are still sent first.
        /// </summary>
        public void Print(string s)
        {
            PrintLine(false, s);
        }

        /// <summary>
        /// Prints one line and adds a line feed unless the line exactly fills the width.
        /// </summary>
        public void PrintLine(string s)
        {
            PrintLine(true, s);
        }

        /// <summary>
        /// Sends the symbol set commands for this string, then one byte per character, then
        /// possibly a line feed. Each char is mapped in two passes: a Greek table when the line
        /// holds Greek, then an Eastern European table that overrides it for the letters it lists.
        /// Any other character keeps its low eight bits.
        /// </summary>
        private void PrintLine(bool endWithLineFeed, string s)
        {
            SymbolSet symbolSet;
            // Exactly one output byte per input character, so the byte count equals s.Length and
            // drives the full-width test at the end.
            byte[] outputBytes = new byte[s.Length];

            // Must run before the loop, because it sets GreekCharacters, which decides whether the
            // first mapping pass runs.
            symbolSet = AutoSelectSymbolSet(s);
            SelectMainSymbolSet(symbolSet);
            // 'Ÿ' is mapped below to 159, its position in code page 1252.
            SelectExtraSymbolSet(ExtraSymbolSet.MScp1252);

            for (int i = 0; i < s.Length; i++)
            {
                // Change high Unicode chars
                // Basic Latin
                if (GreekCharacters)
                {
                    // Greek letters map either to a value from 160 to 178 or to an ASCII
                    // character. Accented forms share the byte of the plain letter, so 'ά' prints
                    // like 'α', as 166.
                    switch (s[i])
                    {
                        //Greek
                        case 'ά':
                        case 'α':
                            outputBytes[i] = 166;
                            break;
                        case 'β':
                            outputBytes[i] = 167;
                            break;
                        case 'γ':
                            outputBytes[i] = (byte)'g';
                            break;
                        case 'δ':
                            outputBytes[i] = 168; // Lower delta
                            break;
                        case 'έ':
                        case 'ε':
                            outputBytes[i] = 169;
                            break;
                        case 'ζ':
                            outputBytes[i] = (byte)'z';
                            break;
                        case 'ή':
                        case 'η':
                            outputBytes[i] = 170;
                            break;
                        case 'θ':
                            outputBytes[i] = 171;
                            break;
                        case 'ΐ':
                        case 'ί':
                        case 'ι':
                        case 'ϊ':
                            outputBytes[i] = (byte)'i';
                            break;
                        case 'κ':
                            outputBytes[i] = (byte)'k';
                            break;
                        case 'λ':
                            outputBytes[i] = (byte)'l';
                            break;
                        case 'μ':
                            outputBytes[i] = 172;
                            break;
                        case 'ν':
                            outputBytes[i] = (byte)'v';
                            break;
                        case 'ξ':
                            outputBytes[i] = (byte)'x';
                            break;
                        case 'ο':
                            outputBytes[i] = (byte)'o';
                            break;
                        case 'π':
                            outputBytes[i] = 173;
                            break;
                        case 'ρ':
                            outputBytes[i] = (byte)'p';
                            break;
                        case 'ς':
                        case 'σ':
                            outputBytes[i] = 174;
                            break;
                        case 'τ':
                            outputBytes[i] = 175;
                            break;
                        case 'ΰ':
                        case 'υ':
                        case 'ϋ':
                        case 'ύ':
                            outputBytes[i] = (byte)'u';
                            break;
                        case 'φ':
                            outputBytes[i] = 176;
                            break;
                        case 'χ':
                            outputBytes[i] = (byte)'x';
                            break;
                        case 'ψ':
                            // ψ and Ψ have no entry of their own and print as a space.
                            outputBytes[i] = (byte)' ';
                            break;
                        case 'ω':
                        case 'ώ':
                            outputBytes[i] = (byte)'w';
                            break;
                        case '\u0391':
                        case 'A':
                        case 'Ά':
                            outputBytes[i] = (byte)'A';
                            break;
                        // 'Ѓ' lies outside the Greek range, so it reaches this case only when the
                        // same line also holds a Greek character.
                        case 'Ѓ':
                        case 'Γ':
                            outputBytes[i] = (byte)160;
                            break;
                        case 'Δ':
                            outputBytes[i] = (byte)161;
                            break;
                        case 'Ή':
                        case 'Η':
                            outputBytes[i] = (byte)'H';
                            break;
                        case 'Θ':
                            outputBytes[i] = (byte)162;
                            break;
                        case 'Ί':
                        case 'Ι':
                        case 'Ϊ':
                            outputBytes[i] = (byte)'I';
                            break;
                        case 'Κ':
                            outputBytes[i] = (byte)'K';
                            break;
                        case 'Λ':
                            outputBytes[i] = (byte)'L';
                            break;
                        case 'Μ':
                            outputBytes[i] = (byte)'M';
                            break;
                        case 'Ν':
                            outputBytes[i] = (byte)'N';
                            break;
                        case 'Ξ':
                            outputBytes[i] = (byte)'X';
                            break;
                        case 'Ό':
                        case 'Ο':
                            outputBytes[i] = (byte)'O';
                            break;
                        case 'Π':
                            outputBytes[i] = (byte)178;
                            break;
                        case 'Ρ':
                            outputBytes[i] = (byte)'P';
                            break;
                        case 'Σ':
                            outputBytes[i] = (byte)163;
                            break;
                        case 'Τ':
                            outputBytes[i] = (byte)'T';
                            break;
                        case 'Ύ':
                        case 'Υ':
                        case 'Ϋ':
                            outputBytes[i] = (byte)'Y';
                            break;
                        case 'Φ':
                            outputBytes[i] = (byte)164;
                            break;
                        case 'Χ':
                            outputBytes[i] = (byte)'X';
                            break;
                        case 'Ψ':
                            outputBytes[i] = (byte)' ';
                            break;
                        case 'Ώ':
                        case 'Ω':
                            outputBytes[i] = (byte)165;
                            break;
                        // The micro sign U+00B5 maps to the same byte as μ, but only on Greek
                        // lines.
                        case 'µ':
                            outputBytes[i] = (byte)172;
                            break;
                        case '\u0392':
                            outputBytes[i] = (byte)'B';
                            break;
                        case '\u0388':
                        case '\u0395':
                            outputBytes[i] = (byte)'E';
                            break;
                        case '\u0396':
                            outputBytes[i] = (byte)'Z';
                            break;
                        default:
                            // Characters not in the table keep their low byte, so ASCII digits and
                            // punctuation pass through unchanged on Greek lines.
                            outputBytes[i] = (byte)s[i];
                            break;

                    }

                }
                else if (RussianCharacters)
                {
                    // Each character keeps its low byte; 'Ж' (U+0416) becomes 22. The default case
                    // below writes the same value again.
                    outputBytes[i] = (byte)s[i];
                }


                // Runs for every character, Greek or not, and overrides the first pass for the
                // letters it lists. The values are the letters' positions in ISO 8859-2, or in ISO
                // 8859-3 for Ğ, ğ, İ and ı, matching the set that AutoSelectSymbolSet chose.
                switch (s[i])
                {

                    //Eastern Europe
                    case 'ÿ':
                        // Latin-2 has no ÿ at 255, so under that set it prints as a plain y; under
                        // other sets the char keeps byte 255.
                        if (symbolSet == SymbolSet.ISO8859_2)
                        {
                            outputBytes[i] = (byte)'y';
                        }
                        else
                        {
                            outputBytes[i] = (byte)s[i];
                        }
                        break;
                    case 'Ă':
                        outputBytes[i] = 195;
                        break;
                    case 'ă':
                        outputBytes[i] = 227;
                        break;
                    case 'Č':
                        outputBytes[i] = 200;
                        break;
                    case 'č':
                        outputBytes[i] = 232;
                        break;
                    case 'Ď':
                        outputBytes[i] = 207;
                        break;
                    case 'ď':
                        outputBytes[i] = 239;
                        break;
                    case 'Ě':
                        outputBytes[i] = 204;
                        break;
                    case 'ě':
                        outputBytes[i] = 236;
                        break;
                    // Ğ shares 171 with Ť, and İ shares 169 with Š. Which letter prints depends on
                    // whether the line selected ISO8859_3 or ISO8859_2.
                    case 'Ğ':
                        outputBytes[i] = 171;
                        break;
                    case 'ğ':
                        outputBytes[i] = 187;
                        break;
                    case 'İ':
                        outputBytes[i] = 169;
                        break;
                    case 'ı':
                        outputBytes[i] = 185;
                        break;
                    case 'Ň':
                        outputBytes[i] = 210;
                        break;
                    case 'ň':
                        outputBytes[i] = 242;
                        break;
                    case 'Ř':
                        outputBytes[i] = 216;
                        break;
                    case 'ř':
                        outputBytes[i] = 248;
                        break;
                    case 'Ş':
                        outputBytes[i] = 170;
                        break;
                    case 'ş':
                        outputBytes[i] = 186;
                        break;
                    case 'Š':
                        outputBytes[i] = 169;
                        break;
                    case 'š':
                        outputBytes[i] = 185;
                        break;
                    case 'Ţ':
                        outputBytes[i] = 222;
                        break;
                    case 'ţ':
                        outputBytes[i] = 254;
                        break;
                    case 'Ť':
                        outputBytes[i] = 171;
                        break;
                    case 'ť':
                        outputBytes[i] = 187;
                        break;
                    case 'Ů':
                        outputBytes[i] = 217;
                        break;
                    case 'ů':
                        outputBytes[i] = 249;
                        break;
                    // 159 is Ÿ in code page 1252, the extra set selected above.
                    case 'Ÿ':
                        outputBytes[i] = 159;
                        break;
                    case 'Ž':
                        outputBytes[i] = 174;
                        break;
                    case 'ž':
                        outputBytes[i] = 190;
                        break;
                    default:
                        // On Greek lines the default leaves the first-pass result alone; otherwise
                        // the char keeps its low byte, so 'é' (U+00E9) becomes 233.
                        if (!GreekCharacters)
                        {
                            outputBytes[i] = (byte)s[i];
                        }
                        break;
                }
            }


            // All bytes go out in one write after a single CTS wait; if that wait times out,
            // nothing of the line is sent.
            PutByteArray(outputBytes);

            //Not sure if line feed still required

            if (outputBytes.Length != (PrinterFontSize == FontSize.Points10 ? 24 : 32))
            {
                // A line whose byte count equals the width (24 for Points10, 32 for Points8) gets
                // no line feed. Print passes false and never gets one.
                if (endWithLineFeed)
                {
                    LineFeed();
                }
            }
        }

        /// <summary>
        /// Busy-waits until the port reports CTS or five seconds pass. On timeout it clears
        /// doPrint, so this and every later wait return false at once and all output stops. When
        /// comm is null the loop is skipped and it returns true.
        /// </summary>
        private bool WaitForCTS()
        {
            if (!doPrint)
            {
                return false;
            }

            // The deadline is fixed once per call, so each write waits at most about five seconds.
            DateTime t = DateTime.Now.AddSeconds(5);

            while (comm != null && !comm.CtsHolding)
            {
                if (DateTime.Now > t)
                {
                    doPrint = false;
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Sends the single byte 10 (line feed) after a CTS wait.
        /// </summary>
        public void LineFeed()
        {
            if (WaitForCTS())
            {
                byte[] c = new byte[] { 10 };
                doWrite(c, 0, c.Length);
            }
        }


        public void SetLineSize(LineSize aLineSize)
        {
            // Adding the byte to the string writes its decimal value, so LineSize.condensed sends
            // ESC !p2F.
            SendString(Esc + "!p" + (byte)aLineSize + "F");
        }

        #region New communications event

        /// <summary>
        /// Handlers receive one CommEventArgs for each parsed reply part from comm_OnComm.
        /// </summary>
        public delegate void StatusEventHandler(object sender, CommEventArgs e);
        /// <summary>
        /// Raised on the thread that SerialPort uses for DataReceived, not on the thread that
        /// created this object, so Windows Forms handlers must switch threads before touching
        /// controls.
        /// </summary>
        public event StatusEventHandler StatusEvent;
        /// <summary>
        /// Raises StatusEvent with this instance as sender; does nothing when no handler is
        /// attached.
        /// </summary>
        public virtual void OnStatus(CommEventArgs e)
        {
            if (StatusEvent != null)
            {
                StatusEvent(this, e);
            }
        }

        /// <summary>
        /// Raised once per batch of complete reply lines, after all the StatusEvent calls for that
        /// batch, even when parsing failed.
        /// </summary>
        public event EventHandler CommEvent;
        public virtual void OnComm(System.EventArgs e)
        {
            if (CommEvent != null)
            {
                CommEvent(this, e);
            }
        }

        /// <summary>
        /// Cuts the next part off s and returns it. A part runs from the start up to the first code
        /// letter that follows the first digit, sign or point. For "CE3D01" the first digit is at
        /// index 2 and the next code letter, D, is at 3, so it returns "CE3" and leaves "D01".
        /// </summary>
        private string GetPart(ref String s)
        {
            string s2 = "";

            char[] delimit1 = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '+', '-', '.' };
            char[] delimit2 = { 'E', 'F', 'P', 'R', 'S', 'T', 'V', 'X', 'C', 'D', 'M', 'O' };

            int i = s.IndexOfAny(delimit1);

            // A digit at index 0 counts as not found because i must be above 0, so "12.5" is
            // returned whole.
            if (i > 0)
            {
                i = s.IndexOfAny(delimit2, i);
            }

            // If no code letter follows, or no number came after the first character, the whole
            // rest is the part and s becomes empty, which ends the caller's loop.
            if (i > 0)
            {
                s2 = s.Substring(0, i);
                s = s.Remove(0, i);
            }
            else
            {
                s2 = s;
                s = "";
            }
            return s2;
        }

        /// <summary>
        /// Handles DataReceived. It appends incoming text to CommBuffer and, once a newline is
        /// present, parses every complete line into StatusEvent calls, ending with one CommEvent.
        /// </summary>
        private void comm_OnComm(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            int numBytes = comm.BytesToRead;

            // ReadExisting decodes with the port's Encoding, which is ASCII by default, and the
            // round trip through ASCIIEncoding below turns any non-ASCII character into '?'.
            string s = comm.ReadExisting();
            byte[] theBytes;
            theBytes = new ASCIIEncoding().GetBytes(s);
            CommBuffer += new ASCIIEncoding().GetString(theBytes, 0, theBytes.Length);


            if (CommBuffer.IndexOf("\n") >= 0)
            {
                String[] replies;
                char reply;
                String replypart;

                // Buffered text of SS1, newline, E12, newline, RD splits into three entries; RD
                // has no newline yet and stays in CommBuffer.
                replies = CommBuffer.Split("\n".ToCharArray());
                // Text after the last newline is kept in the buffer for the next read.
                CommBuffer = replies[replies.Length - 1];
                // Blanking the last entry makes it act as the end marker for the loop below.
                replies[replies.Length - 1] = "";

                CommEventArgs anArgs;
                String s1 = "";

                // anArgs is reused across parts. A part whose codes match no case, or a Q, U or W
                // reply, raises StatusEvent again with the previous value.
                anArgs = new CommEventArgs(MessageType.Unknown, ConditionType.Unknown, "");



                try
                {
                    foreach (String s0 in replies)
                    {
                        // The first empty entry ends the whole batch, so after a blank line any
                        // later lines from the same read are neither reported nor kept in the
                        // buffer.
                        if (s0 == "")
                        {
                            break;
                        }

                        // The first character is the reply type. The rest is cut into parts by
                        // GetPart, and StatusEvent is raised once for each part.
                        reply = s0[0];
                        s1 = s0.Remove(0, 1);

                        while (s1 != "")
                        {
                            replypart = GetPart(ref s1);

                            switch (reply)
                            {
                                case 'E':
                                    // For E, F, P, T and V replies, the text passed on is the
                                    // whole line after the type letter, not the part, so a line
                                    // with several parts raises the same event once per part.
                                    anArgs = new CommEventArgs(MessageType.EchoData, ConditionType.Unknown, s0.Remove(0, 1));
                                    break;
                                case 'F':
                                    anArgs = new CommEventArgs(MessageType.FirmwareRevision, ConditionType.Unknown, s0.Remove(0, 1));
                                    break;
                                case 'P':
                                    anArgs = new CommEventArgs(MessageType.EchoData, ConditionType.Unknown, s0.Remove(0, 1));
                                    break;
                                case 'R':
                                    // R parts are read as a letter, one more character, then a
                                    // digit at index 2. For the part D01 the digit 1 gives Door
                                    // open, and any other digit gives Door closed.
                                    switch (replypart[0])
                                    {
                                        case 'D':
                                            if (replypart[2] == '1')
                                            {
                                                anArgs = new CommEventArgs(MessageType.Reply, ConditionType.DoorStatus, "Door open");
                                            }
                                            else
                                            {
                                                anArgs = new CommEventArgs(MessageType.Reply, ConditionType.DoorStatus, "Door closed");
                                            }

                                            break;
                                        case 'P':
                                            // P parts are read the same way: digit 1 gives Out of
                                            // paper, and any other digit gives Paper OK.
                                            if (replypart[2] == '1')
                                            {
                                                anArgs = new CommEventArgs(MessageType.Reply, ConditionType.PaperStatus, "Out of paper");
                                            }
                                            else
                                            {
                                                anArgs = new CommEventArgs(MessageType.Reply, ConditionType.PaperStatus, "Paper OK");

                                            }


                                            break;
                                        case 'S':
                                            // Digits outside 1 to 4 leave anArgs unchanged.
                                            switch (replypart[2])
                                            {
                                                case '1':
                                                    anArgs = new CommEventArgs(MessageType.Reply, ConditionType.PrinterState, "On-line");
                                                    break;
                                                case '2':
                                                    anArgs = new CommEventArgs(MessageType.Reply, ConditionType.PrinterState, "Off-line");
                                                    break;
                                                case '3':
                                                    anArgs = new CommEventArgs(MessageType.Reply, ConditionType.PrinterState, "Exception");
                                                    break;
                                                case '4':
                                                    anArgs = new CommEventArgs(MessageType.Reply, ConditionType.PrinterState, "Sleep");
                                                    break;
                                            }

                                            break;
                                        default:
                                            anArgs = new CommEventArgs(MessageType.Reply, ConditionType.Unknown, s0.Remove(0, 1));
                                            break;
                                    }
                                    break;
                                case 'S':
                                    // Status parts use the same layout. CE and CM parts carry the
                                    // error number at index 2, which is passed on as text, so the
                                    // part CE3 raises CommandError with "3".
                                    switch (replypart[0])
                                    {
                                        case 'C':
                                            switch (replypart[1])
                                            {
                                                case 'E':
                                                    switch (replypart[2])
                                                    {
                                                        case '0':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommandError, "0");
                                                            break;
                                                        case '1':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommandError, "1");
                                                            break;
                                                        case '2':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommandError, "2");
                                                            break;
                                                        case '3':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommandError, "3");
                                                            break;
                                                        case '4':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommandError, "4");
                                                            break;
                                                        case '5':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommandError, "5");
                                                            break;



                                                    }
                                                    break;

                                                case 'M':
                                                    switch (replypart[2])
                                                    {
                                                        case '0':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommunicationsError, "0");
                                                            break;
                                                        case '1':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommunicationsError, "1");
                                                            break;
                                                        case '2':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommunicationsError, "2");
                                                            break;
                                                        case '3':
                                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.CommunicationsError, "3");
                                                            break;
                                                    }
                                                    break;
                                            }
                                            break;
                                        case 'O':
                                            // A part starting with O raises PeriodicMessage
                                            // without looking at any digit.
                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.PeriodicMessage, "");
                                            break;
                                        case 'S':
                                            // S parts map digits 1 to 4 to the same states as in R
                                            // replies, but are reported as Status messages.
                                            switch (replypart[2])
                                            {
                                                case '1':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.PrinterState, "On-line");
                                                    break;
                                                case '2':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.PrinterState, "Off-line");
                                                    break;
                                                case '3':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.PrinterState, "Exception");
                                                    break;
                                                case '4':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.PrinterState, "Sleep");
                                                    break;
                                            }
                                            break;
                                        case 'R':
                                            // Reset cause digits 0, 1 and 2 are decoded; other
                                            // digits leave anArgs unchanged.
                                            switch (replypart[2])
                                            {
                                                case '0':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.Reset, "Power-up reset");
                                                    break;
                                                case '1':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.Reset, "Reset line asserted");
                                                    break;
                                                case '2':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.Reset, "Reset command executed");
                                                    break;
                                            }
                                            break;
                                        case 'D':
                                            if (replypart[2] == '1')
                                            {
                                                anArgs = new CommEventArgs(MessageType.Status, ConditionType.DoorStatus, "Door open");
                                            }
                                            else
                                            {
                                                anArgs = new CommEventArgs(MessageType.Status, ConditionType.DoorStatus, "Door closed");
                                            }
                                            break;
                                        case 'P':
                                            if (replypart[2] == '1')
                                            {
                                                anArgs = new CommEventArgs(MessageType.Status, ConditionType.PaperStatus, "Out of paper");
                                            }
                                            else
                                            {
                                                anArgs = new CommEventArgs(MessageType.Status, ConditionType.PaperStatus, "Paper OK");
                                            }


                                            break;
                                        case 'F':
                                            // Fault digits 0, 1 and 2 name the faulty unit; other
                                            // digits leave anArgs unchanged.
                                            switch (replypart[2])
                                            {
                                                case '0':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.FaultDetected, "Printhead fault");
                                                    break;
                                                case '1':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.FaultDetected, "Logic board fault");
                                                    break;
                                                case '2':
                                                    anArgs = new CommEventArgs(MessageType.Status, ConditionType.FaultDetected, "Paper source fault");
                                                    break;
                                            }
                                            break;
                                        default:
                                            anArgs = new CommEventArgs(MessageType.Status, ConditionType.Unknown, s0.Remove(0, 1));
                                            break;
                                    }

                                    break;
                                case 'T':
                                    anArgs = new CommEventArgs(MessageType.Temperature, ConditionType.Unknown, s0.Remove(0, 1));
                                    break;
                                case 'V':
                                    anArgs = new CommEventArgs(MessageType.Voltage, ConditionType.Unknown, s0.Remove(0, 1));
                                    break;
                                case 'X':
                                    if (replypart.Length == 0)
                                    {
                                        anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.NoError, "");
                                    }
                                    else
                                    {
                                        // X replies decode the same CE and CM codes as status
                                        // replies, but as full messages; the part CM1 gives
                                        // Receiver overrun. Parts not starting with C report the
                                        // text after X as Unknown.
                                        if (replypart[0] == 'C')
                                        {
                                            switch (replypart[1])
                                            {
                                                case 'E':
                                                    switch (replypart[2])
                                                    {
                                                        case '0':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommandError, "Invalid syntax or undefined command");
                                                            break;
                                                        case '1':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommandError, "Bad parameter supplied to command");
                                                            break;
                                                        case '2':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommandError, "Illegal within current mode");
                                                            break;
                                                        case '3':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommandError, "Out of page memory");
                                                            break;
                                                        case '4':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommandError, "Trace tag triggered undefined TTEXT");
                                                            break;
                                                        case '5':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommandError, "Trace data overflow");
                                                            break;
                                                    }
                                                    break;
                                                case 'M':
                                                    switch (replypart[2])
                                                    {
                                                        case '0':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommunicationsError, "Framing error");
                                                            break;
                                                        case '1':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommunicationsError, "Receiver overrun");
                                                            break;
                                                        case '2':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommunicationsError, "Receive buffer overflow");
                                                            break;
                                                        case '3':
                                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.CommunicationsError, "Wake up break too short");
                                                            break;
                                                    }
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            anArgs = new CommEventArgs(MessageType.ExceptionCause, ConditionType.Unknown, s0.Remove(0, 1));
                                        }
                                    }

                                    break;
                                // Q, U and W replies, and unknown types, are not decoded, but they
                                // still reach OnStatus with the previous anArgs.
                                case 'Q':
                                    break;
                                case 'U':
                                    break;
                                case 'W':
                                    break;
                                default:
                                    break;
                            }
                            // Raised after every part, whether it was decoded or not.
                            OnStatus(anArgs);
                        }
                    }
                }
                catch
                {
                    // A part too short for the index it needs throws IndexOutOfRangeException. The
                    // last args are then raised once more and the rest of the batch is dropped.
                    OnStatus(anArgs);
                }
                finally
                {
                    // Runs whether or not parsing failed, so CommEvent fires once for every batch
                    // that contained a newline.
                    OnComm(EventArgs.Empty);
                }
            }
        }

        public void ResetDTR()
        {
        }

        /// <summary>
        /// Drops RTS for 50 ms and raises it again, blocking the caller for that time. Exceptions
        /// from the port, for example when it is closed, are swallowed.
        /// </summary>
        public void ResetRTS()
        {
            try
            {
                comm.RtsEnable = false;
                Thread.Sleep(50);
                comm.RtsEnable = true;
            }
            catch
            { }
        }

        /// <summary>
        /// Sends ESC !c1X when powerOnSelfTest is true and ESC !c0X otherwise; it goes through
        /// SendString, so each byte waits for CTS.
        /// </summary>
        public void Reset(bool powerOnSelfTest)
        {
            if (powerOnSelfTest)
            {
                SendString(Esc + "!c1X");
            }
            else
            {
                SendString(Esc + "!c0X");
            }
        }

        /// <summary>
        /// Sends ESC !s2A or ESC !s0A. The answer is not returned here; it arrives later through
        /// comm_OnComm as StatusEvent calls.
        /// </summary>
        public void Query(bool exceptionQuery)
        {
            if (exceptionQuery)
            {
                SendString(Esc + "!s2A");
            }
            else
            {
                SendString(Esc + "!s0A");
            }
        }

        #endregion

    }
}
