/*
 * Runs the pause menu as a small per-frame state machine. Update rebuilds the choice list from the
 * game's trial and practice flags, fades the menu in while nothing is chosen, moves the highlight
 * and records a choice, then fades out and applies that choice only once the fade reaches zero.
 * Draw renders the title and the visible window of buttons, or a reconnect message, using the same
 * fadeIn value as alpha. The sound-event and confirmExit flags are only set here, and Reset clears
 * the menu state but leaves the sound flags untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;


namespace Dodge2
{
    public class MenuPaused
    {
        public bool displayMenu;
        public string title;
        public Vector2 menuPosition;
        /// <summary>
        /// Index into choices of the highlighted button; it is clamped on each Update because the
        /// list is rebuilt and may be shorter than before.
        /// </summary>
        public int selection;
        public List<string> choices;
        /// <summary>
        /// -1 while the menu is open and accepting input; otherwise the confirmed index, or 100 for
        /// cancel, which is handled the same as Resume.
        /// </summary>
        public int choiceSelected;
        /// <summary>
        /// First index drawn; together with displayMaxChoices (8) it forms the scrolling window
        /// that Draw shows.
        /// </summary>
        public int displayStartChoice;
        public int displayMaxChoices;
        /// <summary>
        /// Alpha from 0 to 255, stepped by 15 per Update, and used as the alpha of everything Draw
        /// renders.
        /// </summary>
        public int fadeIn;
        /// <summary>
        /// True while the player's gamepad reports disconnected; it blocks input and swaps the
        /// buttons for a message.
        /// </summary>
        public bool reconnectController;
        public bool confirmExit;
        public bool confirmSoundEvent;
        public bool cancelSoundEvent;
        public bool selectSoundEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        public MenuPaused()
        {
            title = "Game Paused";
            menuPosition = new Vector2(640, 272);
            choiceSelected = -1;
            displayMaxChoices = 8;
            fadeIn = 0;
            choices = new List<string>();
        }

        /// <summary>
        /// Meant to run once per frame. Because the list is rebuilt on every call, the indices
        /// depend on trialMode: in trial they are Resume 0, Options 1, Unlock 2, Exit 3, and
        /// otherwise Resume 0, Options 1, Exit 2.
        /// </summary>
        public void Update(Game1 game,
            bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown)
        {

            GamePadState gamePadState = game.player.gamePadState;

            if (!gamePadState.IsConnected)
            {
                reconnectController = true;
            }
            else
            {
                reconnectController = false;
            }

            choices = new List<string>();
            choices.Add("Resume Game");
            choices.Add("Game Options");

            if (game.trialMode)
            {
                choices.Add("Unlock Full Game");
            }

            if (!game.practiceMode)
            {
                choices.Add("Exit To Main Menu");
            }
            else
            {
                choices.Add("Return To Menu");
            }

            // From 0 it takes 17 calls to reach 255 (17 x 15 = 255); the fade-out branch likewise
            // needs up to 17 calls to reach 0 before the choice below is applied.
            if (choiceSelected == -1)
            {
                fadeIn += 15;
                fadeIn = Math.Min(255, fadeIn);
                displayMenu = true;
            }
            else
            {
                fadeIn -= 15;
                fadeIn = Math.Max(0, fadeIn);
            }

            // Input is ignored until fadeIn exceeds 100, which from zero happens on the 7th call
            // (105), and also while the controller is disconnected.
            if (choiceSelected == -1 && fadeIn > 100 && reconnectController == false)
            {
                if (menuUp)
                {
                    selection -= 1;

                    // Wrapping up from the top jumps to the last choice and scrolls the window so
                    // it ends there; with 4 choices and a window of 8, the start becomes max(0, 4
                    // - 8) = 0.
                    if (selection < 0)
                    {
                        selection = choices.Count - 1;
                        displayStartChoice = Math.Max(0, choices.Count - displayMaxChoices);
                    }
                    else
                    {
                        if (selection < displayStartChoice)
                        {
                            displayStartChoice = selection;
                        }
                    }
                    selectSoundEvent = true;
                }

                if (menuDown)
                {
                    selection += 1;
                    if (selection >= choices.Count)
                    {
                        selection = 0;
                        displayStartChoice = 0;
                    }
                    else
                    {
                        // Scrolls so the selection becomes the last visible row: with selection 8
                        // and start 0, the start becomes 8 - 8 + 1 = 1.
                        if (selection >= displayStartChoice + displayMaxChoices)
                        {
                            displayStartChoice = selection - displayMaxChoices + 1;
                        }
                    }
                    selectSoundEvent = true;
                }

                // Keeps the selection valid if the list shrank since the last call, for example
                // from 4 entries to 3 when trialMode turns off.
                selection = Math.Min(selection, choices.Count - 1);

                if (menuConfirm)
                {
                    choiceSelected = selection;
                    confirmSoundEvent = true;
                }

                // Cancel uses 100 as its marker and is checked after confirm, so if both arrive in
                // the same call, cancel wins.
                if (menuCancel)
                {
                    choiceSelected = 100;
                    cancelSoundEvent = true;
                }
            }

            // Choices act only after the fade-out finishes, so the menu is fully transparent when
            // the game state changes.
            if (choiceSelected > -1 && fadeIn == 0)
            {
                if (choiceSelected == 0 || choiceSelected == 100)
                {
                    // Continue
                    game.gameState = Game1.GameState.GameActive;
                    // TargetElapsedTime is in 100-nanosecond ticks: 333333 is about 1/30 s and
                    // 166666 about 1/60 s, so lake terrain resumes at about 30 updates per second
                    // and other terrain at about 60.
                    if (game.levelManager.terrainType == LevelData.TerrainType.lake)
                    {
                        game.TargetElapsedTime = TimeSpan.FromTicks(333333);
                    }
                    else
                    {
                        game.TargetElapsedTime = TimeSpan.FromTicks(166666);
                    }
                    Reset();
                }

                if (choiceSelected == 1)
                {
                    // Options
                    game.gameState = Game1.GameState.PausedOptions;
                    game.menuOptions.menuPosition = new Vector2(640, 272);
                    Reset();
                }

                // Index 2 is Unlock only in trial mode; outside it, index 2 is the exit entry, so
                // both this else branch and the check below set confirmExit.
                if (choiceSelected == 2)
                {
                    // Unlock Full Game
                    if (game.trialMode)
                    {
                        game.showBuyGame = true;
                        Reset();
                    }
                    else
                    {
                        confirmExit = true;
                    }
                }

                // Once confirmExit is set, choiceSelected stays above -1 and fadeIn stays at 0, so
                // input remains blocked and this block repeats on every call until Reset runs.
                if ((choiceSelected == 2 && !game.trialMode) || (choiceSelected == 3 && game.trialMode))
                {
                    // Exit
                    confirmExit = true;
                }
            }

            // A completed level overrides the menu and resumes play whenever the controller is
            // connected, even mid-fade or with a choice pending.
            if (!reconnectController && game.levelManager.completed)
            {
                game.gameState = Game1.GameState.GameActive;
                Reset();
            }
        }

        /// <summary>
        /// Returns the menu to its closed, unselected state so the next Update starts a fresh
        /// fade-in; it is called whenever the menu hands control to another game state.
        /// </summary>
        public void Reset()
        {
            displayMenu = false;
            selection = 0;
            choiceSelected = -1;
            displayStartChoice = 0;
            fadeIn = 0;
            reconnectController = false;
            confirmExit = false;
        }

        /// <summary>
        /// Only reads the state that Update left and changes none of it; fadeIn is the alpha of
        /// every element drawn.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch,
            SpriteFont fontLarge, SpriteFont fontVeryLarge, Texture2D buttonImage)
        {
            // The title is centred on menuPosition.X: two grey drop shadows at +1 and +3 with
            // alpha capped at 200, then four black copies offset by one pixel to form an outline,
            // then the white text on top.
            Vector2 sizeTitle = fontVeryLarge.MeasureString(title);
            Vector2 textPosition = menuPosition - new Vector2(sizeTitle.X / 2, 0);
            spriteBatch.DrawString(fontVeryLarge, title,
                new Vector2(textPosition.X + 1, textPosition.Y + 1),
                new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(fontVeryLarge, title,
                new Vector2(textPosition.X + 3, textPosition.Y + 3),
                new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(fontVeryLarge,
                title, new Vector2(textPosition.X - 1, textPosition.Y),
                new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge,
                title, new Vector2(textPosition.X, textPosition.Y - 1),
                new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge,
                title, new Vector2(textPosition.X, textPosition.Y + 1),
                new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge,
                title, new Vector2(textPosition.X + 1, textPosition.Y),
                new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge,
                title, textPosition,
                new Color(255, 255, 255, Math.Min(fadeIn, 255)));

            if (!reconnectController)
            {
                // Buttons are centred horizontally on menuPosition and start 90 pixels below it,
                // with each row 55 pixels lower; the loop walks the displayMaxChoices window and
                // skips indices past the end of choices.
                Vector2 position = menuPosition - new Vector2(buttonImage.Width * 0.5f, 0)
                    + new Vector2(0, 90);

                for (int choice = displayStartChoice;
                    choice < displayStartChoice + displayMaxChoices; choice++)
                {
                    if (choices.Count > choice)
                    {
                        // Draw button
                        if (choice == selection)
                        {
                            spriteBatch.Draw(buttonImage, position, null,
                                new Color(255, 255, 255, fadeIn), 0,
                                Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        }
                        else
                        {
                            spriteBatch.Draw(buttonImage, position, null,
                                new Color(120, 120, 120, fadeIn), 0,
                                Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        }

                        // Draw text
                        Vector2 sizeText = fontLarge.MeasureString(choices[choice]);
                        // Text sits 5 pixels down the button and is centred on it; a black copy is
                        // drawn first, then the coloured copy one pixel down and right, yellow for
                        // the selection and light grey otherwise.
                        Vector2 positionText = position
                            + new Vector2(buttonImage.Width * 0.5f, 5) - new Vector2(sizeText.X / 2, 0);

                        spriteBatch.DrawString(fontLarge, choices[choice],
                            positionText, new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                        positionText += new Vector2(1, 1);
                        if (choice == selection)
                        {
                            spriteBatch.DrawString(fontLarge, choices[choice],
                                positionText, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                        }
                        else
                        {
                            spriteBatch.DrawString(fontLarge, choices[choice],
                                positionText, new Color(211, 211, 211, Math.Min(fadeIn, 255)));
                        }

                        position += new Vector2(0, 55);
                    }
                }
            }
            else
            {
                string message = "Please  Reconnect  Controller";
                Vector2 sizeMessage
                    = fontLarge.MeasureString(message);
                // Subtracting -125 in Y places the message 125 pixels below menuPosition, centred
                // horizontally, with the same shadow and outline layers as the title.
                Vector2 positionMessage
                    = menuPosition - new Vector2(sizeMessage.X / 2, -125);
                spriteBatch.DrawString(fontLarge, message,
                    new Vector2(positionMessage.X + 1, positionMessage.Y + 1),
                    new Color(50, 50, 50, Math.Min(fadeIn, 200)));
                spriteBatch.DrawString(fontLarge, message,
                    new Vector2(positionMessage.X + 3, positionMessage.Y + 3),
                    new Color(50, 50, 50, Math.Min(fadeIn, 200)));
                spriteBatch.DrawString(fontLarge, message,
                    new Vector2(positionMessage.X - 1, positionMessage.Y),
                    new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                spriteBatch.DrawString(fontLarge, message,
                    new Vector2(positionMessage.X, positionMessage.Y - 1),
                    new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                spriteBatch.DrawString(fontLarge, message,
                    new Vector2(positionMessage.X, positionMessage.Y + 1),
                    new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                spriteBatch.DrawString(fontLarge, message,
                    new Vector2(positionMessage.X + 1, positionMessage.Y),
                    new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                spriteBatch.DrawString(fontLarge, message,
                    positionMessage,
                    new Color(255, 255, 255, Math.Min(fadeIn, 255)));
            }
        }
    }
}
