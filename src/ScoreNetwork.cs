/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    internal class ScoreNetwork
    {
        public ScoreNetwork()
        {
        }
    }


}
