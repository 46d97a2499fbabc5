namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// this class has all the stats for the player
    /// </summary>
    public class PlayerStatsClass
    {
        public StatClass GravitySelf;
        public StatClass GravityProject;
        public StatClass Staminer;
        public PlayerStatsClass()
        {
            // First-level requirements: self 75, project 120 and stamina 54 experience.
            GravitySelf = new StatClass(0.15f, 500f);
            GravityProject = new StatClass(0.2f, 600);
            Staminer = new StatClass(0.1f, 540f);
        }

    }
}
