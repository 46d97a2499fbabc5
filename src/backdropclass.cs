/*
 * Holds one backdrop image's placement: a layer value, position, rotation, image id, a selection
 * flag and a lock flag for each axis. The constructor sets only layer, position and image id,
 * leaving rotation at zero and both locks off.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class backdropclass
    {
        public float Layer;
        public Vector2 Pos = Vector2.Zero;
        public int imgid;

        public float Rotation;

        public bool Selected;
        public bool LockXAxis;
        public bool LockYAxis;
        public backdropclass(float layer, Vector2 possison,int img)
        {
            Layer = layer;
            Pos = possison;
            imgid = img;
        }
    }
}
