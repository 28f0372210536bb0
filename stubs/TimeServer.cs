// Stand-in for the time service that MainMenuInputManager and BobRoomInputManagerScript ask
// (.../utility/timestamp.php): a small HTTP server on 127.0.0.1 answering GET /utility/timestamp.php
// with the current Unix time in seconds as plain text (digits only).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
	/// <summary>
	/// The time server. Start(port) serves on http://127.0.0.1:port/ (port 0: a free port); Url is
	/// the full timestamp URL; Stop ends it.
	/// </summary>
	public class TimeServer
	{
		private HttpListener listener;

		public string Url;

		public static TimeServer Start(int port = 0)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			TimeServer server = new TimeServer();
			server.listener = new HttpListener();
			server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.listener.Start();
			server.Url = "http://127.0.0.1:" + port + "/utility/timestamp.php";
			Thread thread = new Thread(server.Serve);
			thread.IsBackground = true;
			thread.Start();
			return server;
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					// Stop closed the listener.
					return;
				}
				HttpListenerResponse response = context.Response;
				byte[] body;
				if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/utility/timestamp.php")
				{
					body = Encoding.ASCII.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
				}
				else
				{
					response.StatusCode = 404;
					body = Encoding.ASCII.GetBytes("Not found");
				}
				response.ContentType = "text/plain";
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
				response.Close();
			}
		}
	}
}
