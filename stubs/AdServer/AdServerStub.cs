// Stand-in for the cross-promotion ad server (ad services are not rebuilt): a small HTTP server on
// 127.0.0.1 that answers the AdHandler.* calls from an ad list file and serves the placeholder bundle
// files. The ad list file is JSON: { "LoginSetting": { "m_AdList": [ { "BundleName": ..., "Version": ... } ] },
// "AdSetting": { "m_AdList": [ ... ] } }.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class AdServerStub
{
    private HttpListener mListener;
    private JsonNode mAdList;
    private string mBundleDir;

    public int Port { get; private set; }

    /// <summary>The OnCrossShow and OnCrossEvent reports received, as "method body".</summary>
    public List<string> Reports = new List<string>();

    public void Start(string adListFile, string bundleDir)
    {
        mAdList = JsonNode.Parse(File.ReadAllText(adListFile));
        mBundleDir = bundleDir;

        // Ask the system for a free port, then listen on it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        mListener = new HttpListener();
        mListener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
        mListener.Start();
        Thread thread = new Thread(Serve);
        thread.IsBackground = true;
        thread.Start();
        Console.WriteLine("[ad server] listening on 127.0.0.1:" + Port);
    }

    public void Stop()
    {
        mListener.Close();
        Console.WriteLine("[ad server] stopped");
    }

    private void Serve()
    {
        try
        {
            while (true)
            {
                Answer(mListener.GetContext());
            }
        }
        catch (Exception)
        {
            // The listener was closed.
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string name = context.Request.Url.AbsolutePath.TrimStart('/');
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        byte[] reply = null;

        if (context.Request.HttpMethod == "POST")
        {
            switch (name)
            {
                case "AdHandler.GetLoginSetting":
                    reply = Encoding.UTF8.GetBytes(mAdList["LoginSetting"].ToJsonString());
                    break;
                case "AdHandler.GetAdSetting":
                    reply = Encoding.UTF8.GetBytes(mAdList["AdSetting"].ToJsonString());
                    break;
                case "AdHandler.OnCrossShow":
                case "AdHandler.OnCrossEvent":
                    lock (Reports)
                    {
                        Reports.Add(name + " " + body);
                    }
                    Console.WriteLine("[ad server] " + name + " " + body);
                    reply = Encoding.UTF8.GetBytes("{}");
                    break;
            }
        }
        else
        {
            string file = Path.Combine(mBundleDir, Path.GetFileName(name));
            if (File.Exists(file))
            {
                reply = File.ReadAllBytes(file);
            }
        }

        if (reply == null)
        {
            context.Response.StatusCode = 404;
        }
        else
        {
            context.Response.OutputStream.Write(reply, 0, reply.Length);
        }
        context.Response.Close();
    }
}
