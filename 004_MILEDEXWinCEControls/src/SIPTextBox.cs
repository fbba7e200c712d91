using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace MILEDEX.WinCEControls
{
	/// <summary>
	/// A textbox that works with the input panel and supports special character input.
	/// </summary>
	public class SIPTextBox : TextBox
	{
		/// <summary>
		/// true if the ctrl key has been pressed
		/// </summary>
		private static bool  ctrlKey = false;
		
		/// <summary>
		/// true if the alt key has been pressed
		/// </summary>
		private static bool altKey = false;
		
		/// <summary>
		/// true if the shift key has been pressed
		/// </summary>
		private static bool shiftKey = false;
		
		/// <summary>
		/// true if the caps lock is on
		/// </summary>
		private static bool CapsLock = false;

		/// <summary>
		/// True if this textbox is meant for folder naming, as this effects the OnKeyEvent handler greatly.
		/// A criteria of folders, is that none of the following invalid characters exist:
		/// \\/:*?"<>|
		/// </summary>
		private bool _folderProof = false;

		/// <summary>
		/// True if this textbox is meant for folder naming, as this effects the OnKeyEvent handler greatly.
		/// A criteria of folders, is that none of the following invalid characters exist:
		/// \\/:*?"<>|
		/// </summary>
		public bool FolderProof
		{
			get { return _folderProof; }
			set { _folderProof = value; }
		}

		/// <summary>
		/// A list of invalid folder characters
		/// </summary>
		public static readonly char[] InvalidFolderChars = new char[]{'\\','/',':','*','?','"','<','>','|',' ','[',']','{','}','.'};

		/// <summary>
		/// The text at the onset of editing
		/// </summary>
		string editString;

		/// <summary>
		/// True if we are using the diacritic characters
		/// </summary>
		private bool _diacriticCharacters = false;

		/// <summary>
		/// True if this textbox uses diacritic characters
		/// </summary>
		public bool DiacriticCharacters
		{
			get { return _diacriticCharacters; }
			set { _diacriticCharacters = value; }
		}

		/// <summary>
		/// True if we are using the Greek Characters.
		/// </summary>
		private bool _greekCharacters = false;

		/// <summary>
		/// True if this textbox uses Greek characters
		/// </summary>
		public bool GreekCharacters
		{
			get { return _greekCharacters; } 
			set { _greekCharacters = value;  } 
		}

		/// <summary>
		/// True if we are using the Russian Characters.
		/// </summary>
		private bool _russianCharacters = false;

		/// <summary>
		/// True if this textbox uses Russian characters
		/// </summary>
		public bool RussianCharacters
		{
			get { return _russianCharacters; } 
			set { _russianCharacters = value;  } 
		}

		/// <summary>
		/// the last control in the control list
		/// </summary>
		private Control _lastControl = null;

		/// <summary>
		/// the last control in the control list
		/// </summary>
		public Control LastControl
		{
			get { return _lastControl; }
			set { _lastControl = value; }
		}

		/// <summary>
		/// the next control in the control list
		/// </summary>
		private Control _nextControl = null;

		/// <summary>
		/// the next control in the control list
		/// </summary>
		public Control NextControl
		{
			get { return _nextControl; }
			set { _nextControl = value; }
		}

		/// <summary>
		/// the input panel that is in use when this control is focused
		/// </summary>
		private InputPanel _inputPanel = null;

		/// <summary>
		/// the input panel that is in use when this control is focused
		/// </summary>
		public InputPanel theInputPanel
		{
			get { return _inputPanel; }
			set { _inputPanel = value; }
		}

		/// <summary>
		/// Determines if this control's contents are uppercase or not
		/// </summary>
		private bool _upperCase = false;

		/// <summary>
		/// Determines if this control's contents are uppercase or not.
		/// </summary>
		public bool UpperCase
		{
			get { return _upperCase; }
			set { _upperCase = value; }
		}

		/// <summary>
		/// Determines if this control's contents are numeric or not
		/// </summary>
		private bool _numeric= false;

		/// <summary>
		/// Determines if this control's contents are numeric or not
		/// </summary>
		public bool Numeric
		{
			get { return _numeric; }
			set { _numeric = value; }
		}

		/// <summary>
		/// Represents the method that handles the <see cref="GreekCharacterChanged"/> event of the <see cref="SIPTextBox"/>.
		/// </summary>
		public delegate void GreekCharacterChangedHandler(bool GreekCharacter);

		/// <summary>
		/// Represents the method that handles the <see cref="GreekCharacterChanged"/> event of the <see cref="SIPTextBox"/>.
		/// </summary>
		public event GreekCharacterChangedHandler GreekCharacterChanged;

		/// <summary>
		/// Represents the method that handles the <see cref="RussianCharacterChanged"/> event of the <see cref="SIPTextBox"/>.
		/// </summary>
		public delegate void RussianCharacterChangedHandler(bool RussianCharacter);

		/// <summary>
		/// Represents the method that handles the <see cref="RussianCharacterChanged"/> event of the <see cref="SIPTextBox"/>.
		/// </summary>
		public event RussianCharacterChangedHandler RussianCharacterChanged;

		/// <summary>
		/// Raises the <see cref="GreekCharacterChanged"/> event of the <see cref="SIPTextBox"/>.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnGreekCharacterChanged(EventArgs e)
		{
			if (GreekCharacterChanged != null)
			{
				GreekCharacterChanged(GreekCharacters);
			}
		}

		/// <summary>
		/// Raises the <see cref="RussianCharacterChanged"/> event of the <see cref="SIPTextBox"/>.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnRussianCharacterChanged(EventArgs e)
		{
			if (RussianCharacterChanged != null)
			{
				RussianCharacterChanged(RussianCharacters);
			}
		}

		/// <summary>
		/// Represents the method that handles the <see cref="MouseUp"/> event of the <see cref="SIPTextBox"/>.
		/// </summary>
		public new event MouseEventHandler MouseUp;

		/// <summary>
		/// Raises the <see cref="MouseUp"/> event of this <see cref="SIPTextBox"/>.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			if (MouseUp != null)
			{
				MouseUp(this, e);
			}
		}

		/// <summary>
		/// A default constructor for this object.
		/// </summary>
		public SIPTextBox()
		{
			// AcceptsTab lets Tab reach OnKeyPress, where it moves focus along the NextControl
			// chain.
			this.AcceptsTab = true;
		}

		/// <summary>
		/// Handles the OnGotFocus event
		/// </summary>
		/// <param name="e">An EventArgs object</param>
		protected override void OnGotFocus(EventArgs e)
		{
			// This snapshot is the text that Escape restores.
			editString = this.Text;

			// show the sip only if there is a sip (there can always be a sip now)
			if (this.Visible && this.Enabled == true) 
			{
				if (_inputPanel != null)
				{
					_inputPanel.Enabled=true;
				}

				this.SelectAll();
			}

			// handle for focus of the correct control
			Control aControl = null;
			// A hidden or disabled box hands focus straight to the next usable control and skips
			// the base handler.
			if (!(this.Visible && this.Enabled == true))
			{
				aControl = NextAvailableControl(this);
				if (aControl != null)
				{
					// set the focus to this next control
					aControl.Focus();
				}
			}
			else
			{
				// call the base class OnGotFocus
				base.OnGotFocus (e);
			}
			
			// update the appearance of the control with a paint event
			Invalidate();
		}

		private string FixAcuteChar(string text, int pos, out int newSelectionStart)
		{
			// pos must be at least 1 and must index the character just typed. The character before
			// it is the accent marker that gets replaced.
			char c = text[pos];
			newSelectionStart = this.SelectionStart;
			bool ins = false;
			if( c == 'a' )
			{
				c = 'á';
				ins = true;
			}
			else if( c == 'A' )
			{
				c = 'Á';
				ins = true;
			}
			else if( c == 'e' )
			{
				c = 'é';
				ins = true;
			}
			else if( c == 'E' )
			{
				c = 'É';
				ins = true;
			}
			else if( c == 'i' )
			{
				c = 'í';
				ins = true;
			}
			else if( c == 'I' )
			{
				c = 'Í';
				ins = true;
			}
			else if( c == 'o' )
			{
				c = 'ó';
				ins = true;
			}
			else if( c == 'O' )
			{
				c = 'Ó';
				ins = true;
			}
			else if( c == 't' )
			{
				c = 'ť';
				ins = true;
			}
			else if( c == 'T' )
			{
				c = 'Ť';
				ins = true;
			}
			else if( c == 'u' )
			{
				c = 'ú';
				ins = true;
			}
			else if( c == 'U' )
			{
				c = 'Ú';
				ins = true;
			}
			else if( c == 'y' )
			{
				c = 'ý';
				ins = true;
			}
			else if( c == 'Y' )
			{
				c = 'Ý';
				ins = true;
			}

			if( ins )
			{
				string temp = text;
				// Splices the accented character over the marker and base letter. For "x'a" with
				// pos 2, Remove(1, 2) leaves "x", then 'á' is appended and Remove(0, 3) adds the
				// rest, giving "xá". The text shrinks by one, so the caret moves back one.
				text = temp.Remove(pos - 1, temp.Length - pos + 1) + c.ToString() + text.Remove(0, pos + 1);
				newSelectionStart = newSelectionStart - 1;
			}

			return text;
		}

		private string FixGraveChar(string text, int pos, out int newSelectionStart)
		{
			char c = text[pos];
			newSelectionStart = this.SelectionStart;
			bool ins = false;
			if( c == 'a' )
			{
				c = 'à';
				ins = true;
			}
			else if( c == 'A' )
			{
				c = 'À';
				ins = true;
			}
			else if( c == 'e' )
			{
				c = 'è';
				ins = true;
			}
			else if( c == 'E' )
			{
				c = 'È';
				ins = true;
			}
			

			if( ins )
			{
				string temp = text;
				// Same splice as the acute case. The marker and base letter collapse into one
				// character, so the caret steps back by one.
				text = temp.Remove(pos - 1, temp.Length - pos + 1) + c.ToString() + text.Remove(0, pos + 1);
				newSelectionStart = newSelectionStart - 1;
			}

			return text;
		}

		private string FixRoofChar(string text, int pos, out int newSelectionStart)
		{
			char c = text[pos];
			newSelectionStart = this.SelectionStart;
			bool ins = false;
			if( c == 'a' )
			{
				c = 'â';
				ins = true;
			}
			else if( c == 'c' )
			{
				c = 'č';
				ins = true;
			}
			else if( c == 'd' )
			{
				c = 'ď';
				ins = true;
			}
			else if( c == 'e' )
			{
				c = 'ě';
				ins = true;
			}
			else if( c == 'g' )
			{
				c = 'ğ';
				ins = true;
			}
			else if( c == 'i' )
			{
				c = 'î';
				ins = true;
			}
			else if( c == 'n' )
			{
				c = 'ň';
				ins = true;
			}
			else if( c == 'o' )
			{
				c = 'ô';
				ins = true;
			}
			else if( c == 'r' )
			{
				c = 'ř';
				ins = true;
			}
			else if( c == 's' )
			{
				c = 'š';
				ins = true;
			}
			else if( c == 't' )
			{
				c = 'ť';
				ins = true;
			}
			else if( c == 'u' )
			{
				c = 'û';
				ins = true;
			}
			else if( c == 'z' )
			{
				c = 'ž';
				ins = true;
			}
			else if( c == 'A' )
			{
				c = 'Â';
				ins = true;
			}
			else if( c == 'C' )
			{
				c = 'Č';
				ins = true;
			}
			else if( c == 'D' )
			{
				c = 'Ď';
				ins = true;
			}
			else if( c == 'E' )
			{
				c = 'Ě';
				ins = true;
			}
			else if( c == 'G' )
			{
				c = 'Ğ';
				ins = true;
			}
			else if( c == 'I' )
			{
				c = 'Î';
				ins = true;
			}
			else if( c == 'N' )
			{
				c = 'Ň';
				ins = true;
			}
			else if( c == 'O' )
			{
				c = 'Ô';
				ins = true;
			}
			else if( c == 'R' )
			{
				c = 'Ř';
				ins = true;
			}
			else if( c == 'S' )
			{
				c = 'Š';
				ins = true;
			}
			else if( c == 'T' )
			{
				c = 'Ť';
				ins = true;
			}
			else if( c == 'U' )
			{
				c = 'Û';
				ins = true;
			}
			else if( c == 'Z' )
			{
				c = 'Ž';
				ins = true;
			}									
			
			if( ins )
			{
				string temp = text;
				// Same splice as the acute case. Only letters in the list above are replaced, and
				// any other letter leaves the text and caret unchanged.
				text = temp.Remove(pos - 1, temp.Length - pos + 1) + c.ToString() + text.Remove(0, pos + 1);
				newSelectionStart = newSelectionStart - 1;
			}

			return text;
		}

		private string FixTildeChar(string text, int pos, out int newSelectionStart)
		{
			char c = text[pos];
			newSelectionStart = this.SelectionStart;
			bool ins = false;
			if( c == 'n' )
			{
				c = 'ñ';
				ins = true;
			}
			else if( c == 'N' )
			{
				c = 'Ñ';
				ins = true;
			}			

			if( ins )
			{
				string temp = text;
				// Same splice as the acute case, used only for n and N.
				text = temp.Remove(pos - 1, temp.Length - pos + 1) + c.ToString() + text.Remove(0, pos + 1);
				newSelectionStart = newSelectionStart - 1;
			}

			return text;
		}

		private bool IsCharacterAcuteGrave(char c)
		{
			// A full box rejects the letter here, so OnKeyPress falls through to the uppercase,
			// numeric or base-class path instead of composing.
			if(this.Text.Length >= this.MaxLength) return false;
			
			if(c == 'A') return true;
			if(c == 'D') return true;
			if(c == 'E') return true;
			
			if(c == 'a') return true;
			if(c == 'e') return true;
			if(c == 'd') return true;
			if(c == 'i') return true;
			if(c == 'g') return true;
			if(c == 'G') return true;
			if(c == 'I') return true;
			if(c == 'o') return true;
			if(c == 'O') return true;
			if(c == 't') return true;
			if(c == 'T') return true;
			if(c == 'u') return true;
			if(c == 'U') return true;
			if(c == 'y') return true;
			if(c == 'Y') return true;
			if(c == 'c') return true;
			if(c == 'C') return true;
			if(c == 'n') return true;
			if(c == 'N') return true;
			if(c == 'r') return true;
			if(c == 'R') return true;
			if(c == 's') return true;
			if(c == 'S') return true;
			if(c == 'z') return true;
			if(c == 'Z') return true;

			return false;
		}

		private bool CharIsNumeric(char c)
		{
			// The period is accepted so that decimal values can be typed. Any number of periods is
			// allowed.
			switch(c)
			{
				case '.':
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					return true;
			}
			return false;
		}

		/// <summary>
		/// Handles the OnKeyPress event
		/// </summary>
		/// <param name="e">A KeyPressEventArgs object</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// check for numbers
			if(Numeric)
				if(!CharIsNumeric(e.KeyChar) && (int) e.KeyChar > 31)
				{
					e.Handled = true;
					return;
				}

			// handle for diactric characters on SIP, and greek and russian dimensions
			char newChar = ' ';
			int oldSelectionStart = this.SelectionStart;
			int newSelectionStart;
			// The uppercase range is 'A' to 'Z'. For a letter in this range, the caps state is
			// taken from the opposite of shift, so a capital typed without shift counts as caps
			// lock on.
			if(e.KeyChar < '[' && e.KeyChar > '@')	// greek & russian code otherwise the input character does influence the selection start.
			{
				CapsLock = !shiftKey;
				if(_greekCharacters)
					switch(e.KeyChar)
				{
					case 'A': newChar = 'A'; break;
					case 'B': newChar = 'B'; break;
					case 'G': newChar = 'Г'; break;
					case 'D': newChar = 'Δ'; break;
					case 'E': newChar = 'E'; break;
					case 'Z': newChar = 'Z'; break;
					case 'H': newChar = 'H'; break;
					case 'Q': newChar = 'Θ'; break;
					case 'I': newChar = 'I'; break;
					case 'K': newChar = 'K'; break;
					case 'L': newChar = 'Λ'; break;
					case 'M': newChar = 'M'; break;
					case 'N': newChar = 'N'; break;
					case 'X': newChar = 'Ξ'; break;
					case 'O': newChar = 'O'; break;
					case 'P': newChar = 'Π'; break;
					case 'R': newChar = 'P'; break;
					case 'S': newChar = 'Σ'; break;
					case 'T': newChar = 'T'; break;
					case 'Y': newChar = 'Y'; break;
					case 'F': newChar = 'Φ'; break;
					case 'C': newChar = 'X'; break;
					case 'V': newChar = 'Ψ'; break;
					case 'W': newChar = 'Ω'; break;
				}
				// Both maps can be on at once only if they were set directly. When they are, the
				// Russian mapping wins because it runs second.
				if(_russianCharacters)
					switch(e.KeyChar)
				{
					case 'A': newChar = 'Ф'; break;
					case 'B': newChar = 'И'; break;
					case 'G': newChar = 'П'; break;
					case 'D': newChar = 'В'; break;
					case 'E': newChar = 'У'; break;
					case 'Z': newChar = 'Я'; break;
					case 'H': newChar = 'Р'; break;
					case 'Q': newChar = 'Й'; break;
					case 'I': newChar = 'Ш'; break;
					case 'K': newChar = 'Л'; break;
					case 'L': newChar = 'Д'; break;
					case 'M': newChar = 'Ь'; break;
					case 'N': newChar = 'Т'; break;
					case 'X': newChar = 'Ч'; break;
					case 'O': newChar = 'Щ'; break;
					case 'P': newChar = 'З'; break;
					case 'R': newChar = 'К'; break;
					case 'S': newChar = 'Ы'; break;
					case 'T': newChar = 'Е'; break;
					case 'Y': newChar = 'Н'; break;
					case 'F': newChar = 'А'; break;
					case 'C': newChar = 'С'; break;
					case 'V': newChar = 'М'; break;
					case 'W': newChar = 'Ц'; break;
				}
			}
			else if(e.KeyChar < '{' && e.KeyChar > '`')
			{
				// The lowercase range is 'a' to 'z'. Here the caps state simply follows shift.
				CapsLock = shiftKey;
				if(_greekCharacters)
					switch(e.KeyChar)
				{
					case 'a': newChar = 'α'; break;
					case 'b': newChar = 'β'; break;
					case 'g': newChar = 'γ'; break;
					case 'd': newChar = 'δ'; break;
					case 'e': newChar = 'ε'; break;
					case 'z': newChar = 'ζ'; break;
					case 'h': newChar = 'η'; break;
					case 'q': newChar = 'θ'; break;
					case 'i': newChar = 'ι'; break;
					case 'k': newChar = 'κ'; break;
					case 'l': newChar = 'λ'; break;
					case 'm': newChar = 'μ'; break;
					case 'n': newChar = 'ν'; break;
					case 'x': newChar = 'ξ'; break;
					case 'o': newChar = 'ο'; break;
					case 'p': newChar = 'π'; break;
					case 'r': newChar = 'ρ'; break;
					case 's': newChar = 'σ'; break;
					case 't': newChar = 'τ'; break;
					case 'y': newChar = 'υ'; break;
					case 'f': newChar = 'φ'; break;
					case 'c': newChar = 'χ'; break;
					case 'v': newChar = 'ψ'; break;
					case 'w': newChar = 'ω'; break;
				}
				if(_russianCharacters)
					switch(e.KeyChar)
				{
					case 'a': newChar = 'ф'; break;
					case 'b': newChar = 'и'; break;
					case 'g': newChar = 'п'; break;
					case 'd': newChar = 'в'; break;
					case 'e': newChar = 'у'; break;
					case 'z': newChar = 'я'; break;
					case 'h': newChar = 'р'; break;
					case 'q': newChar = 'й'; break;
					case 'i': newChar = 'ш'; break;
					case 'k': newChar = 'л'; break;
					case 'l': newChar = 'д'; break;
					case 'm': newChar = 'ь'; break;
					case 'n': newChar = 'т'; break;
					case 'x': newChar = 'ч'; break;
					case 'o': newChar = 'щ'; break;
					case 'p': newChar = 'з'; break;
					case 'r': newChar = 'к'; break;
					case 's': newChar = 'ы'; break;
					case 't': newChar = 'е'; break;
					case 'y': newChar = 'н'; break;
					case 'f': newChar = 'а'; break;
					case 'c': newChar = 'с'; break;
					case 'v': newChar = 'м'; break;
					case 'w': newChar = 'ц'; break;
				}
			}
				
			
			// With no option set, the key goes to the base TextBox and Tab moves focus here. When
			// any option is on, Tab instead reaches the manual insertion below.
			if(!DiacriticCharacters && !GreekCharacters && !RussianCharacters && !FolderProof && !UpperCase && !Numeric)
			{
				// just process the base class and get out of here.
				base.OnKeyPress (e);
				
				// handle tabs
				if(e.KeyChar.Equals('\t'))
				{
					Control aControl = null;
					if(shiftKey)
					{
						// need to make sure the aControl no longer equals the next available control
						aControl = LastAvailableControl();
						if(aControl != null)
						{
							// set the focus to this next control
							aControl.Focus();

							// check for specific control types that need special handling
							if(aControl is TextBox)
							{
								((TextBox)aControl).SelectAll();;
							}
						}
					}
					else
					{
						// need to make sure the aControl no longer equals the next available control
						aControl = NextAvailableControl(this);
						if(aControl != null)
						{
							// set the focus to this next control
							aControl.Focus();

							// check for specific control types that need special handling
							if(aControl is TextBox)
							{
								((TextBox)aControl).SelectAll();;
							}
							if(aControl is ColoredButton)
							{
								((ColoredButton)aControl).LastControl = this;
							}
						}
					}
				}
				return;
			}

			// Control characters arrive when ctrl is held with a letter. Code 1 is ctrl+A, 3 is
			// ctrl+C, and so on. The character chosen depends on alt and on shift XOR caps lock.
			switch((int)e.KeyChar)
			{
				case 1:
					if(ctrlKey)
					{
						if(shiftKey ^ CapsLock)
						{
							if(altKey)
								newChar = 'Ä';
							else
								newChar = 'Å';
						}
						else
						{
							if(altKey)
								newChar = 'ä';
							else
								newChar = 'å';
						}
					}
					break;
				case 3:
					if(ctrlKey)
					{
						if(shiftKey ^ CapsLock)
						{
							newChar = 'Ç';
						}
						else
						{
							newChar = 'ç';
						}
					}
					break;
				case 5:
					if(ctrlKey)
					{
						if(altKey)
						{
							if(shiftKey ^ CapsLock)
							{
								newChar = 'Ë';
							}
							else
							{
								newChar = 'ë';
							}
						}
						else
						{
							if(shiftKey ^ CapsLock)
							{
								newChar = 'Æ';
							}
							else
							{
								newChar = 'æ';
							}
						}
					}
					break;
				case 7:
					if(ctrlKey)
					{
						// Ctrl+Alt+G toggles Greek mode and Ctrl+G turns it off. Turning Greek on
						// clears Russian and raises its event first, so listeners never see both
						// modes on.
						if(altKey)
							GreekCharacters = !GreekCharacters;
						else
							GreekCharacters = false;

						if(GreekCharacters == true)
						{
							RussianCharacters = false;
							OnRussianCharacterChanged(EventArgs.Empty);
						}
						// this event must fire when all state information has been setup.
						OnGreekCharacterChanged(EventArgs.Empty);
					}
					break;
				case 9:
					if(ctrlKey)
					{
						if(altKey)
						{
							if(shiftKey ^ CapsLock)
							{
								newChar = 'Ï';
							}
							else
							{
								newChar = 'ï';
							}
						}
						else
						{
							if(shiftKey ^ CapsLock)
							{
								newChar = 'İ';
							}
							else
							{
								newChar = 'ı';
							}
						}
					}
					break;
				case 14:
					if(ctrlKey)
					{
						if(shiftKey ^ CapsLock)
						{
							newChar = 'Ñ';
						}
						else
						{
							newChar = 'ñ';
						}
					}
				break;
				case 15:
					if(ctrlKey)
					{
						if(altKey)
						{
							if(shiftKey ^ CapsLock)
							{
								newChar = 'Ö';
							}
							else
							{
								newChar = 'ö';
							}
						}
						else
						{
							if(shiftKey ^ CapsLock)
							{
								newChar = 'Ø';
							}
							else
							{
								newChar = 'ø';
							}
						}
					}
					break;
				case 18:
					if(ctrlKey)
					{
						// Ctrl+Alt+R toggles Russian mode and Ctrl+R turns it off. This mirrors
						// the Greek case, with the order reversed.
						if(altKey)
							RussianCharacters = !RussianCharacters;
						else
							RussianCharacters = false;
					
						if(RussianCharacters == true)
						{
							GreekCharacters = false;
							OnGreekCharacterChanged(EventArgs.Empty);
						}
						// this is raised when all state information is valid
						OnRussianCharacterChanged(EventArgs.Empty);
					}
					break;
				case 19:
					if(ctrlKey)
					{
						newChar = 'ß';
					}
					break;
				case 21:
					if(ctrlKey)
					{
						if(altKey)
						{
							if(shiftKey ^ CapsLock)
							{
								newChar = 'Ü';
							}
							else
							{
								newChar = 'ü';
							}
						}
						else
						{
							if(shiftKey ^ CapsLock)
							{
								newChar = 'Ů';
							}
							else
							{
								newChar = 'ů';
							}
						}
					}
					break;
				case 25:
					if(ctrlKey)
					{
						if(shiftKey ^ CapsLock)
						{
							newChar = 'Ÿ';
						}
						else
						{
							newChar = 'ÿ';
						}
					}
					break;
				// These swap ` and ~ depending on shift and the tracked caps state.
				case 96:
					if(!shiftKey && CapsLock)
						newChar = '~';
					break;
				case 126:
					if(CapsLock && shiftKey)
						newChar = '`';
					break;
			}


			// check for invalid folder characters, if FolderProof
			bool folderCharacters = false;
			if(FolderProof)
			{
				// An invalid folder character is marked here. It then skips the insertion below
				// but still removes any selected text and sets Handled, so the character never
				// appears.
				if(e.KeyChar.ToString().IndexOfAny(InvalidFolderChars) >= 0)
				{
					folderCharacters = true;
					newChar = e.KeyChar;
				}
			}


			// A space as newChar means no mapping was found. Because of that, a typed space itself
			// reaches this branch as well.
			if(!folderCharacters && newChar == ' ')
			{
				if(!IsCharacterAcuteGrave(e.KeyChar))
				{
					// When an uppercase or numeric box gets no mapping, its characters are
					// inserted by hand. All other characters go back to the base TextBox
					// unchanged.
					if( (UpperCase && (int) e.KeyChar > 31) || (Numeric && CharIsNumeric(e.KeyChar)))
					{
						newChar = char.ToUpper(e.KeyChar);
					}
					else
					{
						base.OnKeyPress (e);
						return;
					}
				}
				else
				{
					if( UpperCase )	// force capitalized text
					{
						newChar = char.ToUpper(e.KeyChar);
					}
					else
					{
						newChar = e.KeyChar;
					}
				}
			}


			// replace a selection, if appropriate, and return appropriate start position
			if(this.SelectionLength > 0)
			{
				// The selection is removed first, so the text-length check and caret arithmetic
				// below apply to the remaining text.
				this.Text = this.Text.Remove(this.SelectionStart, this.SelectionLength);
				this.SelectionStart = oldSelectionStart;
			}

			// handle for proper placement of the cursor
			int textLengthOffset = this.Text.Length - this.SelectionStart;

			// if the textbox isn't at it's maximum size
			if(this.Text.Length < this.MaxLength)
			{
				if(this.SelectionStart == 0)
				{
					if(!folderCharacters)
						this.Text = newChar.ToString() + this.Text;
				}
				else if(textLengthOffset == 0)
				{
					this.Text = this.Text.Substring(0, this.SelectionStart);
					if(!folderCharacters)
						this.Text = this.Text + newChar.ToString();
				}
					// deal properly with Accents
				else
				{
					if(!folderCharacters)
						this.Text = this.Text.Substring(0, this.SelectionStart) + newChar.ToString() + this.Text.Substring(this.SelectionStart, textLengthOffset);
					else
						this.Text = this.Text.Substring(0, this.SelectionStart) + this.Text.Substring(this.SelectionStart, textLengthOffset);
				}

				// The caret moves one past the inserted character. This is measured from the start
				// as it was before the selection was removed.
				if(!folderCharacters)
					this.SelectionStart = oldSelectionStart + 1;

				// since we are manually replacing the contents of the textbox, we set handled to true
				e.Handled = true;

				
				// handle for diacritic characters on SIP
				if(this.Text.Length > 1)
				{
					// i is the position of the character before the one just inserted, because
					// SelectionStart already sits one past the new character. The return on a
					// negative i keeps the first character from being treated as an accent.
					int i = this.SelectionStart - 2;
					if(i < 0)
						return;

					// An underscore before the letter stops accent composing, so text such as "_a"
					// is left alone.
					if(this.Text[i] == '_')
						return;
				
					// Only one marker is checked per key press, and the first match returns. A
					// marker typed after another marker is never combined.
					if(this.Text[i] == '\'' )
					{
						this.Text = FixAcuteChar(this.Text, i + 1, out newSelectionStart);
						this.SelectionStart = newSelectionStart;
						return;
					}
					if(this.Text[i] == '`' )
					{
						this.Text = FixGraveChar(this.Text, i + 1, out newSelectionStart);
						this.SelectionStart = newSelectionStart;
						return;
					}
					if(this.Text[i] == '^')
					{
						this.Text = FixRoofChar(this.Text, i + 1, out newSelectionStart);
						this.SelectionStart = newSelectionStart;
						return;
					}
					if(this.Text[i] == '~')
					{
						this.Text = FixTildeChar(this.Text, i + 1, out newSelectionStart);
						this.SelectionStart = newSelectionStart;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Return the control that appears before the target control in the tab order
		/// </summary>
		/// <param name="aControl">The target control</param>
		/// <returns></returns>
		private Control GetLastControl(Control aControl)
		{
			// The inner box of a SIPNumUpDown is treated as the up-down control itself, because
			// the tab links refer to the outer control.
			if(aControl.Parent is SIPNumUpDown)
				aControl = aControl.Parent;	// pretend that the value box is the useful control

			
			Control control = aControl.Parent;
			// The search looks at the parent form, or at the form one level up when the control
			// sits in a panel. It assumes such a grandparent exists.
			if(!(control is Form)) control = control.Parent;	// handle the panel box case.

			// take a look at the controls in the tab order
			if(control is Form || control is Panel)
			{
				// Going back is found by searching for the control whose NextControl points here.
				// The search covers direct children and one level of nesting.
				foreach(Control aChildControl in control.Controls)
				{
					if(aChildControl is SIPNumUpDown)
					{
						if(aControl.Equals( (aChildControl as SIPNumUpDown).NextControl ) == true)
						{
							return aChildControl;
						}
					}
					else if(aChildControl is SIPTextBox)
					{
						if(aControl.Equals( (aChildControl as SIPTextBox).NextControl ) == true)
						{
							return aChildControl;
						}
					}
					else if(aChildControl is ColoredButton)
					{
						if(aControl.Equals( (aChildControl as ColoredButton).NextControl ) == true)
						{
							return aChildControl;
						}
					}

					// look at control that are inthe Panel, etc
					foreach(Control childControl in aChildControl.Controls)
					{
						if(childControl is SIPNumUpDown)
						{
							if(aControl.Equals( (childControl as SIPNumUpDown).NextControl ))
							{
								return childControl;
							}
						}
						else if(childControl is SIPTextBox)
						{
							if(aControl.Equals( (childControl as SIPTextBox).NextControl ))
							{
								return childControl;
							}
						}
						else if(childControl is ColoredButton)
						{
							if(aControl.Equals( (childControl as ColoredButton).NextControl ))
							{
								return childControl;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Return the next control in the tab order.
		/// </summary>
		/// <param name="aControl">The control</param>
		/// <returns></returns>
		private Control GetNextControl(Control aControl)
		{
			Control textBox = null;

			if(aControl is SIPTextBox)
			{
				textBox = ((SIPTextBox)aControl).NextControl;
			}
			else if(aControl is ColoredButton)
			{
				textBox = ((ColoredButton)aControl).NextControl;
			}

			return textBox;
		}

		/// <summary>
		/// Returns the first visible and enabled control that precedes this control.
		/// </summary>
		/// <returns></returns>
		private Control LastAvailableControl()
		{
			Control nextTabControl = GetLastControl(this);
			Control firstTabControl = null;
			if(nextTabControl == null) return null;

			Control targetControl = nextTabControl;
			if(this.Equals(nextTabControl))
			{
				return nextTabControl;
			}

			// The first hidden or disabled control found is remembered, so that coming back round
			// to it ends the search and the loop cannot run forever.
			if(!(nextTabControl.Visible && nextTabControl.Enabled))
				firstTabControl = nextTabControl;

			// Only visible, enabled controls are returned. Reaching this control again returns
			// this control.
			while(!(nextTabControl.Visible && nextTabControl.Enabled))
			{
				nextTabControl = GetLastControl(nextTabControl);
				if(nextTabControl == null) return null;
				if(this.Equals(nextTabControl)) return nextTabControl;
				if((firstTabControl != null) && (firstTabControl.Equals(nextTabControl)))
					return this;
			}
			return nextTabControl;
		}

		/// <summary>
		/// Returns the first visible and enabled control that follows this control
		/// </summary>
		/// <param name="aControl"></param>
		/// <returns></returns>
		private Control NextAvailableControl(Control aControl)
		{
			Control nextTabControl = GetNextControl(aControl);
			if(aControl.Equals(nextTabControl))
			{
				return nextTabControl;
			}
			if(nextTabControl == null) return null;

			// The search follows NextControl links until a usable control turns up. A null link
			// ends it with null, and coming back to the start returns the start. A loop that never
			// passes the start could spin.
			while(!(nextTabControl.Visible && nextTabControl.Enabled))
			{
				nextTabControl = GetNextControl(nextTabControl);
				if(nextTabControl == null) return null;
				if(aControl.Equals(nextTabControl)) return nextTabControl;
			}
			return nextTabControl;
		}

		/// <summary>
		/// Handles the OnKeyDown event
		/// </summary>
		/// <param name="e">A KeyEventArgs object</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The shift and caps states are kept in static fields, so all instances share them.
			switch(e.KeyValue)
			{
				case 16:
					shiftKey = true;
					break;
				case 20:
					CapsLock = !CapsLock;
					break;
				// Escape restores the text from when the box got focus, puts the caret at the end,
				// and then sends Escape to the containing form.
				case 27:	// do a reset on the text, using the editString
					this.Text = editString;
					this.Select(this.TextLength, 0);

					if(this.Parent is Form)
					{
						SendKeys.theForm = this.Parent as Form;
						SendKeys.Send(((char)27).ToString());
					}
					else if(this.Parent is Panel && this.Parent.Parent is Form)
					{
						SendKeys.theForm = this.Parent.Parent as Form;
						SendKeys.Send(((char)27).ToString());
					}
					break;
				default:
					Sound.PlayClick();
					base.OnKeyDown (e);
					break;
			}

			// The modifier flags are refreshed after each key, ready for the KeyPress that
			// follows.
			altKey = e.Alt;
			ctrlKey = e.Control;
		}

		/// <summary>
		/// Handles the OnKeyUp event
		/// </summary>
		/// <param name="e">A KeyEventArgs object</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp (e);

			switch(e.KeyValue)
			{
				// Enter moves to NextControl and records this box as that control's LastControl.
				// If the target is an OK key button, the button is also clicked.
				case 13:	// handle for the Enter key
					if(NextControl != null)
					{
						NextControl.Focus();
						if(NextControl is TextBox)
						{
							((TextBox)NextControl).SelectAll();
							if(NextControl is SIPTextBox)
							{
								((SIPTextBox)NextControl).LastControl = this;
							}
						}
						if(NextControl is ColoredButton)
						{
							((ColoredButton)NextControl).LastControl = this;
							if (((ColoredButton)NextControl).Type == KeyType.OKKey)
							{
								((ColoredButton)NextControl).DoClick();
							}
						}
					}
					break;
				case 16:	// handle the Shift keys
					// Shift is cleared only on key up, matching the code 16 case in OnKeyDown.
					shiftKey = false;
					break;
			}

			altKey = e.Alt;
			ctrlKey = e.Control;
		}

		/// <summary>
		/// Handles the OnLostFocus event
		/// </summary>
		/// <param name="e">an EventArgs object</param>
		protected override void OnLostFocus(EventArgs e)
		{
			// kill any sip keypad support
			if (_inputPanel != null)
			{
				// The input panel is hidden when focus leaves. OnGotFocus shows it again only for
				// a visible, enabled box.
				_inputPanel.Enabled=false;
			}
					
			// call the base
			base.OnLostFocus (e);
		}

		/// <summary>
		/// Handles the window messages
		/// </summary>
		/// <param name="m">the message</param>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Mono's TextBox and Control each take the focus on a tap, so GotFocus ran twice: take it once, as CE does.
			if (m.Msg == 0x0201 && CanFocus && !Focused)
			{
				Focus();
				if (!Focused)
				{
					return;
				}
			}
			base.WndProc(ref m);
		}
	}
}
