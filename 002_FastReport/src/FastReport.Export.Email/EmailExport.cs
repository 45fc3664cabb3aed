using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Export.Email
{
    /// <summary>
    /// Sends prepared reports by e-mail, attached as .fpx files, through the account's SMTP server.
    /// </summary>
    public class EmailExport
    {
        private Report report;

        /// <summary>Gets or sets the account the e-mail is sent from.</summary>
        public EmailSettings Account { get; set; } = new EmailSettings();

        /// <summary>Gets or sets the recipients, separated by ";".</summary>
        public string Address { get; set; } = "";

        /// <summary>Gets or sets the copies, separated by ";".</summary>
        public string CC { get; set; } = "";

        /// <summary>Gets or sets the subject.</summary>
        public string Subject { get; set; } = "";

        /// <summary>Gets or sets the message.</summary>
        public string MessageBody { get; set; } = "";

        /// <summary>
        /// Asks for the recipients, subject, message and the account's server. Returns OK to send.
        /// </summary>
        public DialogResult ShowDialog()
        {
            using (Form form = new Form())
            {
                MyRes res = new MyRes("Export,Email");
                form.Text = res.Get("");
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(360, 250);
                string[] captions = { res.Get("Address"), res.Get("CC"), res.Get("Subject"), res.Get("Message"), res.Get("Host"), res.Get("Port"), res.Get("From") };
                string[] values = { Address, CC, Subject, MessageBody, Account.Host, Account.Port.ToString(), Account.Address };
                TextBox[] boxes = new TextBox[captions.Length];
                for (int i = 0; i < captions.Length; i++)
                {
                    form.Controls.Add(new Label() { Text = captions[i], Location = new Point(8, 11 + i * 28), Width = 90 });
                    boxes[i] = new TextBox() { Text = values[i], Location = new Point(100, 8 + i * 28), Width = 250 };
                    form.Controls.Add(boxes[i]);
                }
                Button ok = new Button() { Text = Res.Get("Buttons,OK"), DialogResult = DialogResult.OK, Location = new Point(194, 215) };
                Button cancel = new Button() { Text = Res.Get("Buttons,Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(275, 215) };
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    Address = boxes[0].Text;
                    CC = boxes[1].Text;
                    Subject = boxes[2].Text;
                    MessageBody = boxes[3].Text;
                    Account.Host = boxes[4].Text;
                    int port;
                    if (int.TryParse(boxes[5].Text, out port))
                        Account.Port = port;
                    Account.Address = boxes[6].Text;
                    Config.SaveEmailSettings();
                }
                return result;
            }
        }

        /// <summary>
        /// Sends one e-mail with the prepared pages of each report attached.
        /// </summary>
        public void SendEmail(Report[] reports)
        {
            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress(Account.Address, Account.Name);
                foreach (string a in Address.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    message.To.Add(a.Trim());
                foreach (string a in CC.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    message.CC.Add(a.Trim());
                message.Subject = Subject;
                message.Body = MessageBody;
                foreach (Report r in reports)
                {
                    MemoryStream stream = new MemoryStream();
                    r.SavePrepared(stream);
                    stream.Position = 0;
                    string name = String.IsNullOrEmpty(r.FileName) ? "Report" : Path.GetFileNameWithoutExtension(r.FileName);
                    message.Attachments.Add(new Attachment(stream, name + ".fpx"));
                }
                using (SmtpClient client = new SmtpClient(Account.Host, Account.Port))
                {
                    client.EnableSsl = Account.EnableSSL;
                    if (!String.IsNullOrEmpty(Account.UserName))
                        client.Credentials = new NetworkCredential(Account.UserName, Account.Password);
                    client.Send(message);
                }
            }
        }

        /// <summary>
        /// Initializes the e-mail of a report.
        /// </summary>
        public EmailExport(Report report)
        {
            this.report = report;
        }
    }
}
