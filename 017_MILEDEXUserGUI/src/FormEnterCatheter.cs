/*
 * Shows a dialog that asks for a new catheter name and accepts it only when it is not blank and
 * differs from the name passed in. The constructor stores that name and disables OK. Each text
 * change re-enables OK for non-blank input. When the form gains focus or its visibility changes,
 * the on-screen keyboard is placed under the edit box and a one-shot timer moves the focus into
 * that box. OK and Cancel set DialogResult and close, and key presses are offered to the buttons
 * first.
 */
using System;
using system=System;
using System.Windows.Forms;

namespace MILEDEX.UserGUI
{
    public partial class FormEnterCatheter : Form
    {
        /// <summary>
        /// Name the user may not reuse; OK is refused when the text equals it exactly.
        /// </summary>
        private string forbiddenCatheterName = "";
        //-----------------------------------------------------
        public FormEnterCatheter(String aCatheterName)
        {
            InitializeComponent();

            forbiddenCatheterName = aCatheterName;
            // The edit box starts empty, so OK stays disabled until TextChanged sees non-blank
            // text.
            btnOK.Enabled = false;

            // The timer is built here rather than in InitializeComponent, so it exists before the
            // focus handler hooked below can start it.
            FocusTimer = new Timer();
            FocusTimer.Interval = 100;
            FocusTimer.Enabled = false;
            FocusTimer.Tick += new EventHandler(FocusTimer_Tick);
            // Mono raises no GotFocus on a form whose control takes the focus: run it when shown.
            this.VisibleChanged += new EventHandler(this.FormEnterCatheter_GotFocus);
        }

        //-------------------------------------------------------
        void  FocusTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each start give exactly one Tick, about 100 ms later.
            FocusTimer.Enabled = false;
            editNewCatheter.Focus();
        }

       //-----------------------------------------------------
       public void UseSIP(bool useSIP)
       {
           // Passing null detaches the input panel, but editNewCatheter_GotFocus attaches it again
           // whenever IscusParameters.UseSIP is true.
           if (useSIP)
           {
               editNewCatheter.theInputPanel = inputPanel1;
               
           }
           else
           {
               editNewCatheter.theInputPanel = null;
           }
 
       }
        //-----------------------------------------------------
      public void  SetCaption(String caption)
      {
          transparentLabel1.Text = caption;
          this.Text = caption;
      }

       //-----------------------------------------------------
       private void btnOK_Click(object sender, EventArgs e)
       {
	     // Whitespace-only text is rejected here even though OK stays disabled for it, since the
	     // check is repeated on click.
	     if (editNewCatheter.Text.Trim().Length==0) return;
         // The comparison is exact and untrimmed, so "Cath1 " is accepted when the forbidden name
         // is "Cath1".
         if (editNewCatheter.Text.Equals(forbiddenCatheterName)) return;

          DialogResult = DialogResult.OK;
          this.Close();
      }

      //-----------------------------------------------------
      private void btnCancel_Click(object sender, EventArgs e)
      {
          DialogResult = DialogResult.Cancel;
          this.Close();
      }
  
      //-----------------------------------------------------
      private void  editNewCatheter_TextChanged(object sender, EventArgs e)
      {
        btnOK.Enabled = editNewCatheter.Text.Trim().Length>0;
      }

      //*****************************************************
      private void editNewCatheter_GotFocus(object sender, EventArgs e)
       {
              if (IscusParameters.UseSIP)
              {
                  this.editNewCatheter.theInputPanel = this.inputPanel1;
                  this.inputPanel1.Enabled = true;
              }
       }
 
      //*****************************************************
      private void editNewCatheter_LostFocus(object sender, EventArgs e)
      {
          // Hides the keyboard when focus leaves, and GotFocus enables it again.
          this.inputPanel1.Enabled = false;
      }
      //*****************************************************
      private void FormEnterCatheter_GotFocus(object sender, EventArgs e)
      {
         // Places the keyboard at the edit box's left edge, 24 units below its bottom, in
         // form-relative terms.
         OSAccess.OS_Access.MoveSIPWindow(inputPanel1, 
                                    this.Left + editNewCatheter.Left, 
                                    this.Top + editNewCatheter.Bottom + 42-18);
          FocusTimer.Enabled = true;
      }
//********************************************************
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
   	//---------------------------------
	bool KeyFound=false;
   	// Each top-level ColoredButton, and each one nested one Panel deep, gets the key through
   	// TryAction until one reports it handled.
   	foreach (Control c in Controls)
    	{
       	 if ((c is MILEDEX.WinCEControls.ColoredButton) && 
           	    ((c as MILEDEX.WinCEControls.ColoredButton).TryAction(e.KeyChar)) )
        	 {
             	   KeyFound=true;
             		break;
         	}
         //---------------------------
         if (c is Panel)
         {
       	       foreach (Control p in c.Controls)
    		{
       		           if ((p is MILEDEX.WinCEControls.ColoredButton) && 
           		    ((p as MILEDEX.WinCEControls.ColoredButton).TryAction(e.KeyChar)) )
        		     {
             			   KeyFound=true;
             				break;
         		    }
 		}
            //---------------------------
         }
    	}
	//---------------------------------
	if (!KeyFound)
   	{
        	// An unhandled key while the form itself holds focus moves focus to the OK button.
        	if (this.Focused)
        	{
            		MILEDEX.WinCEControls.ColoredButton btn = null;
            		foreach (Control c in Controls)
            		{
            			if ( c is MILEDEX.WinCEControls.ColoredButton)
                		{
                   		     btn = (c as MILEDEX.WinCEControls.ColoredButton);
                    			if ((c as MILEDEX.WinCEControls.ColoredButton).Type == MILEDEX.WinCEControls.KeyType.OKKey)
                    			{                
                        			c.Focus();
                        			KeyFound=true;
                        			break;
                    			}
                		}	
            		}
            	// With no OK-type button, focus goes to the last ColoredButton met in Controls
            	// order.
            	if (!KeyFound && btn!= null) btn.Focus(); 
        	}
    	}
    	// Reached on every key, handled or not.
    	base.OnKeyPress(e);
    }

  }
}
