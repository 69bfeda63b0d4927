/*
 * Registration dialog: the label shows whether the program is registered or how many trial
 * contacts are used, and Register sends the entered call sign and password to the registration
 * server over TCP. Only an exact acceptance line sets the registration variables and closes the
 * form with OK. Any other answer, or any error, is shown in the status label and the form stays
 * open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Registration: shows the status (registered, or the contacts of the 30-contact trial) and registers a call sign
    /// with its password when the registration server accepts them.
    /// </summary>
    public class frmSplash : Form
    {
        /// <summary>
        /// Register splits this at ':'; a value without a port makes server[1] fail, which lands in
        /// the catch.
        /// </summary>
        public static string RegistrationServer = "localhost:7301";  //host:port

        private Label lblStatus = new Label();
        private TextBox txtCall = new TextBox();
        private TextBox txtPassword = new TextBox();

        public frmSplash()
        {
            Text = "Register FENVIDEX's ARRL Rookie Roundup Contest Log";
            ClientSize = new Size(560, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;

            lblStatus.Bounds = new Rectangle(20, 15, 520, 80);
            // The trial count is capped for display: with 42 logged contacts it reads 30 of 30.
            lblStatus.Text = Variables.userPasswordStatus == "11.3" ? "Registered to " + Variables.RegistrationCall + "."
                : "Unregistered: " + Math.Min(QSOList.QSOlist.Count, 30) + " of 30 trial contacts logged.  To log more, please register your call sign with the password you received.";
            Label lblCall = new Label { Text = "Call sign", Bounds = new Rectangle(20, 105, 120, 28) };
            Label lblPassword = new Label { Text = "Password", Bounds = new Rectangle(20, 145, 120, 28) };
            txtCall.Bounds = new Rectangle(150, 102, 200, 28);
            txtPassword.Bounds = new Rectangle(150, 142, 200, 28);
            Button btnRegister = new Button { Text = "Register", Bounds = new Rectangle(300, 200, 110, 32) };
            btnRegister.Click += (sender, e) => Register();
            Button btnClose = new Button { Text = "Close", Bounds = new Rectangle(430, 200, 110, 32), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lblStatus, lblCall, txtCall, lblPassword, txtPassword, btnRegister, btnClose });
            AcceptButton = btnRegister;
            CancelButton = btnClose;
        }

        /// <summary>
        /// Asks the registration server: "REGISTER call password"; only its "ACCEPTED call" registers.
        /// </summary>
        private void Register()
        {
            // Trimmed and uppercased, so " ab1cd " is sent and compared as "AB1CD"; the password
            // is sent as typed.
            string call = txtCall.Text.Trim().ToUpper();
            string[] server = RegistrationServer.Split(':');
            try
            {
                using (TcpClient client = new TcpClient(server[0], int.Parse(server[1])))
                {
                    // A server that never answers makes ReadLine throw after 10 seconds instead of
                    // hanging the form.
                    client.ReceiveTimeout = 10000;
                    StreamWriter writer = new StreamWriter(client.GetStream());
                    writer.Write("REGISTER " + call + " " + txtPassword.Text + "\n");
                    writer.Flush();
                    // A connection closed without a line gives null, which is turned into an empty
                    // answer that fails the comparison.
                    string answer = new StreamReader(client.GetStream()).ReadLine() ?? "";
                    if (answer == "ACCEPTED " + call)
                    {
                        Variables.userPasswordStatus = "11.3";
                        Variables.RegistrationCall = call;
                        // Setting DialogResult closes the modal form with OK.
                        DialogResult = DialogResult.OK;
                        return;
                    }
                    lblStatus.Text = "Not registered: the registration server answered " + answer;
                }
            }
            catch (Exception ex)
            {
                // Connection, port-parsing and timeout failures all end here alike.
                lblStatus.Text = "Not registered: the registration server at " + RegistrationServer + " could not be reached (" + ex.Message + ").";
            }
        }
    }
}
