// Working replacement for XNA's Storage: the storage device is the local disk; containers are
// folders under LocalApplicationData (see StorageContainer).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>
        /// Free bytes on the disk that holds the containers.
        /// </summary>
        public long FreeSpace
        {
            get
            {
                Directory.CreateDirectory(StorageContainer.RootPath);
                return new DriveInfo(StorageContainer.RootPath).AvailableFreeSpace;
            }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(this, titleName);
        }
    }
}
