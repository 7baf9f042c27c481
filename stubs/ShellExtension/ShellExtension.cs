// Stand-in for the Explorer shell extension (native, not part of this project): writes the chosen
// items into ShellLib segment "ObsaRex" + index, one line an item (path, description, subject, then 1
// or 0 for commit group, add to group, start automatically, separated by tabs), and tells the running
// ObsaRex the index through the pipe.
// Usage: ShellExtension [--group | --commit] [--auto] [--name=N] [--description=D] [--subject=S] [paths...]
//   no mode: upload the items (one file as it is; several items or a folder as a package);
//   --group: add the items to the group; --commit: upload the group as package N.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using SyvoVan;

namespace ShellExtension
{
    public static class ShellExtension
    {
        static string Option(string[] args, string name) => args.FirstOrDefault(a => a.StartsWith(name + "="))?.Substring(name.Length + 1) ?? "";

        public static string Send(string[] args)
        {
            bool isGroup = args.Contains("--group"), isCommit = args.Contains("--commit"), isAuto = args.Contains("--auto");
            string description = Option(args, "--description"), subject = Option(args, "--subject");
            var paths = args.Where(a => !a.StartsWith("--")).Select(Path.GetFullPath).ToList();
            if (isCommit) paths = new List<string> { Option(args, "--name") };
            var text = new StringBuilder();
            foreach (var p in paths)
                text.Append(string.Join("\t", p, description, subject, isCommit ? "1" : "0", isGroup ? "1" : "0", isAuto ? "1" : "0")).Append('\n');

            string index = new Random().Next(1, int.MaxValue).ToString();
            using (var segment = new ShellLib.Segment("ObsaRex" + index, ShellLib.SharedMemoryCreationFlag.Create, text.Length))
                segment.CopyStreamToSharedMemory(new MemoryStream(Encoding.UTF8.GetBytes(text.ToString())));

            var pipe = ConnectionHandler.CreateDuplexChannel<IPipeCommand, IPipeCommandCallback>(new Callback());
            pipe.Command(isCommit ? enCommand.UploadGroup : isGroup ? enCommand.AddToGroup : enCommand.UploadFile, new Dictionary<string, object> { ["segment"] = index });
            // Mono's Close of a duplex channel waits forever, so the channel is aborted.
            ((IClientChannel)pipe).Abort();
            return index;
        }

        static void Main(string[] args)
        {
            Console.WriteLine("Segment ObsaRex" + Send(args) + " sent");
        }

        class Callback : IPipeCommandCallback
        {
            public void OnMessage(string message) => Console.WriteLine(message);
            public void OnUploadProgress(int taskID, long bytesPosition, long bytesTotal) { }
            public void OnUploadStatusChanged(UploadTaskInfo x) { }
        }
    }
}
