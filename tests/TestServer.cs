using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace DralaDex.Tests
{
    /// <summary>
    /// A decoding server on 127.0.0.1 that DRALADEX_SERVER points at: it keeps the last body posted
    /// and answers it with Status and Answer, and a picture's HEAD with PictureStatus. Each answer
    /// waits for its Held task, up to 5 s, as a slow server's would.
    /// </summary>
    sealed class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public int Status = 200;
        public int PictureStatus = 200;
        public string Answer = "";
        public string Body;
        public Task AnswerHeld = Task.CompletedTask;
        public Task PictureHeld = Task.CompletedTask;

        public TestServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(address + "/");
            listener.Start();
            Environment.SetEnvironmentVariable("DRALADEX_SERVER", address);
            _ = Serve();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                if (context.Request.HttpMethod == "HEAD")
                {
                    await Task.WhenAny(PictureHeld, Task.Delay(5000));
                    context.Response.StatusCode = PictureStatus;
                }
                else
                {
                    Body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    await Task.WhenAny(AnswerHeld, Task.Delay(5000));
                    context.Response.StatusCode = Status;
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(Answer));
                }
                context.Response.Close();
            }
        }

        // DRALADEX_SERVER stays at this address, where nothing listens any more.
        public void Dispose() => listener.Close();
    }
}
