// Stand-in for ShellLib, the third-party shared-memory helper that ObsaRex and the Explorer shell
// extension use: a named segment kept in a file under the temp folder, with the members they call.
using System;
using System.IO;

namespace ShellLib
{
    public enum SharedMemoryCreationFlag { Create, OpenIfExists }

    public class Segment : IDisposable
    {
        readonly string path;

        public Segment(string name, SharedMemoryCreationFlag flag, int size)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ShellLib");
            Directory.CreateDirectory(folder);
            path = Path.Combine(folder, name);
            if (flag == SharedMemoryCreationFlag.OpenIfExists && !File.Exists(path))
                throw new FileNotFoundException("Shared memory segment not found", name);
            if (flag == SharedMemoryCreationFlag.Create)
                File.WriteAllBytes(path, new byte[0]);
        }

        public void CopyStreamToSharedMemory(Stream stream)
        {
            using (var f = File.Create(path))
                stream.CopyTo(f);
        }

        public void CopySharedMemoryToStream(Stream stream)
        {
            using (var f = File.OpenRead(path))
                f.CopyTo(stream);
        }

        public void Dispose()
        {
        }
    }
}
