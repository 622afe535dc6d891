/*
 * The storage client over the local file system: StorageClient.Context.File answers for the files
 * that the asset server keeps.
 */
namespace Jallavik.Storage
{
    public class StorageClient
    {
        private static readonly StorageClient context = new StorageClient();
        private readonly StorageFile file = new StorageFile();

        public static StorageClient Context
        {
            get { return context; }
        }

        public StorageFile File
        {
            get { return file; }
        }
    }

    public class StorageFile
    {
        public bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }
    }
}
