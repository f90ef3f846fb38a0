/*
 * Runs the menu shown when a stage ends. Each Update rebuilds the choice list from practice mode
 * and whether the player has a gamer. It fades the menu in and, outside practice mode, records the
 * score once in the offline table, and in the online table when online play is allowed. Once the
 * fade passes 100 it handles up, down and confirm. A confirmed choice starts a fade out, and only
 * when that reaches zero does it switch the game state and call Reset. Draw pages through the
 * choices built by the last Update, using fadeIn as the alpha.
 */
namespace Dodge2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Collections.Generic;

    public class MenuStageFail
    {
        public bool displayMenu;

        public Vector2 menuPosition;

        /// <summary>
        /// Index into choices of the highlighted entry, kept within the list by wrapping and by the
        /// clamp in Update.
        /// </summary>
        public int selection;
        /// <summary>
        /// Null until the first Update, so Draw must not run before Update has been called once.
        /// </summary>
        public List<string> choices;

        /// <summary>
        /// -1 while nothing is confirmed; it also sets the fade direction, in when -1 and out
        /// otherwise.
        /// </summary>
        public int choiceSelected;

        /// <summary>
        /// First choice shown in the scrolling window of at most displayMaxChoices entries.
        /// </summary>
        public int displayStartChoice;

        public int displayMaxChoices;

        /// <summary>
        /// Alpha from 0 to 255, moving 15 per Update, so a full fade takes 17 updates (255 / 15).
        /// </summary>
        public int fadeIn;

        /// <summary>
        /// Keeps the score from being added again on later frames; only Reset clears it.
        /// </summary>
        public bool scoreAddedLatch;

        /// <summary>
        /// Rank returned by AddNewScore, used to preselect the player's entry in the highscores
        /// menu.
        /// </summary>
        public int onlineRank;

        public int offlineRank;

        /// <summary>
        /// Set by Update and never cleared in this class; some other code must read and clear them.
        /// </summary>
        public bool confirmSoundEvent;
        public bool cancelSoundEvent;
        public bool selectSoundEvent;

        public MenuStageFail() { 
            menuPosition = new Vector2(640, 330);
            choiceSelected = -1;
            displayMaxChoices = 8;
            fadeIn = 0;
        }
        
        public void Update(Game1 game, bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown)
        {
            // Rebuilt every frame, so the count can change between frames, for example when the
            // player's gamer becomes null.
            choices = new List<string>();
            if (!game.practiceMode)
            {
                choices.Add("Go To Highscores");
                if (game.player.gamer != null)
                    choices.Add("Send Best Score To Friends");
            }
            else
            {
                choices.Add("Retry Stage");
                choices.Add("Select Another Stage");
            }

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

            // Runs once per showing of this menu, in non-practice mode only.
            if (scoreAddedLatch == false && !game.practiceMode)
            {
                //insert offline score
                offlineRank = game.highScoresOffline.AddNewScore(game.player.name, game.player.score, game.levelManager.levelNumber, false);
                if (game.player.canPlayOnline)
                {
                    onlineRank = game.highScoresOnline.AddNewScore(game.player.name, game.player.score, game.levelManager.levelNumber, true);
                }
                scoreAddedLatch = true;
            }

            if (choiceSelected == -1)
            {
                // Input is ignored until fadeIn exceeds 100, that is from the 7th update on (7 *
                // 15 = 105).
                if (fadeIn > 100)
                {

                    if (menuUp)
                    {
                        selection--;
                        // Wrapping to the last entry also scrolls to the last page: with 10
                        // choices and 8 shown, displayStartChoice becomes 2.
                        if (selection < 0)  
                        {
                            selection = choices.Count - 1;
                            displayStartChoice = Math.Max(0, choices.Count - displayMaxChoices);

                        }
                        else if (selection < displayStartChoice)
                            displayStartChoice = selection;
                        // With only one choice the selection cannot move, so no sound is
                        // requested.
                        if(choices.Count > 1)
                            selectSoundEvent = true;
                    }
                    if (menuDown)
                    {
                        selection++;
                        // Wrapping past the end returns to the first entry and the top of the
                        // window.
                        if (selection >= choices.Count)
                        {
                            selection = 0;
                            displayStartChoice = 0;
                        }
                        else if (selection >= displayStartChoice + displayMaxChoices)
                            displayStartChoice = selection - displayMaxChoices + 1;
                        if (choices.Count > 1)
                            selectSoundEvent = true;
                    }
                    // Clamps the selection when the list has shrunk since the last frame, for
                    // example from two choices to one.
                    selection = Math.Min(selection, choices.Count - 1);

                   
                    if (menuConfirm)
                    {
                        choiceSelected = selection;
                        confirmSoundEvent = true;
                    }

                    
                }
            }

            // The chosen action runs only after the fade out has finished.
            if (choiceSelected > -1 && fadeIn == 0)
            {
                if (!game.practiceMode)
                {
                    #region go to highscores
                    if (choiceSelected == 0)
                    {
                        game.saveManager.sharedDataSaveRequest = true;
                        game.saveManager.playerDataSaveRequest = true;
                        game.UpdateReset();

                        game.gameState = Game1.GameState.Highscores;
                        game.menuHighscores.localScores = true;
                        game.menuHighscores.scoreSelection = offlineRank;

                        // The online list is chosen only when the rank is in range and the name
                        // stored at that rank is the player's.
                        if (game.player.canPlayOnline && onlineRank >= 0 && onlineRank < game.highScoresOnline.playersScores.Count && game.highScoresOnline.playersNames[onlineRank] == game.player.name)
                        {
                            game.menuHighscores.localScores = false;
                            game.menuHighscores.scoreSelection = onlineRank;
                        }
                        // Moves the display start forward so it is never below the selected score.
                        if (game.menuHighscores.scoreDisplayStart < game.menuHighscores.scoreSelection)
                            game.menuHighscores.scoreDisplayStart = game.menuHighscores.scoreSelection;

                        // Reset clears the latch so the next failed stage records its own score.
                        Reset();
                        game.fadeIn = 250;
                        game.fadeInDelay = 0.5f;
                    }
                    #endregion

                    #region tell friends
                    if (choiceSelected == 1)
                    {
                        // Resetting to -1 makes the menu fade back in and stay open after the
                        // friends action.
                        game.menuMain.TellYourFriends(game);
                        choiceSelected = -1;
                        //set this to -1
                        //so the menu transitions properly
                        return;
                    }
                    #endregion
                }
                else
                {
                    //the player is in practice mode
                    #region retry stage
                    if (choiceSelected == 0)
                    {
                        game.saveManager.playerDataSaveRequest = true;
                        // The game is reset while practiceMode is set again right after, so the
                        // stage loads again in practice.
                        game.UpdateReset();

                        //practice mode allows us to retry the stage
                        game.practiceMode = true;
                        game.gameState = Game1.GameState.LoadLevel;

                        Reset();
                        game.fadeIn = 250;
                        game.fadeInDelay = 0.5f;
                    }
                    #endregion

                    #region go back to stage select
                    if (choiceSelected == 1)
                    {
                        game.saveManager.playerDataSaveRequest = true;

                        game.gameState = Game1.GameState.StageSelect;
                        // Stage select uses levelNumber minus one, so level 3 selects entry 2.
                        game.menuStageSelect.selection = game.levelManager.levelNumber - 1;
                        Reset();
                        game.fadeIn = 250;
                        game.fadeInDelay = 0.5f;
                    }
                    #endregion
                }
            }
        }


        public void Reset()
        {
            displayMenu = false;
            selection = 0;
            choiceSelected = -1;
            displayStartChoice = 0;
            fadeIn = 0;
            scoreAddedLatch = false;
            onlineRank = 0;
            offlineRank = 0;
        } 

        public void Draw(SpriteBatch spriteBatch, SpriteFont fontLarge, SpriteFont fontVeryLarge, Texture2D buttonImage)
        {
            // Centres the buttons on menuPosition, with the first one 90 pixels lower, at (640 -
            // width / 2, 420) by default.
            Vector2 buttonPosition = menuPosition - new Vector2(buttonImage.Width * 0.5f, 0f) + new Vector2(0f, 90f);
            // Draws only the visible window; the Count check stops at the end of a short list.
            for (int i = displayStartChoice; i < displayStartChoice + displayMaxChoices; i++)
            {
                if (choices.Count > i)
                {
                    if (i == selection)
                    {
                        // The selected button is drawn at full brightness and the others in grey,
                        // all with the fade alpha.
                        spriteBatch.Draw(buttonImage, buttonPosition, null, new Color(255, 255, 255, fadeIn), 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        //draw dull version of buttonImage
                        spriteBatch.Draw(buttonImage, buttonPosition, null, new Color(120, 120, 120, fadeIn), 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    }

                    Vector2 textSize = fontLarge.MeasureString(choices[i]);
                    // Centres the text horizontally on the button, 5 pixels below its top.
                    Vector2 textPosition = buttonPosition + new Vector2(buttonImage.Width * 0.5f, 5) - new Vector2(textSize.X / 2, 0);
       
                    //first draw the black versions
                    spriteBatch.DrawString(fontLarge, choices[i], textPosition, new Color(0, 0, 0, Math.Min(fadeIn, 255)));

                    //now draw the text, colored
                    textPosition += new Vector2(1, 1);
                    // The coloured text is drawn one pixel right and down from the black copy, so
                    // the black shows as a shadow; yellow marks the selection.
                    if (i == selection)
                        spriteBatch.DrawString(fontLarge, choices[i], textPosition, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                    else
                        spriteBatch.DrawString(fontLarge, choices[i], textPosition, new Color(211, 211, 211, Math.Min(fadeIn, 255)));

                    // Each following button is placed 55 pixels lower.
                    buttonPosition += new Vector2(0f, 55);
                } 
            }
        }
    }
}
