// Working replacement for Farseer Physics 2.x: the inactivity controller. The game only sets its
// values; bodies are never put to sleep here.
namespace FarseerGames.FarseerPhysics.Controllers
{
    public class InactivityController
    {
        public float ActivationDistance;
        public float MaxIdleTime;
        public bool Enabled;

        public InactivityController(PhysicsSimulator physicsSimulator)
        {
        }
    }
}
