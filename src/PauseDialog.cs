/*
 * A fixed-size modal dialog with a message label and OK and Cancel buttons, laid out in code. Each
 * button closes the dialog with its own DialogResult, and Enter and Escape map to them through
 * AcceptButton and CancelButton. Message is write-only and sets the label text. Cancel lets the
 * caller close the dialog from code with the Cancel result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Modal dialog shown while a running program pauses: OK aborts the run, Cancel waits for the pause.
    /// </summary>
    public class PauseDialog : Form
    {
        private Label messageLabel;
        private Button okButton;
        private Button cancelButton;

        public PauseDialog()
        {
            this.messageLabel = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            // Layout is suspended while the controls are placed, then resumed without forcing an
            // immediate layout pass.
            this.SuspendLayout();
            this.messageLabel.Location = new Point(12, 12);
            this.messageLabel.Size = new Size(336, 60);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(192, 80);
            this.okButton.Text = "OK";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(273, 80);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(360, 115);
            this.Controls.AddRange(new Control[] { this.messageLabel, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Pause";
            this.ResumeLayout(false);
        }

        public string Message
        {
            set { this.messageLabel.Text = value; }
        }

        /// <summary>
        /// Closes the dialog as cancelled (the run has paused or ended by itself).
        /// </summary>
        public void Cancel()
        {
            // Setting DialogResult on a form shown with ShowDialog closes it, and the caller's
            // ShowDialog call then returns Cancel.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
