// Working replacement for XNA's Storage: a container is the folder
// <LocalApplicationData>/TheGravityEffect2/<container name>, created when it is opened.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageContainer : IDisposable
    {
        internal static string RootPath
        {
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TheGravityEffect2"); }
        }

        internal StorageContainer(StorageDevice device, string titleName)
        {
            StorageDevice = device;
            Path = System.IO.Path.Combine(RootPath, titleName);
            Directory.CreateDirectory(Path);
        }

        public string Path { get; private set; }

        public StorageDevice StorageDevice { get; private set; }

        /// <summary>
        /// Empty in this stub, unlike XNA, where disposing closes the container and commits its
        /// writes.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
