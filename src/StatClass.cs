/*
 * Tracks one skill's level and experience. GainExp adds experience, and once the running amount
 * exceeds ExpReq the level rises, the amount resets to zero, and the requirement becomes BaseExp *
 * Level² * Step. LeveledUp reports a pending rise once and then clears it, so callers that poll it
 * announce each level-up a single time.
 */
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class StatClass
    {

        public StatClass()
        {

        }

        public StatClass(float TheStep, float ExpStart)
        {
            Step = TheStep;
            BaseExp = ExpStart;
            Level = 1;
            ExpReq = (BaseExp * ((Level) * (Level)) * Step);
        }

        private bool levedup;

        public int Level;
        public float Exp;
        public float TotalExp;
        public float Step;
        public float BaseExp;
        public float ExpReq;

        public void GainExp(float ExpGain)
        {
            Exp += ExpGain;
            TotalExp += ExpGain;
         
            if (Exp > ExpReq)
            {
                // Any surplus over ExpReq is discarded, so one call raises at most one level.
                Exp = 0;
                Level++;

                ExpReq = BaseExp * ((Level) * (Level)) * Step;
                levedup = true;
            }

        }
        public bool LeveledUp()
        {
            if (levedup)
            {
                levedup = false;
                return true;
            }
            return false;

        }
        public int MaxLevelUpTo = 3;



    }
}
