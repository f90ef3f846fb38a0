using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge2
{
    // The main menu: starts a game and opens every other screen.
    public class MenuMain
    {
        public bool displayMenu;
        public int fadeIn;
        public string title;
        public Vector2 menuPosition;
        public int selection;
        public List<string> choices;

        // -1 means no choice has been made yet; 100 marks a cancel.
        public int choiceSelected;
        public int displayStartChoice;
        public int displayMaxChoices;

        public bool confirmSoundEvent;
        public bool cancelSoundEvent;
        public bool selectSoundEvent;

        public MenuMain()
        {
            title = "Main Menu";

            // Higher than the other menus so all seven buttons fit on the screen.
            menuPosition = new Vector2(1280 / 2, 150);

            choiceSelected = -1;
            displayMaxChoices = 8;
            fadeIn = 0;
            choices = new List<string>();
        }

        public void Update(Game1 game, bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown)
        {
            // Rebuilt every frame because the unlock entry is there only in trial mode.
            choices = new List<string>();
            choices.Add("Play Game");
            choices.Add("Stage Select");
            choices.Add("Highscores");
            choices.Add("Game Options");
            choices.Add("Other Games");
            if (game.trialMode)
            {
                choices.Add("Unlock Full Game");
            }
            choices.Add("Exit Game");

            // Fade in by 15 per update while nothing is chosen, fade out once a choice is made.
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

            // Input is ignored until the fade passes 100, so a press carried over from the
            // previous screen is not taken at once.
            if (choiceSelected == -1 && fadeIn > 100)
            {
                if (menuUp)
                {
                    selection--;
                    if (selection < 0)
                    {
                        selection = choices.Count - 1;
                        displayStartChoice = Math.Max(0, choices.Count - displayMaxChoices);
                    }
                    else if (selection < displayStartChoice)
                    {
                        displayStartChoice = selection;
                    }
                    selectSoundEvent = true;
                }
                if (menuDown)
                {
                    selection++;
                    if (selection >= choices.Count)
                    {
                        selection = 0;
                        displayStartChoice = 0;
                    }
                    else if (selection >= displayStartChoice + displayMaxChoices)
                    {
                        displayStartChoice = selection - displayMaxChoices + 1;
                    }
                    selectSoundEvent = true;
                }

                // The list can shrink when trial mode ends.
                selection = Math.Min(selection, choices.Count - 1);

                if (menuConfirm)
                {
                    choiceSelected = selection;
                    confirmSoundEvent = true;
                }
                // Cancel asks whether to exit the game.
                if (menuCancel)
                {
                    choiceSelected = 100;
                    cancelSoundEvent = true;
                }
            }

            // The chosen screen opens only once the fade out has reached zero. Choices are matched
            // by text because the unlock entry moves the exit entry down.
            if (choiceSelected > -1 && fadeIn == 0)
            {
                string choice = "Exit Game";
                if (choiceSelected < choices.Count)
                {
                    choice = choices[choiceSelected];
                }

                if (choice == "Play Game")
                {
                    // UpdateReset resets the level manager, so the level is set after it.
                    game.UpdateReset();
                    game.practiceMode = false;
                    game.levelManager.levelNumber = 1;
                    game.gameState = Game1.GameState.LoadLevel;
                }
                if (choice == "Stage Select")
                {
                    game.gameState = Game1.GameState.StageSelect;
                }
                if (choice == "Highscores")
                {
                    game.gameState = Game1.GameState.Highscores;
                }
                if (choice == "Game Options")
                {
                    game.gameState = Game1.GameState.MenuOptions;
                    game.menuOptions.menuPosition = new Vector2(640, 272);
                }
                if (choice == "Other Games")
                {
                    game.gameState = Game1.GameState.OtherGames;
                }
                // The purchase menu is drawn over this state and this menu fades in again after
                // it closes.
                if (choice == "Unlock Full Game")
                {
                    game.showBuyGame = true;
                }
                if (choice == "Exit Game")
                {
                    game.gameState = Game1.GameState.ExitMenu;
                }

                Reset();
            }
        }

        /// <summary>
        /// Sends the player's best score to the signed-in gamer's friends through the Guide's
        /// compose message screen. Nothing happens with nobody signed in or a guest.
        /// </summary>
        public void TellYourFriends(Game1 game)
        {
            SignedInGamer gamer = game.player.gamer;
            if (gamer == null || gamer.IsGuest)
            {
                return;
            }

            // The local table is in descending order, so the first entry with the player's name
            // is their best; the current score counts if it is higher.
            int bestScore = game.player.score;
            for (int i = 0; i < game.highScoresOffline.playersNames.Count; i++)
            {
                if (game.highScoresOffline.playersNames[i] == game.player.name)
                {
                    bestScore = Math.Max(bestScore, game.highScoresOffline.playersScores[i]);
                    break;
                }
            }

            List<Gamer> recipients = new List<Gamer>();
            FriendCollection friends = gamer.GetFriends();
            for (int i = 0; i < friends.Count; i++)
            {
                recipients.Add(friends[i]);
            }

            string text = "My best score is " + bestScore.ToString() + " points. Think you can beat it?";

            try
            {
                Guide.BeginShowComposeMessage(PlayerIndex.One, text, recipients, ComposeMessageCallback, null);
            }
            catch (GuideAlreadyVisibleException)
            {
                // Another Guide screen is up; the message is not sent.
            }
        }

        private void ComposeMessageCallback(IAsyncResult result)
        {
            Guide.EndShowComposeMessage(result);
        }

        public void Reset()
        {
            displayMenu = false;
            selection = 0;
            choiceSelected = -1;
            displayStartChoice = 0;
            fadeIn = 0;
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont fontLarge, SpriteFont fontVeryLarge, Texture2D buttonImage)
        {
            // Title with a grey drop shadow and a one-pixel black outline.
            Vector2 menuSize = fontVeryLarge.MeasureString(title);
            Vector2 textPosition = menuPosition - new Vector2(menuSize.X / 2, 0);
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 1, textPosition.Y + 1), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 3, textPosition.Y + 3), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X - 1, textPosition.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X, textPosition.Y - 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X, textPosition.Y + 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 1, textPosition.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, textPosition, new Color(255, 255, 255, Math.Min(fadeIn, 255)));

            // Buttons start 90 pixels below the title, 55 pixels apart.
            Vector2 choicePosition = menuPosition - new Vector2(buttonImage.Width * 0.5f, 0) + new Vector2(0, 90);
            for (int i = displayStartChoice; i < displayStartChoice + displayMaxChoices; i++)
            {
                if (choices.Count > i)
                {
                    if (i == selection)
                    {
                        spriteBatch.Draw(buttonImage, choicePosition, null, new Color(255, 255, 255, fadeIn), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(buttonImage, choicePosition, null, new Color(120, 120, 120, fadeIn), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    }

                    Vector2 menuTextSize = fontLarge.MeasureString(choices[i]);
                    Vector2 menuTextPosition = choicePosition + new Vector2(buttonImage.Width * 0.5f, 5) - new Vector2(menuTextSize.X / 2, 0);
                    spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                    menuTextPosition += new Vector2(1, 1);

                    // The selected choice is yellow, the others light grey.
                    if (i == selection)
                        spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                    else
                        spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(211, 211, 211, Math.Min(fadeIn, 255)));

                    choicePosition += new Vector2(0, 55);
                }
            }
        }
    }
}
