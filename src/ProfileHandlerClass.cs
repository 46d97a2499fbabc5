/*
 * Tracks whether a gamer is signed in on the controller in Controler and raises SignedIn and
 * SignedOut when that changes. SignPlayerIn only sets a request; Update, called each frame, shows
 * the sign-in Guide and watches its result. If the Guide closes without a sign-in, the menu goes
 * back to "splashscreen". Both delegates are called without a null check, so they must be set
 * before Update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class ProfileHandlerClass
    {
        public delegate void SignIn();

        public delegate void SignOut();

        private bool havesignedin;

        public PlayerIndex Controler;
        private bool SignInRequest;

        private bool TrySignedIn;
        public SignOut SignedOut;
        public SignIn SignedIn;
        private Game1 parent;

        public ProfileHandlerClass(Game1 theparent)
        {
            parent = theparent;
        }

        /// <summary>
        /// True only if at least one gamer is signed in and the one at Controler has a non-null
        /// Gamertag.
        /// </summary>
        private bool IsSigedIn
        {
            get
            {
                if (Gamer.SignedInGamers.Count > 0)
                {
                    if (Gamer.SignedInGamers[Controler] == null ||
                        Gamer.SignedInGamers[Controler].Gamertag == null)
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
        }

        public void SignPlayerIn()
        {
            SignInRequest = true;
        }


        public void Update(ref GameTime time)
        {
            // Nothing happens during the first 1000 ms of total game time.
            if (time.TotalGameTime.TotalMilliseconds > 1000)
            {
                // With the Guide closed, a sign-in can also be completed here: SignInRequest with
                // a gamer already signed in fires SignedIn without showing the Guide.
                if (!Guide.IsVisible)
                {
                    if (!IsSigedIn)
                    {
                        if (havesignedin)
                        {
                            SignedOut();

                            SignInRequest = false;
                            havesignedin = false;
                            TrySignedIn = false;
                        }
                        
                        // TrySignedIn is set only when the Guide was shown, so reaching here means
                        // it closed with no one signed in.
                        if (TrySignedIn)
                        {
                            TrySignedIn = false;
                            parent.Menus.CurrentMenu = "splashscreen";
                            SignInRequest = false;
                        }

                        if (SignInRequest)
                        {
                            // Opens the sign-in Guide with one pane and local profiles allowed;
                            // from the next frame Guide.IsVisible sends control to the else
                            // branch.
                            Guide.ShowSignIn(1, false);
                            SignInRequest = false;
                            TrySignedIn = true;
                        }

                        
                    }
                    if (!havesignedin)
                    {
                        if (SignInRequest)
                        {
                            if (IsSigedIn)
                            {
                                havesignedin = true;
                                SignedIn();
                                SignInRequest = false;
                                TrySignedIn = false;
                            }
                        }
                    }
                }
                else
                {
                    // While the Guide is visible, sign-in and sign-out are picked up directly,
                    // with no request needed.
                    if (!IsSigedIn && havesignedin)
                    {
                        SignedOut();
                        SignInRequest = false;
                        havesignedin = false;
                    }

                    if ( !havesignedin && IsSigedIn)
                    {
                        havesignedin = true;
                        SignedIn();
                        SignInRequest = false;
                    }
                }
            }
        }
    }
}
