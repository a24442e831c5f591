/*
 * Event data with five settable strings for the Büro+ client, company, login name, password and
 * working directory, with no checks or defaults of its own.
 */
using System;
using System.Windows.Forms;
using BpConst = BpApplication.BPApplication; 
//
//Configeinstellungen WF 5.13 


namespace WorkflowCommon.SettingsForm
{
    //
    public class BueroPlusSettingsEventArgs : EventArgs
    {
        public string BPClientName { get; set; }
        //
        public string BPCompanyName { get; set; }
        //
        public string BPLoginName { get; set; }
        //
        public string BPPassword { get; set; }
        //
        public string WorkgingDirectory { get; set; }
    }
    //


}
