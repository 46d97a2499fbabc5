/*
 * Drives the asynchronous selection of a storage device for saving, tracked in GotDevice: 0 while
 * no device is chosen, 1 when the player closed the selector without choosing, 2 once a device was
 * chosen. getdevice arms a request. Update opens the system selector once 100 ms have passed since
 * it first saw the request and the guide is not already showing, and the callback records the
 * result. If a chosen device disconnects, Update returns the state to 0 through getdevice. Draw
 * shows a flag texture only in state 1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;

namespace Level_Saving_And_Loading
{
    public class GetDeviceClass
    {
        
        
        public StorageDevice MainDevice;
        /// <summary>
        /// 0 means no device yet, 1 means selection was declined, and 2 means MainDevice holds the
        /// chosen device.
        /// </summary>
        public byte GotDevice = 0;
        bool GetDeviceRequest = false;
        Texture2D DeviceFlag;
        TimeSpan devicetime = TimeSpan.Zero;
        /// <summary>
        /// True while the selector is open, so Update does not open a second one before the
        /// callback runs.
        /// </summary>
        bool SelectingDevice=false;
        /// <summary>
        /// Marks that devicetime holds the time at which the current request was first seen, which
        /// starts the 100 ms wait.
        /// </summary>
        bool firsttry = false;
        Game1 parent;
        public GetDeviceClass(ContentManager Content,string path,Game1 theparent)
        {
            // The flag texture is loaded only for a non-empty path, and Draw uses it in state 1.
            if (DeviceFlag == null && !string.IsNullOrEmpty(path))
            {
                DeviceFlag = Content.Load<Texture2D>(path);
            }
            parent = theparent;
        }

        public void Update(PlayerIndex curindex,ref GameTime time)
        {

            if (GotDevice == 0)
            {
                if (GetDeviceRequest == true && SelectingDevice == false)
                {
                    if (firsttry == false)
                    {
                        devicetime = time.TotalGameTime;
                        firsttry = true;
                    }
                    // If no gamer is signed in on the given pad, the old device is dropped so that
                    // a new one is selected.
                    if (Gamer.SignedInGamers[curindex] == null && MainDevice != null)
                    {
                        MainDevice = null;
                    }
                    if (MainDevice == null || !MainDevice.IsConnected)
                    {
                        // Example: a request first seen at 5000 ms opens the selector only in an
                        // update after 5100 ms.
                        if (devicetime.TotalMilliseconds + 100 < time.TotalGameTime.TotalMilliseconds)
                        {
                            // The selector cannot open while the guide is visible; clearing
                            // firsttry restarts the 100 ms wait on the next update.
                            if (Guide.IsVisible)
                            {
                                firsttry = false;
                                return;
                            }
                            else
                            {
                                SelectingDevice = true;
                                // The call returns at once, and findstoragedevice runs when the
                                // player finishes with the selector.
                                Guide.BeginShowStorageDeviceSelector(findstoragedevice, "getdevice");
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Any exception raised by the connection check is swallowed, and the state is left
                // as it was.
                try
                {
                    if (GotDevice == 2)
                    {
                        if (!MainDevice.IsConnected)
                        {
                            getdevice(ref time, curindex);
                            GetDeviceRequest = false;
                        }
                    }
                }
                catch { }
            }
        }

        private void findstoragedevice(IAsyncResult result)
        {

            // A null result means the player closed the selector without choosing a device.
            MainDevice = Guide.EndShowStorageDeviceSelector(result);

            SelectingDevice = false;
            if (MainDevice == null)
            {
                // State 1 stops further requests in Update, tells the player how to choose again,
                // and resets the menu selection to its first option.
                GotDevice = 1;
                parent.MessageBoxHander.NewMsg("No Storage Device Selected","Saving requires a Storage Device. If","you wish to select a Device return to","title screen and start the game again.");
                parent.Menus.optSelected = 0;
                return;
            }
            GotDevice = 2;
        }



        public void getdevice(ref GameTime time,PlayerIndex curindex)
        {
            // A request is armed only when none is pending, so repeated calls while one is waiting
            // do not restart the 100 ms timer.
            if (GetDeviceRequest == false)
            {
                GetDeviceRequest = true;
                MainDevice = null;
                GotDevice = 0;
                firsttry = false;
            }
        }



        public void Draw(ref SpriteBatch sb)
        {
            if (GotDevice == 1)
            {
                sb.Draw(DeviceFlag, Vector2.Zero, Color.White);
            }
        }
    }
}
