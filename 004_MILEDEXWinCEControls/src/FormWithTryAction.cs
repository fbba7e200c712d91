/*
 * Gives a form a key-press handler that offers each typed character to its ColoredButton controls,
 * and moves focus to a button when none of them accepts it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MILEDEX.WinCEControls
{
    public class FormWithTryAction : Form
    {
        public FormWithTryAction() :
            base() {
        }

           private void InitializeComponent()
           {
               this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
               this.ClientSize = new System.Drawing.Size(800, 549);
               this.MaximizeBox = false;
               this.MinimizeBox = false;
           }

           /// <summary>
           /// Searches ColoredButtons placed directly on the form and one level deep inside Panels,
           /// in Controls order, stopping at the first whose TryAction accepts the character.
           /// Buttons inside other containers or nested panels are not reached.
           /// </summary>
           protected override void OnKeyPress(KeyPressEventArgs e)
           {
               // experiment with tryaction
               bool tryActionResult = false;
               foreach (Control aControl in this.Controls)
               {
                   if (aControl is ColoredButton)
                   {
                       if ((aControl as ColoredButton).TryAction(e.KeyChar))
                       {
                           tryActionResult = true;
                           break;
                       }
                   }
                   if (aControl is Panel)
                   {
                       // look inside
                       foreach (Control theControl in aControl.Controls)
                       {
                           if (theControl is ColoredButton)
                           {
                               if ((theControl as ColoredButton).TryAction(e.KeyChar))
                               {
                                   tryActionResult = true;
                                   break;
                               }
                           }
                       }
                       if (tryActionResult)
                       {
                           break;
                       }
                   }
               }

               // Runs only when no button accepted the key and the form itself has focus. It
               // focuses the first button of type OKKey, or else the last ColoredButton found on
               // the form, because buttonToFocus is overwritten on each match; buttons inside
               // panels are not considered.
               if (!tryActionResult)
               {
                   ColoredButton buttonToFocus = null;
                   if (this.Focused)
                   {
                       foreach (Control aControl in this.Controls)
                       {
                           if (aControl is ColoredButton)
                           {     
                               buttonToFocus = aControl as ColoredButton;
                               if ((aControl as ColoredButton).Type == KeyType.OKKey)
                               {
                                   // we want OK if have it.
                                   aControl.Focus();
                                   tryActionResult = true;
                                   break;
                               }
                           }
                       }
                       if (!tryActionResult && buttonToFocus != null)
                       {
                           buttonToFocus.Focus();
                       }
                   }
               }
               // The base handler runs in every case, so KeyPress subscribers still see the key.
               base.OnKeyPress(e);
           }

    }
}
