/*
 * Builds a drop-down from two parts: a TextBoxOwnerDrawn child that shows the current choice, and
 * a borderless FormListBoxOwnerDrawn shown as a separate top-level window at screen coordinates
 * below or above the control. A selection made in the inner list box goes through
 * theListBox_SelectedIndexChanged, which updates the box's text and numbers. It then goes through
 * ComboboxOwnerDrawn_OnSelectedIndexChanged, which sets Text and raises the public
 * SelectedIndexChanged event. Pressing on the box opens the list, and a later release on the box
 * or a release in the list closes it. When the list loses focus, a 500 ms timer closes it unless
 * the box regains focus first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace MILEDEX.WinCEControls
{
	public class ComboboxOwnerDrawn : Control
        {
           /// <summary>
           /// Raised with the sender passed to ComboboxOwnerDrawn_OnSelectedIndexChanged, which is
           /// this control for every call in this class.
           /// </summary>
           public event EventHandler SelectedIndexChanged; 
		
           /// <summary>
           /// Copies the inner list's item text into Text, which runs OnTextChanged and moves the
           /// list selection to the matching item, then notifies subscribers. With no selection
           /// (-1), Text is left as it was but the event still fires.
           /// </summary>
           public void ComboboxOwnerDrawn_OnSelectedIndexChanged(object sender, EventArgs e)
           {
               if (this.SelectedIndex > -1)
               {
                   Text = theListBox.theListBox.Items[this.SelectedIndex].ToString();
               }
               if (SelectedIndexChanged != null)
               {
                   this.SelectedIndexChanged(sender,e);
               }
           }
		
           /// <summary>
           /// Returns null only while the list form has not been created. The setter assumes the
           /// form exists and repaints after replacing the items.
           /// </summary>
           public ListBoxListArray Items
           {
               get
               {	
                   if (theListBox == null)
                   {
                       return null;
                   }
                   return theListBox.Items;
               }
			
               set
               {
                   theListBox.Items = value;
                   Invalidate();
               }
           }

           #region Silence
           private bool _silent = true;

           /// <summary>
           /// Also copied to the inner list box's Silent property; the constructor copies the
           /// initial true value there too.
           /// </summary>
           public bool Silent
           {
               get { return _silent; }
               set 
               {
                   _silent = value;
                   if (theListBox != null && theListBox.theListBox != null)
                   {
                       theListBox.theListBox.Silent  = value;
                   }
               }
           }
           #endregion
			
           protected override void OnClick(EventArgs e)
           {
               if (!_silent)
               {
                   Sound.PlayClick();
               }
               base.OnClick (e);
           }
           /// <summary>
           /// Looks Text up among the items. When it is found, the inner list's
           /// InhibitIndexChangeDelegate flag is set before the list selection moves, and the box
           /// is refreshed with the same text. Text that matches no item leaves the selection
           /// unchanged.
           /// </summary>
           protected override void OnTextChanged(EventArgs e)
           {
               base.OnTextChanged (e);
               int index = Items.IndexOf(Text);
               if (index > -1)
               {
                   theListBox.theListBox.InhibitIndexChangeDelegate = true;
                   theListBox.SelectedIndex = index;
                   theBox.Text = Text;
                   theBox.Invalidate();
               }
           }
		
           private Point GetLocationInScreenCoordinates()
           {
               return GetLocationInScreenCoordinates(this);
           }
			
           /// <summary>
           /// Starts from the form's own screen position and adds Left and Top from the control
           /// through each parent up to the top-level form. For a bordered form the caption and
           /// frame are added and the frame is treated as equal on left and right. A form 808 wide
           /// with an 800-wide client area and 600 high with a 570-high client area adds 4 to x and
           /// 30 to y. The top-level control must be a Form, or the cast throws.
           /// </summary>
           private Point GetLocationInScreenCoordinates(Control aControl)
           {
               int x = TopLevelControl.Left;
               int y = TopLevelControl.Top;
               if (((Form) TopLevelControl).FormBorderStyle != FormBorderStyle.None)
               {
                   y += TopLevelControl.Height - TopLevelControl.ClientRectangle.Height;
                   x += (TopLevelControl.Width - TopLevelControl.ClientRectangle.Width)/2;
               }
               while (!aControl.Equals(TopLevelControl))
               {
                   x += aControl.Left;
                   y += aControl.Top;
                   aControl = aControl.Parent;
               }
               return new Point(x, y);
           }
			
           public int MaxShownItems
           {
               get
               {	
                   return theListBox.MaxShownItems ;
               }
			
               set
               {
                   theListBox.MaxShownItems  = value;
               }
           }
			
           /// <summary>
           /// Makes the first release after the list opens do nothing, so the release of the same
           /// tap that opened the list does not close it. It is reset to true whenever the list is
           /// hidden.
           /// </summary>
           private bool firstClick = true;
		
           private bool _showingItems = false;
			
           public bool ShowingItems 
           {
               get
               {
                   return _showingItems;
               }
			
               // Acts only on a real change. Opening first recomputes the list's position when
               // needsRecalc is set, then shows the list form and brings it to the front; closing
               // hides it.
               set
               {
                   if (_showingItems != value)
                   {
                       _showingItems = value;
                       if (!_showingItems)
                       {
                           firstClick = true;	
                       }
                       else
                           if (needsRecalc)
                       {
                           this.SetSizesAndLocations();
                       }
                       if (_showingItems)
                       {
                           theListBox.Show();
                           theListBox.BringToFront();
                       }
                       else
                       {
                           theListBox.Hide();	
                       }
                   }
               }
           }

           /// <summary>
           /// Set by the constructor and by every Font change. SetSizesAndLocations clears it on
           /// every completed run except its first, so the first opening recalculates the position
           /// even if a resize already did.
           /// </summary>
           private bool needsRecalc = true;
			
           private bool veryFirstTime = true;
			
           public int SelectedIndex
           {
               get
               {
                   return theListBox.SelectedIndex ;
               }
			
               // Always stores value + 1 as the box's PatientPosition, because the inner list
               // shares theBox, even when the index is out of range or unchanged. The selection
               // changes only when value is below the item count and differs from the current one.
               // With 5 items, 7 only sets PatientPosition to 8, while -1 clears a current
               // selection and raises the change.
               set
               {
                   theListBox.theListBox.theBox.PatientPosition = value + 1;
                   if ((theListBox.Items.Count > value) && (theListBox.SelectedIndex != value))
                   {
                       theListBox.SelectedIndex  = value;
                       this.ComboboxOwnerDrawn_OnSelectedIndexChanged(this, new EventArgs());
                   }
               }
           }

           /// <summary>
           /// Null when nothing is selected or when the index lies outside the current items.
           /// </summary>
           public object SelectedItem
           {
               get 
               {
                   if (SelectedIndex > -1 && SelectedIndex < theListBox.Items.Count)
                   {
                       return theListBox.Items[SelectedIndex];
                   }
                   return null;
               }
           }



           public IndicatorEnum Indicator
           {
               get
               {
                   if (theBox != null)
                       return theBox.Indicator;
                   else
                       return IndicatorEnum.None;
               }
               set
               {
                   theBox.Indicator = value;
                   theListBox.Indicator = value;
                   Invalidate();
               }
           }

           /// <summary>
           /// Shared with the inner list box, which receives this same instance in the constructor.
           /// </summary>
           internal TextBoxOwnerDrawn theBox = null;
           private FormListBoxOwnerDrawn theListBox = null;

           /// <summary>
           /// One-shot delay between the list losing focus and the list closing.
           /// </summary>
           private System.Windows.Forms.Timer theTimer;

           /// <summary>
           /// The list form is not added to Controls: it lives as its own window, and only theBox
           /// is a child. Its initial size uses this control's width as it stands at construction.
           /// </summary>
           public ComboboxOwnerDrawn()
           {
               theTimer = new Timer();
               theTimer.Interval = 500;
               theTimer.Enabled = false;
               theTimer.Tick +=new EventHandler(theTimer_Tick);             
                theBox = new TextBoxOwnerDrawn();
			
                theBox.Enabled = true;
                theBox.Font = Font;
                theBox.Location = new Point(1, 1);
                theBox.Size = new Size(100, 20);
                theBox.Text = "";
                theBox.TextAlign = TextAlignExtended.MiddleLeft ;
                theBox.Indicator = IndicatorEnum.Square;
                theBox.BorderStyle = BorderStyle.Fixed3D ;
                theBox.DownArrow = true;
                theBox.Visible = true;

                theListBox = new FormListBoxOwnerDrawn();
                theListBox.AutoSize = true;
                theListBox.BackColor = Color.FromArgb(248, 248, 248);
                theListBox.Size = new Size(Width, 102);
                theListBox.Location = new Point(1, 1);
                theListBox.theListBox.Silent = Silent;
                // Focus loss from either the list box or its form starts the close timer.
                theListBox.theListBox.LostFocus +=new EventHandler(theListBox_LostFocus);
                theListBox.LostFocus +=new EventHandler(theListBox_LostFocus);
                theListBox.theListBox.MouseUp +=new MouseEventHandler(theListBox_MouseUp);
                theListBox.theListBox.Resize +=new EventHandler(theListBox_Resize);
                theListBox.theListBox.theBox = theBox;

                this.Controls.Add (theBox);
                needsRecalc = true;
                theBox.MouseUp +=new MouseEventHandler(theBox_MouseUp);
                theBox.MouseDown +=new MouseEventHandler(theBox_MouseDown);
                theBox.Click +=new EventHandler(theBox_Click);
                theBox.GotFocus +=new EventHandler(theBox_GotFocus);
                theListBox.theListBox.SelectedIndexChanged +=new EventHandler(theListBox_SelectedIndexChanged);
           }

           /// <summary>
           /// Forwards the colour to both parts; the null check skips forwarding while theBox is
           /// unset.
           /// </summary>
           public override Color ForeColor
           {
               get
               {
                   return base.ForeColor;
               }
               set
               {
                   base.ForeColor = value;
                   if (this.theBox != null)
                   {
                       this.theBox.ForeColor = value;
                       this.theListBox.ForeColor = value;
                   }
                   this.Invalidate();
               }
           }

           public override Color BackColor
           {
               get
               {
                   return base.BackColor;
               }
               set
               {
                   base.BackColor = value;
                   if (this.theBox != null)
                   {
                       this.theBox.BackColor = value;
                       this.theListBox.BackColor = value;						
                   }
                   Invalidate();
               }
           }
		
			
           private void SetSizesAndLocations()
           {
               SetSizesAndLocations((int) Math.Round(Font.Size*2));
           }

           /// <summary>
           /// Returns early while the control has no top-level form. Otherwise it picks the side by
           /// converting the point where an opened list would end to screen coordinates. For a
           /// control at screen y 400, 30 high, with a 102-high list, that point is 532; on a form
           /// whose bottom is at 600 the list goes to y 432, otherwise to 297. The box is resized
           /// to match this control first.
           /// </summary>
           private void SetSizesAndLocations(int fontSize)
           {
               if (TopLevelControl == null)
               {
                   return;
               }
               Point screenPoint = new Point(0, this.Size.Height + theListBox.Height);
               screenPoint = PointToScreen(screenPoint);			
               bool showBelow = (TopLevelControl.Bottom >= screenPoint.Y);
                        
               if (theBox != null)
               {
                   if (theBox.Height != Height)
                   {
                       theBox.Height = Height;
                   }
                   if (theBox.Width != Width)
                   {
                       theBox.Width = Width;
                   }
               }
			
               screenPoint = GetLocationInScreenCoordinates();
			
               if (showBelow)
               {
                   theListBox.Location = new Point(screenPoint.X, screenPoint.Y + Height + 2);
               }
               else
               {
                   theListBox.Location = new Point(screenPoint.X, screenPoint.Y - theListBox.Height - 1);
               }
               if (!veryFirstTime)
               {
                   needsRecalc = false;
               }
               veryFirstTime = false;
           }

           /// <summary>
           /// Marks the list position for recomputation at the next opening.
           /// </summary>
           public override Font Font
           {
               get
               {
                   return base.Font;
               }
               set
               {
                   base.Font = value;
                   if (theBox != null)
                   {
                       theBox.Font = value;
                       theListBox.Font = value;
                   }
                   needsRecalc = true;
               }
           }
		
           public new bool AutoSize
           {
               get
               {
                   return theBox.AutoSize;
               }
               set
               {
                   theBox.AutoSize = value;
               }
           }
		
           public void BeginUpdate()
           {
               theListBox.theListBox.BeginUpdate();
           }
			
           public void EndUpdate()
           {
               theListBox.theListBox.EndUpdate();
           }
			
           public BorderStyle BorderStyle
           {
               get
               {
                   return theBox.BorderStyle;
               }
               set
               {
                   theBox.BorderStyle = value;
               }
           }
		
           /// <summary>
           /// Opens the list when it is closed; when it is already open, a non-negative index
           /// becomes the marked item. Called with the current SelectedIndex when the box is
           /// pressed.
           /// </summary>
           private void MouseDownAction(int anItem)
           {
               if (!ShowingItems)
               {
                   ShowingItems = true;
                   theListBox.Invalidate();
               }
               else
                   if (anItem >= 0)
               {
                   theListBox.MarkedIndex = anItem;
               }
           }
			
           protected override void OnMouseDown(MouseEventArgs e)
           {
               base.OnMouseDown (e);
               Focus();
           }
			
           protected override void OnMouseMove(MouseEventArgs e)
           {
               base.OnMouseMove (e);
           }
			
           /// <summary>
           /// After the first release is passed over, any release while the list is open closes it.
           /// A non-negative index is also applied through SelectedIndex, which raises the change
           /// only if it differs from the current selection.
           /// </summary>
           private void MouseUpAction(int anIndex)
           {
               if (firstClick)
               {
                   firstClick = false;
               }
               else
               {
                   if (ShowingItems)
                   {
                       if (anIndex >= 0)
                       {
                           ShowingItems = false;
                           this.SelectedIndex = anIndex;
								
                       }
                       else
                       {
                           ShowingItems = false;
                       }
                   }
               }
           }
			
           /// <summary>
           /// A release on the control itself also uses up the first-click pass.
           /// </summary>
           protected override void OnMouseUp(MouseEventArgs e)
           {
               base.OnMouseUp (e);
               if (firstClick)
               {
                   firstClick = false;
               }
           }
			
           /// <summary>
           /// Repairs state on every paint: a selection with no item behind it is reset to -1, and
           /// Text is brought back in line with the selected item. It then passes the current width
           /// to the inner list and keeps an open list in front of other windows.
           /// </summary>
           protected override void OnPaint(PaintEventArgs e)
           {							
               base.OnPaint (e);
               if (SelectedItem == null)
               {
                   SelectedIndex = -1;
               }		
               if (SelectedIndex >= 0 && Text != SelectedItem.ToString())
               {
                   Text = SelectedItem.ToString();
               }
               theListBox.theListBox.OriginalWidth = Width;
               theListBox.theListBox.theBox.Invalidate();
               if (ShowingItems)
               {
                   theListBox.BringToFront();
                   theListBox.Invalidate();
               }
           }
			
           protected override void OnLostFocus(EventArgs e)
           {
               base.OnLostFocus (e);
               if (LostFocus != null)
               {
                   LostFocus(this, e);
               }
           }

           /// <summary>
           /// Own event that hides the base Control event of the same name; it is raised from
           /// OnLostFocus with this control as sender.
           /// </summary>
           public event EventHandler LostFocus;   
			
           protected override void OnGotFocus(EventArgs e)
           {
               if (GotFocus != null)
               {
                   GotFocus(this, e);
               }
               base.OnGotFocus (e);
           }
			
           /// <summary>
           /// Raised both from OnGotFocus and when the box receives focus.
           /// </summary>
           public event EventHandler GotFocus;
		
           private void theBox_MouseUp(object sender, MouseEventArgs e)
           {
               this.MouseUpAction(SelectedIndex);
           }
		
           protected override void OnResize(EventArgs e)
           {
               SetSizesAndLocations ();
               base.OnResize (e);
           }
		
           /// <summary>
           /// Sets LoosingFocus and starts the close timer. theBox_GotFocus clears both, so moving
           /// focus from the list to the box within 500 ms keeps the list open.
           /// </summary>
           private void theListBox_LostFocus(object sender, EventArgs e)
           {
               theListBox.theListBox.LoosingFocus = true;
               theTimer.Enabled = true;
           }

           /// <summary>
           /// Stops after a single tick and closes the list only if the LoosingFocus flag is still
           /// set.
           /// </summary>
           private void theTimer_Tick(object sender, EventArgs e)
           {
               theTimer.Enabled = false;
               if (theListBox.theListBox.LoosingFocus)
               {
                   ShowingItems = false;
                   theListBox.theListBox.LoosingFocus = false;
               }
           }

           private void theBox_MouseDown(object sender, MouseEventArgs e)
           {
               this.MouseDownAction(SelectedIndex);
           }

           private void theBox_GotFocus(object sender, EventArgs e)
           {
               theListBox.theListBox.LoosingFocus = false;
               theTimer.Enabled = false;
               if (this.GotFocus != null)
               {
                   GotFocus(this, e);
               }
           }
		
           /// <summary>
           /// Shows the selected item in the box with one-based numbers, so index 0 shows 1, then
           /// raises the combined change event. With no selection, the box text is emptied.
           /// </summary>
           private void theListBox_SelectedIndexChanged(object sender, EventArgs e)
           {
               if (theBox == null)
                   return;
               if (SelectedIndex > -1)
               {
                   theBox.Text = Items[SelectedIndex].ToString();
                   theBox.PatientPosition = SelectedIndex + 1;
                   theBox.IndicatorNumber = SelectedIndex + 1;
                   ComboboxOwnerDrawn_OnSelectedIndexChanged(this, new EventArgs());
                   theBox.Invalidate();
               }
               else
               {
                   theBox.Text = "";
               }
           }

           /// <summary>
           /// Any release inside the opened list closes it.
           /// </summary>
           private void theListBox_MouseUp(object sender, MouseEventArgs e)
           {
               if (ShowingItems)
               {
                   ShowingItems = false;
               }
           }
		
           private void theListBox_Resize(object sender, EventArgs e)
           {
               SetSizesAndLocations();
           }
		
           /// <summary>
           /// Routes taps on the box through this control's OnClick, which makes the sound call
           /// when Silent is false and raises Click.
           /// </summary>
           private void theBox_Click(object sender, EventArgs e)
           {
               OnClick (e);
           }
		
           /// <summary>
           /// Turns the key into its upper-case Keys name and selects the first item whose text
           /// starts with it, matching case. With items Apple and Banana, the B key selects index
           /// 1, while an item named banana would not match. Keys with modifiers or non-letter
           /// names, such as D1, match only items that begin with that text.
           /// </summary>
           protected override void OnKeyUp(KeyEventArgs e)
           {
               string str = e.KeyData.ToString().ToUpper();
               for (int i = 0; i < theListBox.Items.Count; i++)
               {
                   if (theListBox.Items[i].ToString().StartsWith(str))
                   {
                       theListBox.SelectedIndex = i;
                       break;
                   }
               }
               base.OnKeyUp(e);
           }
        }
}
