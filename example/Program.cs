/*
 * Does the part of the asset management server that loads the plug-ins, as short as it can be: it
 * hosts the site folder beside this program in-process and sends it one request for the file named
 * on the command line, then prints the response. The request's handler is AssetHandler.
 * Usage: Example.exe FILE [html|snippet|url]
 */
using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Jallavik.ASM.Example
{
    public class Program : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            string site = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Program).Assembly.Location));
            Program host = (Program)ApplicationHost.CreateApplicationHost(typeof(Program), "/", site);
            Console.WriteLine(host.Send(Path.GetFullPath(args[0]), args.Length > 1 ? args[1] : "html"));
        }

        public string Send(string file, string ui)
        {
            StringWriter response = new StringWriter();
            Request request = new Request("asset.axd", "file=" + HttpUtility.UrlEncode(file) + "&ui=" + ui, response);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne();
            return response.ToString();
        }

        private class Request : SimpleWorkerRequest
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public Request(string page, string query, TextWriter output) : base(page, query, output)
            {
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Done.Set();
            }
        }
    }
}
