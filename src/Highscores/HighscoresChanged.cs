/*
 * Callback type for high-score changes, taking the component and the highest score.
 */
using Microsoft.Xna.Framework;

namespace Highscores
{
    public delegate void HighscoresChanged(HighscoreComponent sender, Highscore highestScore);
}
