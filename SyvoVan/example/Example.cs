using System;
using System.ServiceModel;
using System.Threading;
using SyvoVan;

namespace SyvoVan.Example
{
    /// <summary>
    /// Uploads a file through a running ObsaRex and prints what the pipe reports.
    /// </summary>
    class Example : IPipeCommandCallback
    {
        static readonly ManualResetEvent done = new ManualResetEvent(false);
        static int taskID;

        public void OnUploadProgress(int id, long bytesPosition, long bytesTotal) => Console.WriteLine("Progress {0}: {1}/{2}", id, bytesPosition, bytesTotal);

        public void OnMessage(string message) => Console.WriteLine("Message: " + message);

        public void OnUploadStatusChanged(UploadTaskInfo x)
        {
            Console.WriteLine("Status {0}: {1} {2}", x.TaskID, x.TaskStatus, x.ErrorText);
            if (x.TaskID == taskID && (x.TaskStatus == enTaskStatus.Completed || x.TaskStatus == enTaskStatus.Error)) done.Set();
        }

        static void Main(string[] args)
        {
            IPipeCommand pipe = ConnectionHandler.CreateDuplexChannel<IPipeCommand, IPipeCommandCallback>(new Example());
            Console.WriteLine("ObsaRex {0}, authorized: {1}", pipe.GetVersion(), pipe.IsAuthorized());
            pipe.Subscribe();
            int? id = pipe.UploadFile(System.IO.Path.GetFullPath(args[0]));
            if (id == null)
            {
                Console.WriteLine("No such file");
                return;
            }
            taskID = id.Value;
            while (!done.WaitOne(500))
            {
                var status = pipe.GetFileInfo(taskID).TaskStatus;
                if (status == enTaskStatus.Completed || status == enTaskStatus.Error) break;
            }
            Console.WriteLine("Link: " + pipe.GetFileInfo(taskID).DownloadLink);
            Console.WriteLine("History: {0} task(s)", pipe.GetTaskListHistory().Count);
            pipe.Unsubscribe();
            // Mono's Close of a duplex channel waits forever, so the channel is aborted.
            ((IClientChannel)pipe).Abort();
        }
    }
}
