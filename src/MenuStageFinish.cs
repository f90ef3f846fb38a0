/*
 * Ends a stage. On the first Update after each Reset, it unlocks the next level, or the camera
 * modes after the last one. Outside practice mode it also records the score in the offline table,
 * and in the online table when the player can play online. Every Update rebuilds the choices from
 * practiceMode and whether a next level exists, fades the menu in, takes up, down and confirm once
 * fadeIn exceeds 100, and then fades out. When the fade reaches 0, the chosen text picks one of
 * four exits: the next level with the score kept, the highscores showing the new entry, a practice
 * retry, or stage select. The ranks returned when the scores were added are kept until the
 * highscores exit uses them.
 */
namespace Dodge2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Collections.Generic;

    // Shown once a stage is completed: unlocks the next level, adds the score and offers the next
    // stage.
    public class MenuStageFinish
    {
        /// <summary>
        /// Set true on every Update while no choice is made and cleared by Reset; nothing in this
        /// class reads it.
        /// </summary>
        public bool displayMenu;

        public string title;

        public Vector2 menuPosition;

        public int selection;
        public List<string> choices;

        /// <summary>
        /// -1 while undecided; here only confirm sets it, to the selected index.
        /// </summary>
        public int choiceSelected;

        public int displayStartChoice;

        public int displayMaxChoices;

        /// <summary>
        /// Alpha from 0 to 255, stepped by 15 per Update; input starts when it first passes 100, on
        /// the seventh call.
        /// </summary>
        public int fadeIn;

        public bool scoreAddedLatch;

        /// <summary>
        /// Value returned by the online AddNewScore; it is used as an index into the online table
        /// only after a range and name check.
        /// </summary>
        public int onlineRank;

        /// <summary>
        /// Value returned by the offline AddNewScore, passed as is to the highscores menu as its
        /// selection.
        /// </summary>
        public int offlineRank;

        public bool confirmSoundEvent;
        public bool cancelSoundEvent;
        public bool selectSoundEvent;

        public MenuStageFinish()
        {
            title = "Stage Complete!";
            menuPosition = new Vector2(640, 330);
            choiceSelected = -1;
            displayMaxChoices = 8;
            fadeIn = 0;
            choices = new List<string>();
        }

        public void Update(Game1 game, bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown)
        {
            // The next stage is offered only when there is one; choices are matched by text below.
            choices = new List<string>();
            // Outside practice, with 10 levels and levelNumber 10 only Go To Highscores is
            // offered; at levelNumber 9 Next Stage comes first.
            if (!game.practiceMode)
            {
                if (game.levelManager.levelNumber < game.levelList.levels.Count)
                    choices.Add("Next Stage");
                choices.Add("Go To Highscores");
            }
            else
            {
                choices.Add("Retry Stage");
                choices.Add("Select Another Stage");
            }

            // While undecided the menu fades in; once a choice is set it fades out, and the exit
            // below waits for 0.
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

            // The latch makes this run once per finish; Reset clears it for the next one.
            if (scoreAddedLatch == false)
            {
                // levelNumber is 1-based, so it is also the index of the next level. Finishing the
                // last level unlocks the camera modes instead.
                if (game.levelManager.levelNumber < game.levelList.levels.Count)
                    game.levelList.levels[game.levelManager.levelNumber].unlocked = true;
                else
                    game.camera.cameraModesUnlocked = true;
                // Also requested in practice mode, where the unlock above happens too.
                game.saveManager.playerDataSaveRequest = true;

                // The stage reached is the next one; past the last level it is beyond the level
                // table, which the highscores show as "Completed Game".
                if (!game.practiceMode)
                {
                    // With 10 levels, finishing at levelNumber 4 records stage 5, and finishing at
                    // levelNumber 10 records 11.
                    offlineRank = game.highScoresOffline.AddNewScore(game.player.name, game.player.score, game.levelManager.levelNumber + 1, false);
                    if (game.player.canPlayOnline)
                    {
                        onlineRank = game.highScoresOnline.AddNewScore(game.player.name, game.player.score, game.levelManager.levelNumber + 1, true);
                    }
                    game.saveManager.sharedDataSaveRequest = true;
                }
                scoreAddedLatch = true;
            }

            if (choiceSelected == -1)
            {
                // Input is ignored until the fade passes 100, so a press held from gameplay does
                // not pick a choice at once.
                if (fadeIn > 100)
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
                            displayStartChoice = selection;
                        // With a single choice, up or down wraps back to 0 and plays no select
                        // sound.
                        if (choices.Count > 1)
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
                            displayStartChoice = selection - displayMaxChoices + 1;
                        if (choices.Count > 1)
                            selectSoundEvent = true;
                    }
                    // Pulls the selection onto the last entry if the list rebuilt this call is
                    // shorter.
                    selection = Math.Min(selection, choices.Count - 1);

                    if (menuConfirm)
                    {
                        choiceSelected = selection;
                        confirmSoundEvent = true;
                    }
                }
            }

            if (choiceSelected > -1 && fadeIn == 0)
            {
                // The Min keeps the index inside the list rebuilt this call.
                string choice = choices[Math.Min(choiceSelected, choices.Count - 1)];

                #region next stage
                // These texts must match those added at the top of Update; a choice whose text
                // matches no branch leaves choiceSelected set, so this block would run again on
                // every call.
                if (choice == "Next Stage")
                {
                    // The score is carried on, so the run is not reset.
                    game.levelManager.levelNumber++;
                    game.gameState = Game1.GameState.LoadLevel;

                    // Reset clears the latch, so finishing the next stage adds its score again.
                    Reset();
                    // game.fadeIn and game.fadeInDelay are the game's own fade, separate from this
                    // menu's fadeIn.
                    game.fadeIn = 250;
                    game.fadeInDelay = 0.5f;
                }
                #endregion

                #region go to highscores
                if (choice == "Go To Highscores")
                {
                    game.saveManager.sharedDataSaveRequest = true;
                    game.saveManager.playerDataSaveRequest = true;

                    // UpdateReset resets this menu too, so the ranks are kept before it.
                    int offline = offlineRank;
                    int online = onlineRank;
                    game.UpdateReset();

                    game.gameState = Game1.GameState.Highscores;
                    // Defaults to the local table at the offline rank.
                    game.menuHighscores.localScores = true;
                    game.menuHighscores.scoreSelection = offline;

                    // The online table is shown only if the rank is in range and the name there is
                    // this player's.
                    if (game.player.canPlayOnline && online >= 0 && online < game.highScoresOnline.playersScores.Count && game.highScoresOnline.playersNames[online] == game.player.name)
                    {
                        game.menuHighscores.localScores = false;
                        game.menuHighscores.scoreSelection = online;
                    }
                    // Only ever raises the first shown row: with a start of 0 and a selection of
                    // 12 it becomes 12, so the new entry is the top row.
                    if (game.menuHighscores.scoreDisplayStart < game.menuHighscores.scoreSelection)
                        game.menuHighscores.scoreDisplayStart = game.menuHighscores.scoreSelection;

                    Reset();
                    game.fadeIn = 250;
                    game.fadeInDelay = 0.5f;
                }
                #endregion

                #region retry stage
                if (choice == "Retry Stage")
                {
                    game.saveManager.playerDataSaveRequest = true;
                    game.UpdateReset();

                    // Set after UpdateReset, so the retry runs in practice mode whatever that
                    // reset changed.
                    game.practiceMode = true;
                    game.gameState = Game1.GameState.LoadLevel;

                    Reset();
                    game.fadeIn = 250;
                    game.fadeInDelay = 0.5f;
                }
                #endregion

                #region go back to stage select
                if (choice == "Select Another Stage")
                {
                    game.saveManager.playerDataSaveRequest = true;

                    game.gameState = Game1.GameState.StageSelect;
                    // levelNumber is 1-based, so finishing stage 3 highlights entry 2 in stage
                    // select.
                    game.menuStageSelect.selection = game.levelManager.levelNumber - 1;
                    Reset();
                    game.fadeIn = 250;
                    game.fadeInDelay = 0.5f;
                }
                #endregion
            }
        }

        /// <summary>
        /// Clears the latch and both ranks, so the next finish adds its score afresh with 0 as the
        /// default rank.
        /// </summary>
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

        /// <summary>
        /// Needs a SpriteBatch the caller has already begun; every colour takes its alpha from
        /// fadeIn, so the menu fades as one.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont fontLarge, SpriteFont fontVeryLarge, Texture2D buttonImage)
        {
            // Title with a grey drop shadow and a one-pixel black outline, above the buttons.
            Vector2 titleSize = fontVeryLarge.MeasureString(title);
            Vector2 titlePosition = menuPosition - new Vector2(titleSize.X / 2, 0);
            // The shadow alpha is capped at 200, so it stays fainter than the text at full fade.
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(titlePosition.X + 1, titlePosition.Y + 1), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(titlePosition.X + 3, titlePosition.Y + 3), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            // Four copies one pixel left, up, down and right form the outline under the white text
            // drawn last.
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(titlePosition.X - 1, titlePosition.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(titlePosition.X, titlePosition.Y - 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(titlePosition.X, titlePosition.Y + 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(titlePosition.X + 1, titlePosition.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, titlePosition, new Color(255, 255, 255, Math.Min(fadeIn, 255)));

            Vector2 buttonPosition = menuPosition - new Vector2(buttonImage.Width * 0.5f, 0f) + new Vector2(0f, 90f);
            // Draws at most displayMaxChoices entries from the scroll position and skips indices
            // past the end of the list.
            for (int i = displayStartChoice; i < displayStartChoice + displayMaxChoices; i++)
            {
                if (choices.Count > i)
                {
                    if (i == selection)
                    {
                        // The selected button keeps the texture's own colours; the others are
                        // darkened by a 120 tint.
                        spriteBatch.Draw(buttonImage, buttonPosition, null, new Color(255, 255, 255, fadeIn), 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(buttonImage, buttonPosition, null, new Color(120, 120, 120, fadeIn), 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    }

                    Vector2 textSize = fontLarge.MeasureString(choices[i]);
                    // Centres the label on the button's width, 5 pixels below its top.
                    Vector2 textPosition = buttonPosition + new Vector2(buttonImage.Width * 0.5f, 5) - new Vector2(textSize.X / 2, 0);

                    spriteBatch.DrawString(fontLarge, choices[i], textPosition, new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                    // The black copy sits one pixel up and left of the coloured one, which gives
                    // the label a shadow.
                    textPosition += new Vector2(1, 1);
                    if (i == selection)
                        spriteBatch.DrawString(fontLarge, choices[i], textPosition, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                    else
                        spriteBatch.DrawString(fontLarge, choices[i], textPosition, new Color(211, 211, 211, Math.Min(fadeIn, 255)));

                    // Advanced only for drawn entries, so the visible rows stay 55 pixels apart.
                    buttonPosition += new Vector2(0f, 55);
                }
            }
        }
    }
}
