/*
 * Watches player one's gamepad each frame for two hidden inputs and draws debug overlays from the
 * result. Update moves bonusCode through a four-step sequence of fresh presses: up, then Y, then
 * down, then X. The sequence is cancelled by any out-of-order or extra input, by being outside the
 * main menu, by trial mode, or by a guest or absent gamer. At step four, Update turns two
 * characters of the player name into a number through CharCode and shows it in a message box.
 * Update also counts Start presses made under a trigger-and-shoulder chord to flip four debug
 * flags, which Draw reads to show scene statistics, memory use and network information.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Core;

namespace Dodge2
{
    public class Codes
    {
        /// <summary>
        /// Progress through the unlock sequence: 0 means nothing entered, 1 after up, 2 after Y, 3
        /// after down, and 4 when complete; any step out of order drops it back to 0.
        /// </summary>
        public int bonusCode;
        /// <summary>
        /// Each ...DebugCount counts chorded Start presses for one D-pad direction and flips its
        /// matching ...Debug flag when it reaches three.
        /// </summary>
        public int fpsDebugCount;
        public bool fpsDebug;
        public int statsDebugCount;
        public bool statsDebug;
        public int garbageDebugCount;
        public bool garbageDebug;
        public int networkDebugCount;
        public bool networkDebug;
        /// <summary>
        /// Managed memory in kB seen on the previous Draw with garbageDebug on; it starts at 0, so
        /// the first sample can never count as a drop.
        /// </summary>
        int lastGC;
        /// <summary>
        /// Number of frames in which memory fell below the previous sample, shown as the collection
        /// count; nothing in this class resets it.
        /// </summary>
        int GC_Count;

        public Codes()
        {

        }

        /// <summary>
        /// Must run once per frame after player.gamePadState and lastGamePadState hold this frame's
        /// and the previous frame's input. Every press test compares the two, so a button counts
        /// only on the frame it goes down.
        /// </summary>
        public void Update(Game1 game)
        {
            // Bonus code entry screen
            if ((game.player.gamePadState.DPad.Up == ButtonState.Pressed && game.player.lastGamePadState.DPad.Up == ButtonState.Released)
                || (game.player.gamePadState.ThumbSticks.Left.Y >= 0.5f && game.player.lastGamePadState.ThumbSticks.Left.Y < 0.5f))
            {
                // Up counts when the D-pad is pressed or when the stick first crosses 0.5 upward.
                // It starts the sequence from 0, but from any other state it cancels, so two ups
                // in a row leave the sequence at 0.
                if (bonusCode == 0)
                {
                    bonusCode = 1;
                }
                else
                {
                    bonusCode = 0;
                }
            }
            if (game.player.gamePadState.Buttons.Y == ButtonState.Pressed && game.player.lastGamePadState.Buttons.Y == ButtonState.Released)
            {
                // Y advances only from 1; in any other state it resets, so Y before up, or Y
                // twice, cancels.
                if (bonusCode == 1)
                {
                    bonusCode = 2;
                }
                else
                {
                    bonusCode = 0;
                }
            }
            if ((game.player.gamePadState.DPad.Down == ButtonState.Pressed && game.player.lastGamePadState.DPad.Down == ButtonState.Released)
                || (game.player.gamePadState.ThumbSticks.Left.Y <= -0.5f && game.player.lastGamePadState.ThumbSticks.Left.Y > -0.5f))
            {
                // Down, from the D-pad or the stick first crossing -0.5 downward, advances only
                // from 2.
                if (bonusCode == 2)
                {
                    bonusCode = 3;
                }
                else
                {
                    bonusCode = 0;
                }
            }
            if (game.player.gamePadState.Buttons.X == ButtonState.Pressed && game.player.lastGamePadState.Buttons.X == ButtonState.Released)
            {
                // X completes the sequence only from 3.
                if (bonusCode == 3)
                {
                    bonusCode = 4;
                }
                else
                {
                    bonusCode = 0;
                }
            }
            // Watch for any button that isn't part of the code
            if (!(game.trialMode) && game.gameState == Game1.GameState.MainMenu)
            {
                // Up, down, Y and X are not tested here, so they pass. Any held A, B, left or
                // right input, shoulder, or trigger past half travel wipes progress in the same
                // frame, because this check runs after the advances above.
                if (game.player.gamePadState.Buttons.A != ButtonState.Pressed &&
                    game.player.gamePadState.Buttons.B != ButtonState.Pressed &&
                    game.player.gamePadState.DPad.Left != ButtonState.Pressed &&
                    game.player.gamePadState.ThumbSticks.Left.X >= -0.5f &&
                    game.player.gamePadState.DPad.Right != ButtonState.Pressed &&
                    game.player.gamePadState.ThumbSticks.Left.X <= 0.5f &&
                    game.player.gamePadState.Buttons.LeftShoulder != ButtonState.Pressed &&
                    game.player.gamePadState.Buttons.RightShoulder != ButtonState.Pressed &&
                    game.player.gamePadState.Triggers.Left <= 0.5f &&
                    game.player.gamePadState.Triggers.Right <= 0.5f)
                {
                    // No other buttons were pressed, so this counts
                }
                else
                {
                    // Other buttons were pressed so reset the code
                    bonusCode = 0;
                }
            }
            else
            {
                // No bonus code is possible in trial mode or outside the main menu
                bonusCode = 0;
            }
            // Watch for guests, no bonus content is available
            if (game.player.gamer == null)
            {
                // A null gamer or a guest can never reach the completion check with step four,
                // because this reset runs first.
                bonusCode = 0;
            }
            else if (game.player.gamer.IsGuest)
            {
                bonusCode = 0;
            }
            // Check to see if the bonus code has been entered
            if (bonusCode == 4)
            {
                int number = 0;
                // Takes the third character of the name. Both Substring calls need a name of at
                // least three characters, or they throw ArgumentOutOfRangeException.
                int gamerTagCode1 = CharCode(game.player.name.Substring(2, 1));
                // Takes the third character from the end; with a three-character name this is the
                // first character.
                int gamerTagCode2 = CharCode(game.player.name.Substring(game.player.name.Length - 3, 1));
                // CharCode returns 0 to 63, so 7a + 9b ranges from 0 to 1008 and the result from
                // 10287 to 99999. For example, codes 1 and 2 give 7 + 18 = 25, then 89 × 25 =
                // 2225, and 99999 − 2225 = 97774.
                number = 99999 - 89 * (7 * gamerTagCode1 + 9 * gamerTagCode2);
                MessageBoxLib.MessageBox.AddMessage("Code Accepted", "Your bonus code for this game is:" +
                    "\n" + number.ToString() + "\n \n" + "Please enter this code into the game that requested it in order to unlock your bonus content.", MessageBoxIcon.None);
                bonusCode = 0; // Reset the counter
            }
            
            // Debug testing
            if (game.player.gamePadState.Triggers.Left > 0.5f &&
                game.player.gamePadState.Triggers.Right < 0.5f &&
                game.player.gamePadState.Buttons.LeftShoulder == ButtonState.Released &&
                game.player.gamePadState.Buttons.RightShoulder == ButtonState.Pressed)
            {
                // While the chord is held (left trigger past half, right trigger under half, right
                // shoulder only), each fresh Start press adds one to the counter of every D-pad
                // direction held at that moment, so a diagonal advances two counters.
                if (game.player.gamePadState.Buttons.Start == ButtonState.Pressed &&
                    game.player.lastGamePadState.Buttons.Start == ButtonState.Released)
                {
                    if (game.player.gamePadState.DPad.Up == ButtonState.Pressed)
                    {
                        fpsDebugCount++;
                    }
                    if (game.player.gamePadState.DPad.Left == ButtonState.Pressed)
                    {
                        statsDebugCount++;
                    }
                    if (game.player.gamePadState.DPad.Right == ButtonState.Pressed)
                    {
                        garbageDebugCount++;
                    }
                    if (game.player.gamePadState.DPad.Down == ButtonState.Pressed)
                    {
                        networkDebugCount++;
                    }
                }
            }
            else // Reset
            {
                // Letting go of any part of the chord clears all four counters, so the three Start
                // presses must fall within one unbroken hold.
                fpsDebugCount = 0;
                statsDebugCount = 0;
                garbageDebugCount = 0;
                networkDebugCount = 0;
            }
            // Three presses flip the flag and restart the count, so repeating the same gesture
            // turns the overlay off again.
            if (fpsDebugCount >= 3)
            {
                fpsDebug = !fpsDebug;
                fpsDebugCount = 0;
            }
            if (statsDebugCount >= 3)
            {
                statsDebug = !statsDebug;
                statsDebugCount = 0;
            }
            if (garbageDebugCount >= 3)
            {
                garbageDebug = !garbageDebug;
                garbageDebugCount = 0;
            }
            if (networkDebugCount >= 3)
            {
                networkDebug = !networkDebug;
                networkDebugCount = 0;
            }
        }
        /// <summary>
        /// Maps one character to a fixed value between 1 and 63 through a lookup over letters of
        /// both cases, digits and space. Every if is tested and at most one matches; any other
        /// string, including an empty or multi-character one, returns 0.
        /// </summary>
        public int CharCode(string character)
        {
            int code = 0;
            if (character == "a") { code = 51; }
            if (character == "b") { code = 62; }
            if (character == "c") { code = 45; }
            if (character == "d") { code = 42; }
            if (character == "e") { code = 50; }
            if (character == "f") { code = 4; }
            if (character == "g") { code = 61; }
            if (character == "h") { code = 49; }
            if (character == "i") { code = 24; }
            if (character == "j") { code = 8; }
            if (character == "k") { code = 36; }
            if (character == "l") { code = 27; }
            if (character == "m") { code = 18; }
            if (character == "n") { code = 30; }
            if (character == "o") { code = 26; }
            if (character == "p") { code = 12; }
            if (character == "q") { code = 43; }
            if (character == "r") { code = 21; }
            if (character == "s") { code = 55; }
            if (character == "t") { code = 37; }
            if (character == "u") { code = 57; }
            if (character == "v") { code = 38; }
            if (character == "w") { code = 3; }
            if (character == "x") { code = 1; }
            if (character == "y") { code = 52; }
            if (character == "z") { code = 34; }
            if (character == "A") { code = 28; }
            if (character == "B") { code = 32; }
            if (character == "C") { code = 9; }
            if (character == "D") { code = 10; }
            if (character == "E") { code = 60; }
            if (character == "F") { code = 56; }
            if (character == "G") { code = 35; }
            if (character == "H") { code = 54; }
            if (character == "I") { code = 59; }
            if (character == "J") { code = 19; }
            if (character == "K") { code = 16; }
            if (character == "L") { code = 15; }
            if (character == "M") { code = 46; }
            if (character == "N") { code = 25; }
            if (character == "O") { code = 48; }
            if (character == "P") { code = 39; }
            if (character == "Q") { code = 31; }
            if (character == "R") { code = 20; }
            if (character == "S") { code = 11; }
            if (character == "T") { code = 13; }
            if (character == "U") { code = 29; }
            if (character == "V") { code = 5; }
            if (character == "W") { code = 47; }
            if (character == "X") { code = 58; }
            if (character == "Y") { code = 7; }
            if (character == "Z") { code = 63; }
            if (character == "0") { code = 40; }
            if (character == "1") { code = 6; }
            if (character == "2") { code = 53; }
            if (character == "3") { code = 23; }
            if (character == "4") { code = 41; }
            if (character == "5") { code = 44; }
            if (character == "6") { code = 14; }
            if (character == "7") { code = 33; }
            if (character == "8") { code = 17; }
            if (character == "9") { code = 22; }
            if (character == " ") { code = 2; }
            return code;
        }
        /// <summary>
        /// Reads the flags set by Update. Drawing with spriteBatch needs the caller to have already
        /// called Begin on it.
        /// </summary>
        public void Draw(GameTime gameTime, GraphicsDevice graphics, SpriteBatch spriteBatch, Game1 game)
        {
            // Stats and FPS Debugging
            if (fpsDebug)
            {
                // When fpsDebug and statsDebug are both on, this sets categories to None and the
                // statsDebug block below then sets All, so All wins.
                if (game.sceneInterface.ShowStatistics == false)
                {
                    game.sceneInterface.ShowStatistics = true;
                }
                game.sceneInterface.StatisticCategories = SystemStatisticCategory.None;
                if (gameTime.IsRunningSlowly)
                {
                    spriteBatch.DrawString(game.fontRegular, "Running Slow", new Vector2(170, 15), Color.Red);
                }
            }
            else if (statsDebug == false)
            {
                // Statistics are hidden only when neither flag is on; with only statsDebug set,
                // this branch is skipped and the block below shows them.
                game.sceneInterface.ShowStatistics = false;
            }
            if (statsDebug)
            {
                if (game.sceneInterface.ShowStatistics == false)
                {
                    game.sceneInterface.ShowStatistics = true;
                }
                game.sceneInterface.StatisticCategories = SystemStatisticCategory.All;
            }
            // Garbage Collection
            if (garbageDebug)
            {
                // GetTotalMemory(false) reads the current heap size without forcing a collection,
                // so a drop from one frame to the next is counted as a collection. For example,
                // 5120 kB followed by 4300 kB adds one.
                Int64 totalMemory = GC.GetTotalMemory(false);
                Int64 totalMemoryKB = totalMemory / 1024; // In kB

                if ((int)totalMemoryKB < lastGC)
                {
                    GC_Count++;
                }
                // Saved for the next frame's comparison. It only updates while garbageDebug is on,
                // so after the overlay is turned back on, the first comparison is against the
                // value from when it was last shown.
                lastGC = (int)totalMemoryKB;

                spriteBatch.DrawString(game.fontRegular, totalMemoryKB.ToString() + "kB", 
                    new Vector2(950, 15), Color.Red);
                spriteBatch.DrawString(game.fontRegular, "Garbage Collections " + GC_Count.ToString(), 
                    new Vector2(950, 35), Color.Red);
            }
            // Network Stats
            if (networkDebug)
            {
                // Passes the screen position and font to the networking object, which draws its
                // own test information.
                game.networking.DrawTestInfo(graphics, spriteBatch, new Vector2(420, 15), game.fontRegular);
            }
        }
    }
}
