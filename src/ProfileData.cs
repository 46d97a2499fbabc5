/*
 * Saves and loads the player's profile as XML in a storage container named Levels: the three save
 * slots, the slot to continue from, and 40 personal best speed run times. Save snapshots Game1's
 * current values into a Datuma through its constructor and serializes that struct. Load
 * deserializes a Datuma and copies its fields back into Game1. Both methods record the container
 * path in Storage_Loc and dispose the container when they finish. A save is written only when more
 * than 150 × 1024 bytes are free on the device; otherwise the player gets a message box.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    [Serializable]
    public struct Datuma
    {
        /// <summary>
        /// Holds three entries, one per save slot, copied by index to and from Game1.SaveData.
        /// </summary>
        public SaveStru[] GameSave;
        public int lastsaveslot;
        /// <summary>
        /// Holds 40 entries, copied by index to and from PersonalBestTimes.
        /// </summary>
        public long[] SpeedRunTimesSave;
        public Datuma(Game1 parent)
        {
            GameSave = new SaveStru[3];
            for (int i = 0; i < 3; i++)
            {
                GameSave[i] = new SaveStru();
                GameSave[i] = parent.SaveData[i];
            }
            // Building a record also sets Game1's ContiuneSlot, so saving makes the current slot
            // the one offered by Continue.
            lastsaveslot = parent.CurrentSaveingNumber;
            parent.ContiuneSlot = lastsaveslot;
            SpeedRunTimesSave = new long[40];
            for (int i = 0; i < 40; i++)
            {
                SpeedRunTimesSave[i] = parent.PersonalBestTimes[i];
            }
        }
    }
    [Serializable]
    public class ProfileData
    {
        public Datuma Record;
        public Game1 parent;
        public ProfileData(Game1 TheParent)
        {
            parent = TheParent;
        }

        public void Load(string file, StorageDevice device)
        {
            if (file != null)
            {
                string path;

                StorageContainer container = null;

                if (device != null)
                {

                    container = device.OpenContainer("Levels");
                    parent.Storage_Loc = container.Path;
                }


                path = Path.Combine(container.Path, file);
                // Record is reset before reading, so when the file does not exist Record stays a
                // default value and Game1 is left untouched.
                Record = new Datuma();
                try
                {
                    if (File.Exists(path))
                    {
                        FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read);
                        try
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(Datuma));
                            Record = (Datuma)serializer.Deserialize(stream);
                            for (int I = 0; I < 3; I++)
                            {
                                parent.SaveData[I] = Record.GameSave[I];
                            }
                            // The continue slot is restored from the file before the menu choice
                            // below reads it.
                            parent.ContiuneSlot = Record.lastsaveslot;

                            // -1 means no slot to continue; otherwise Continue is preselected.
                            if (parent.ContiuneSlot != -1)
                            {
                                parent.Menus.SelectingNewGame = 0;
                            }
                            for (int I = 0; I < 40; I++)
                            {
                                // A file without speed run times deserializes with this array
                                // null, and the times already in Game1 are then kept.
                                if (Record.SpeedRunTimesSave != null)
                                {
                                    parent.PersonalBestTimes[I] = Record.SpeedRunTimesSave[I];
                                }
                            }
                        }
                        finally
                        {
                            // The stream is closed even when deserialization throws, and the outer
                            // finally still disposes the container.
                            stream.Close();
                        }
                    }
                }
                finally
                {
                    container.Dispose();
                }
            }
        }
        public void Save(string file, bool loadfromstoragedevice, StorageDevice device)
        {

            StorageContainer container = device.OpenContainer("Levels");

            if (container != null)
            {
                parent.Storage_Loc = container.Path;
            }



            string filename = Path.Combine(container.Path, file);

            try
            {
                // Example: a device with 100,000 bytes free is below the 153,600-byte threshold,
                // so nothing is written and the message is shown.
                if (container.StorageDevice.FreeSpace > 150 * 1024)
                {
                    // FileMode.Create replaces any existing file of that name.
                    FileStream stream = File.Open(filename, FileMode.Create);
                    try
                    {
                        // The record is built only after the file has opened, from Game1's values
                        // at that moment.
                        Record = new Datuma(parent);

                        XmlSerializer serializer = new XmlSerializer(typeof(Datuma));
                        serializer.Serialize(stream, Record);

                    }
                    finally
                    {
                        stream.Close();
                    }



                }
                else
                {

                    parent.MessageBoxHander.NewMsg("Error", "Not enough free space to save progress.", "Please free up some space in order", "to save your progress");

                }
            }
            finally
            {
                container.Dispose();
            }


        }




    }
}
