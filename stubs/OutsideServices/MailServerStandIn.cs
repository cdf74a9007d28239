// Local stand-in of the mail server (SMTP) the framework sends its mails to (MailFrameDAL: the
// warranty offers, the BOM action errors, the MRP schedules): CommonConfig settings MailServer and
// MailPort. It is not a mail server: a plain SMTP listener on that address that accepts every
// message and delivers none, keeping each one in Messages (in the order they came) where a test or
// the start can read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Evrenia.Stubs.OutsideServices
{
    /// <summary>
    /// One message the stand-in took: the envelope (From, To), the headers and the decoded body.
    /// </summary>
    public sealed class MailServerStandInMessage
    {
        public string From { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Raw { get; set; }
    }

    /// <summary>
    /// The SMTP listener. Start it with the server and port of the settings; Dispose stops it.
    /// </summary>
    public sealed class MailServerStandIn : IDisposable
    {
        readonly TcpListener Listener;
        readonly Thread Worker;
        readonly List<MailServerStandInMessage> Taken = new List<MailServerStandInMessage>();

        public MailServerStandIn(string Server, int Port)
        {
            IPAddress Address;
            if (!IPAddress.TryParse(Server, out Address))
            {
                Address = Dns.GetHostAddresses(Server).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            }
            Listener = new TcpListener(Address, Port);
            Listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            Listener.Start();
            Worker = new Thread(Serve) { IsBackground = true, Name = "MailServerStandIn" };
            Worker.Start();
        }

        /// <summary>The messages taken so far.</summary>
        public List<MailServerStandInMessage> Messages
        {
            get { lock (Taken) { return Taken.ToList(); } }
        }

        public void Dispose()
        {
            Listener.Stop();
        }

        /// <summary>
        /// Sessions are served one after another on this single background thread, so a second
        /// client waits until the first session ends, where a real mail server serves connections
        /// at once; Dispose stops the listener, AcceptTcpClient then throws and the loop returns.
        /// </summary>
        void Serve()
        {
            while (true)
            {
                TcpClient Client;
                try
                {
                    Client = Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    using (Client)
                    {
                        Talk(Client.GetStream());
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>One SMTP session: greeting, envelope, DATA up to the lone dot, QUIT.</summary>
        void Talk(NetworkStream Stream)
        {
            StreamReader Reader = new StreamReader(Stream, Encoding.ASCII);
            StreamWriter Writer = new StreamWriter(Stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            Writer.WriteLine("220 localhost stand-in mail server ready");
            MailServerStandInMessage Message = new MailServerStandInMessage();
            string Line;
            while ((Line = Reader.ReadLine()) != null)
            {
                string Verb = Line.Length >= 4 ? Line.Substring(0, 4).ToUpperInvariant() : Line.ToUpperInvariant();
                if (Verb == "EHLO")
                {
                    // Only 8BITMIME is offered, with no STARTTLS or AUTH, so a client that sends
                    // STARTTLS gets the 502 below, where a real server offering TLS would switch
                    // to it.
                    Writer.WriteLine("250-localhost");
                    Writer.WriteLine("250 8BITMIME");
                }
                else if (Verb == "MAIL")
                {
                    Message = new MailServerStandInMessage { From = Address(Line) };
                    Writer.WriteLine("250 OK");
                }
                else if (Verb == "RCPT")
                {
                    // Every recipient gets 250 with no check of the address, where a real server
                    // can refuse an unknown mailbox.
                    Message.To.Add(Address(Line));
                    Writer.WriteLine("250 OK");
                }
                else if (Verb == "DATA")
                {
                    Writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    StringBuilder Data = new StringBuilder();
                    while ((Line = Reader.ReadLine()) != null && Line != ".")
                    {
                        Data.Append(Line.StartsWith("..") ? Line.Substring(1) : Line).Append("\r\n");
                    }
                    Message.Raw = Data.ToString();
                    Read(Message);
                    lock (Taken) { Taken.Add(Message); }
                    Writer.WriteLine("250 OK: queued as " + Taken.Count);
                }
                else if (Verb == "QUIT")
                {
                    Writer.WriteLine("221 Bye");
                    return;
                }
                else if (Verb == "HELO" || Verb == "RSET" || Verb == "NOOP")
                {
                    Writer.WriteLine("250 OK");
                }
                else
                {
                    Writer.WriteLine("502 Command not implemented");
                }
            }
        }

        static string Address(string Line)
        {
            int Start = Line.IndexOf('<'), End = Line.IndexOf('>');
            return Start >= 0 && End > Start ? Line.Substring(Start + 1, End - Start - 1) : Line.Substring(Line.IndexOf(':') + 1).Trim();
        }

        /// <summary>The subject and the body of the raw message, decoded where they are encoded.</summary>
        static void Read(MailServerStandInMessage Message)
        {
            int Split = Message.Raw.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string Head = Split < 0 ? Message.Raw : Message.Raw.Substring(0, Split);
            string Body = Split < 0 ? "" : Message.Raw.Substring(Split + 4);
            Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string Last = null;
            foreach (string HeadLine in Head.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                if ((HeadLine.StartsWith(" ") || HeadLine.StartsWith("\t")) && Last != null)
                {
                    Headers[Last] += HeadLine.TrimStart();
                }
                else if (HeadLine.Contains(":"))
                {
                    Last = HeadLine.Substring(0, HeadLine.IndexOf(':')).Trim();
                    Headers[Last] = HeadLine.Substring(HeadLine.IndexOf(':') + 1).Trim();
                }
            }
            string Value;
            Message.Subject = Headers.TryGetValue("Subject", out Value) ? Words(Value) : null;
            string Encoding = Headers.TryGetValue("Content-Transfer-Encoding", out Value) ? Value.ToLowerInvariant() : "";
            if (Encoding == "base64")
            {
                Message.Body = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(string.Concat(Body.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))));
            }
            else if (Encoding == "quoted-printable")
            {
                Message.Body = QuotedPrintable(Body);
            }
            else
            {
                Message.Body = Body.EndsWith("\r\n") ? Body.Substring(0, Body.Length - 2) : Body;
            }
        }

        /// <summary>A header value with its encoded words (=?utf-8?B?...?= or ?Q?) decoded.</summary>
        static string Words(string Value)
        {
            return System.Text.RegularExpressions.Regex.Replace(Value, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=\s*", Match =>
            {
                Encoding Charset = System.Text.Encoding.GetEncoding(Match.Groups[1].Value);
                return Match.Groups[2].Value.ToUpperInvariant() == "B"
                    ? Charset.GetString(Convert.FromBase64String(Match.Groups[3].Value))
                    : QuotedPrintable(Match.Groups[3].Value.Replace('_', ' '));
            });
        }

        static string QuotedPrintable(string Text)
        {
            string Joined = Text.Replace("=\r\n", "");
            List<byte> Bytes = new List<byte>();
            for (int i = 0; i < Joined.Length; i++)
            {
                if (Joined[i] == '=' && i + 2 < Joined.Length && Uri.IsHexDigit(Joined[i + 1]) && Uri.IsHexDigit(Joined[i + 2]))
                {
                    Bytes.Add(Convert.ToByte(Joined.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    Bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(Joined[i].ToString()));
                }
            }
            string Decoded = System.Text.Encoding.UTF8.GetString(Bytes.ToArray());
            return Decoded.EndsWith("\r\n") ? Decoded.Substring(0, Decoded.Length - 2) : Decoded;
        }
    }
}
