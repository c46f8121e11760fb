// Stand-in for the DarkSky forecast service: on 127.0.0.1 it answers GET /forecast/<key>/<lat>,<lon>
// with the forecast file it was started with, 404 for any other path, and logs the location of each request.
using System;
using System.IO;
using System.Net;
using System.Threading;

public class ForecastServer
{
  public int requests;
  readonly HttpListener listener = new HttpListener();
  readonly byte[] forecast;

  public ForecastServer(string file, int port)
  {
    forecast = File.ReadAllBytes(file);
    listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    listener.Start();
    new Thread(Serve) { IsBackground = true }.Start();
  }

  void Serve()
  {
    while (true)
    {
      HttpListenerContext context = listener.GetContext();
      string[] path = context.Request.Url.AbsolutePath.Split('/');
      if (context.Request.HttpMethod == "GET" && path.Length == 4 && path[1] == "forecast" && path[3].Split(',').Length == 2)
      {
        Interlocked.Increment(ref requests);
        Console.WriteLine("forecast asked for " + path[3]);
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(forecast);
      }
      else
      {
        context.Response.StatusCode = 404;
      }
      context.Response.Close();
    }
  }

  // ForecastServer <forecast file> <port>
  static void Main(string[] args)
  {
    new ForecastServer(args[0], int.Parse(args[1]));
    Console.WriteLine("forecast stand-in on 127.0.0.1:" + args[1]);
    Thread.Sleep(Timeout.Infinite);
  }
}
