/*
 * Opens a text window listing the libraries the program uses and their licences, shown at once as
 * a window owned by the main form.
 */
namespace ZalleDor
{
    public class ThirdPartyAcknowledgementsForm : frmViewText
    {
        public ThirdPartyAcknowledgementsForm(Form1 owner) : base(
            " This program uses:\r\n\r\n" +
            " NAudio (https://github.com/naudio/NAudio): Microsoft Public License (Ms-PL)\r\n\r\n" +
            " Newtonsoft.Json (https://www.newtonsoft.com/json): MIT License\r\n\r\n" +
            " Mono.Data.Sqlite (Mono project): MIT License\r\n\r\n" +
            " SQLite (https://www.sqlite.org): public domain\r\n", "Third Party Acknowledgements", true)
        {
            // The form shows itself when built, so callers only construct it.
            Show(owner);
        }
    }
}
