using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

namespace SelleTo
{
    /// <summary>
    /// Different utilities used throughout SOLRINEX.
    /// </summary>
    public class SOLRINEXFunctions
    {
        #region Utilities

        /// <summary>
        /// Its signature matches SetThreadSafe so the method can be re-invoked on the control's
        /// owning thread.
        /// </summary>
        private delegate void ArgReturningVoidDelegate(Form frm,Control cntrl, PropertyInfo property, object value);

        /// <summary>
        /// Gets the Database connection string
        /// </summary>
        public static string BuildSQLConnectionString(string sSQLServer, string sDatabase, string sUsername, string sPassword)
        {
            // Values are joined as they stand, so a semicolon or equals sign in any argument
            // changes which keys the string holds.
            return ("Data Source=" + sSQLServer + ";Initial Catalog=" + sDatabase + ";User id=" + sUsername + ";Password=" + sPassword + ";");
        } //public static string BuildSQLConnectionString(string sSQLServer, string sDatabase, string sUsername, string sPassword)

        /// <summary>
        /// Write to event log
        /// </summary>
        public static void WriteToEventLog(String sSource, String sEvent, EventLogEntryType elet, int eventID)
        {
            // Check that the event source already exists
            if (EventLog.SourceExists(sSource))
                EventLog.WriteEntry(sSource, sEvent, elet, eventID);
        } //public static void WriteToEventLog(String sSource, String sEvent, EventLogEntryType elet, int eventID)

        /// <summary>
        /// Check to see if the event log has the SOLRINEX derived Source added
        /// </summary>
        public static bool EventLogSourceSetup(String sSource)
        {
            // SourceExists searches every event log and may need administrative rights to
            // complete.
            return (EventLog.SourceExists(sSource));
        } //public static bool EventLogSourceSetup(String sSource)

        /// <summary>
        /// Add the SOLRINEX derived Source to the event log
        /// </summary>
        public static void SetupEventLog(String sSource)
        {
            // Creating a source usually needs administrative rights, so a failure is shown to the
            // user instead of being thrown.
            try
            {
                // Check that the event source already exists
                if (!EventLog.SourceExists(sSource))
                {
                    // Create the event source
                    EventLog.CreateEventSource(sSource, "Application");
                } //if (!EventLog.SourceExists(sSource)) 
            } //try
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        } //public static void SetupEventLog(String sSource)

        /// <summary>
        /// Meant for an owner-drawn DrawItem handler; only the selected tab gets the bold font and
        /// the given brush, and every other tab is drawn black.
        /// </summary>
        public static void SetTabFont(TabControl tabControl, System.Windows.Forms.DrawItemEventArgs e, Brush colour)
        {
            if (e.Index == tabControl.SelectedIndex)
                using (Font bold = new Font(tabControl.Font, FontStyle.Bold))
                    e.Graphics.DrawString(tabControl.TabPages[e.Index].Text, bold, colour, new PointF(e.Bounds.X + 3, e.Bounds.Y + 3));
            else
                e.Graphics.DrawString(tabControl.TabPages[e.Index].Text, tabControl.Font, Brushes.Black, new PointF(e.Bounds.X + 3, e.Bounds.Y + 3));
        } //public static void SetTabFont(TabControl tabControl, System.Windows.Forms.DrawItemEventArgs e, Brush colour)

        /// <summary>
        /// The property is looked up again by name on the control's own type, so a PropertyInfo
        /// from a base or unrelated type still works when the name matches.
        /// </summary>
        public static void SetThreadSafe(Form frm, Control cntrl, PropertyInfo property, object value)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (cntrl.InvokeRequired)
            {
                SOLRINEXFunctions.ArgReturningVoidDelegate d = new SOLRINEXFunctions.ArgReturningVoidDelegate(SOLRINEXFunctions.SetThreadSafe);

                // The call goes through the form instead of the control, so it relies on both
                // being created on the same thread.
                frm.Invoke(d, new object[] { frm, cntrl, property, value });
            } //if (cntrl.InvokeRequired)
            else
            {
                cntrl.GetType().GetProperty(property.Name).SetValue(cntrl, value);
            } //else //if (cntrl.InvokeRequired)
        } //public static void SetThreadSafe(Form frm,Control cntrl, PropertyInfo property, object value)

        #endregion
    } //public class SOLRINEXFunctions
} //namespace SelleTo
