// Stand-in for the company web application and its update server, which can't be had here.
// Usage: WebApp.exe PORT NUMBER LINK FILES
//   /login...     the web app's login page, with the form fields that ppw looks for
//   /version.xml  the update server's newest version: NUMBER (yymmdd) and LINK to its installer
//   /kontroll.php the usage report: each query is printed
//   /files/NAME   the file NAME from the folder FILES, sent as an attachment
//   anything else a page of the web app that is not the login page, without those fields
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace WebApp
{
    public class Server
    {
        public string Number, Link, Files;
        public readonly List<string> Requests = new List<string>();
        readonly HttpListener listener = new HttpListener();

        public Server(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        static void Main(string[] args)
        {
            new Server(int.Parse(args[0])) { Number = args[1], Link = args[2], Files = args[3] }.Start();
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (true)
            {
                var context = listener.GetContext();
                var path = context.Request.Url.AbsolutePath;
                lock (Requests)
                    Requests.Add(context.Request.RawUrl);
                var html = path.StartsWith("/login") ? "<html><head><title>Login</title></head><body><form>\n"
                    + "<label>User</label> <input id=\"usr11\" type=\"text\" data-id=\"11\"><br>\n"
                    + "<label>Password</label> <input id=\"pwd12\" type=\"password\" data-id=\"12\"><br>\n"
                    + "</form></body></html>" : "<html><head><title>Start</title></head><body>Start</body></html>";
                byte[] body = null;
                if (path == "/version.xml")
                    html = "<Version><Number>" + Number + "</Number><Link>" + Link + "</Link></Version>";
                else if (path == "/kontroll.php")
                {
                    Console.WriteLine(context.Request.RawUrl);
                    html = "OK";
                }
                else if (path.StartsWith("/files/"))
                {
                    var name = Path.GetFileName(path);
                    var file = Path.Combine(Files, name);
                    body = new byte[0];
                    if (File.Exists(file))
                        body = File.ReadAllBytes(file);
                    else
                        context.Response.StatusCode = 404;
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + name + "\"");
                }
                body = body ?? Encoding.UTF8.GetBytes(html);
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
