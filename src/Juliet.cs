/*
 * Opens a small window that posts each typed question as the plain-text body of an HTTP POST to
 * Juliet.Address. It appends the reply, or the base exception's message in parentheses, to a
 * read-only transcript. Enter presses Ask through AcceptButton, and the async handler awaits the
 * request, so the window stays responsive meanwhile.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Windows.Forms;

namespace ZalleDor
{
    //Ask Juliet: posts each question to the chat service at Address and shows its answer, or the error
    public class Juliet : Form
    {
        /// <summary>
        /// Public and static, so it can be changed before a question is asked.
        /// </summary>
        public static string Address = "http://localhost:7950/";
        private TextBox txtAnswers = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(10, 10, 540, 340) };
        private TextBox txtQuestion = new TextBox { Bounds = new Rectangle(10, 362, 450, 24) };

        public Juliet(Form1 owner)
        {
            Text = "Ask Juliet";
            ClientSize = new Size(560, 400);
            Button btnAsk = new Button { Text = "Ask", Bounds = new Rectangle(470, 360, 80, 28) };
            Controls.AddRange(new Control[] { txtAnswers, txtQuestion, btnAsk });
            AcceptButton = btnAsk;
            ActiveControl = txtQuestion;
            btnAsk.Click += async (s, e) =>
            {
                string question = txtQuestion.Text, answer;
                // Cleared before the await, so the next question can be typed while this one
                // waits.
                txtQuestion.Clear();
                txtAnswers.AppendText("You: " + question + "\r\n");
                try
                {
                    using (HttpClient client = new HttpClient())
                    using (HttpResponseMessage response = await client.PostAsync(Address, new StringContent(question)))
                    {
                        // EnsureSuccessStatusCode throws on a non-success status, so such an
                        // answer shows as an error in parentheses.
                        answer = await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
                    }
                }
                catch (Exception ex)
                {
                    // GetBaseException unwraps an inner exception, such as the socket error under
                    // an HttpRequestException.
                    answer = "(" + ex.GetBaseException().Message + ")";
                }
                txtAnswers.AppendText("Juliet: " + answer + "\r\n\r\n");
            };
            Show(owner);
        }
    }
}
