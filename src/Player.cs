using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Dodge2
{
    /// <summary>
    /// The person playing: their controller states, signed-in gamer, score and health.
    /// </summary>
    public class Player
    {
        public GamePadState gamePadState;
        public GamePadState lastGamePadState;
        public SignedInGamer gamer;
        public string name = "Player";
        public int score;
        public bool canPlayOnline;
        public float health = 100;
        /// <summary>
        /// Eases towards health so the health bar slides down after a hit.
        /// </summary>
        public float healthDelayed = 100;

        /// <summary>
        /// Reads this frame's controller and signed-in gamer; must run before anything compares the
        /// two pad states.
        /// </summary>
        public void Update()
        {
            lastGamePadState = gamePadState;
            gamePadState = GamePad.GetState(PlayerIndex.One);

            gamer = Gamer.SignedInGamers[PlayerIndex.One];
            name = (gamer != null) ? gamer.Gamertag : "Player";
            canPlayOnline = gamer != null && !gamer.IsGuest && gamer.Privileges.AllowOnlineSessions;

            healthDelayed = MathHelper.Lerp(healthDelayed, health, 0.1f);
            if (Math.Abs(healthDelayed - health) < 0.5f)
                healthDelayed = health;
        }

        // Start a new run.
        public void Reset()
        {
            score = 0;
            health = 100;
            healthDelayed = 100;
        }
    }
}
