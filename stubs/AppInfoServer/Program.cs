/*
 * Replaces the site's AppInfo endpoint that App.OnStart reads: serves a JSON file at
 * /api/common/AppInfo on 127.0.0.1. Arguments: the port, then the file (default appinfo.json
 * beside this program's source). Any other path, or a missing file, answers 404.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;

static class AppInfoServer
{
    static void Main(string[] args)
    {
        string file = args.Length > 1 ? args[1] : Path.Combine(SourceFolder(), "appinfo.json");
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("serving " + file + " at http://127.0.0.1:" + args[0] + "/api/common/AppInfo");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            if (context.Request.Url.AbsolutePath == "/api/common/AppInfo" && File.Exists(file))
            {
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(File.ReadAllBytes(file));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }

    static string SourceFolder([CallerFilePath] string path = "")
    {
        return Path.GetDirectoryName(path);
    }
}
