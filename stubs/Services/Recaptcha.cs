// Stand-in for reCAPTCHA: the challenge script and the challenge's image; it keeps each challenge's answer until checked.
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;

namespace Services
{
    public static class Recaptcha
    {
        /// <summary>
        /// Answers is public so tests can read a challenge's code; the real reCAPTCHA never hands
        /// out the answer.
        /// </summary>
        public static readonly ConcurrentDictionary<string, string> Answers = new ConcurrentDictionary<string, string>();

        public static bool Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string answer;

            if (path == "/recaptcha/api/challenge")
            {
                string challenge = Guid.NewGuid().ToString("N");
                Answers[challenge] = new string(Guid.NewGuid().ToByteArray().Take(6).Select(x => (char)('a' + x % 26)).ToArray());
                Server.Reply(context, 200, "text/javascript", "var RecaptchaState = {\n    site : '" + context.Request.QueryString["k"] + "',\n    challenge : '" + challenge + "',\n    timeout : 1800\n};\n");
                return true;
            }

            if (path != "/recaptcha/api/image" || !Answers.TryGetValue(context.Request.QueryString["c"] ?? "", out answer))
                return false;

            using (Bitmap bitmap = new Bitmap(200, 60))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSerif, 28, FontStyle.Italic))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(answer, font, Brushes.Black, 16, 8);
                graphics.DrawLine(Pens.Gray, 0, 44, 200, 16);
                bitmap.Save(stream, ImageFormat.Png);
                Server.Reply(context, 200, "image/png", stream.ToArray());
            }
            return true;
        }

        public static bool Verify(string challenge, string code)
        {
            string answer;
            return Answers.TryRemove(challenge, out answer) && answer == code;
        }
    }
}
