/*
 * The DrawRack command shows a DrawRack form as a modeless dialog only when no form is held, so
 * running the command again while it is open does nothing.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace DrawRack
{
    public class MainClass
    {
        private DrawRack _winFrm;
        [CommandMethod("DrawRack")]
        public void Test()
        {
            if (_winFrm == null)
            {
                _winFrm = new DrawRack();
                _winFrm.Closed += _winFrm_Closed;
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(_winFrm);
            }
        }
        private void _winFrm_Closed(object sender, EventArgs e)
        {
            // Clearing the field lets the next command open a new form.
            _winFrm = null;
        }
    }
}
