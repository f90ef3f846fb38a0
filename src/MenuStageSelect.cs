/*
 * Rebuilds the list of levels on every Update and moves a selection through it with up and down,
 * wrapping at both ends. It also keeps an eight-row window scrolled to the selection, and Draw
 * renders that window. fadeIn is shared by both methods: it sets every alpha in Draw and gates
 * input in Update. Confirming an unlocked level, or cancelling, records choiceSelected, which
 * turns the fade around. Only when fadeIn reaches 0 does Update change the game state and call
 * Reset. The three sound flags are set here but never cleared here.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge2
{
    // Lists the levels so an unlocked one can be played in practice mode.
    public class MenuStageSelect
    {
        public bool displayMenu;
        /// <summary>
        /// Alpha from 0 to 255, moved 15 per Update: from 0 it takes 17 Updates to reach 255, and
        /// input opens on the 7th, when it first passes 100 (105).
        /// </summary>
        public int fadeIn;
        public string title;
        public Vector2 menuPosition;

        // The 0-based index of the level in the level list.
        public int selection;
        public List<string> choices;

        // -1 means no choice has been made yet; 100 marks a cancel.
        public int choiceSelected;
        /// <summary>
        /// Index of the top visible row; rows displayStartChoice to displayStartChoice +
        /// displayMaxChoices - 1 are drawn.
        /// </summary>
        public int displayStartChoice;
        public int displayMaxChoices;

        /// <summary>
        /// Raised on confirm, cancel and move; this class only sets these flags, so they stay true
        /// until something else clears them.
        /// </summary>
        public bool confirmSoundEvent;
        public bool cancelSoundEvent;
        public bool selectSoundEvent;

        public MenuStageSelect()
        {
            title = "Stage Select";

            // Near the top so the eight visible buttons fit on the screen.
            menuPosition = new Vector2(1280 / 2, 75);

            choiceSelected = -1;
            displayMaxChoices = 8;
            fadeIn = 0;
            choices = new List<string>();
        }

        public void Update(Game1 game, bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown)
        {
            // One choice per level, in play order; rebuilt so newly unlocked levels show at once.
            choices = new List<string>();
            // Choice i always matches level i, which the confirm check and Draw's locked colouring
            // rely on.
            for (int i = 0; i < game.levelList.levels.Count; i++)
            {
                if (game.levelList.levels[i].unlocked)
                {
                    choices.Add(game.levelList.levels[i].levelName);
                }
                else
                {
                    choices.Add(game.levelList.levels[i].levelName + " (Locked)");
                }
            }

            // The stage-fail menu sets the selection directly, so the window is moved to keep it
            // in view.
            selection = Math.Max(0, Math.Min(selection, choices.Count - 1));
            // Example: selection 10 with the window at 0 gives displayStartChoice 3, so rows 3 to
            // 10 show. With no levels the clamp above yields 0.
            if (selection < displayStartChoice)
            {
                displayStartChoice = selection;
            }
            else if (selection >= displayStartChoice + displayMaxChoices)
            {
                displayStartChoice = selection - displayMaxChoices + 1;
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

            // Input waits until the fade-in is past 100 and stops once a choice is made, so a
            // later press cannot replace the first choice.
            if (choiceSelected == -1 && fadeIn > 100)
            {
                if (menuUp)
                {
                    selection--;
                    if (selection < 0)
                    {
                        selection = choices.Count - 1;
                        // Wrapping to the end shows the last eight rows: with 12 choices the
                        // window starts at 4, and with fewer than eight it starts at 0.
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
                        // Scrolls just enough to show the new row: moving to 8 from a window at 0
                        // gives 1.
                        displayStartChoice = selection - displayMaxChoices + 1;
                    }
                    selectSoundEvent = true;
                }

                if (menuConfirm)
                {
                    // A locked level cannot be chosen.
                    if (game.levelList.levels[selection].unlocked)
                    {
                        choiceSelected = selection;
                        confirmSoundEvent = true;
                    }
                    else
                    {
                        // Only the sound marks the refusal; choiceSelected stays -1, so the menu
                        // stays open and keeps taking input.
                        cancelSoundEvent = true;
                    }
                }
                if (menuCancel)
                {
                    choiceSelected = 100;
                    cancelSoundEvent = true;
                }
            }

            // The state change waits for the fade-out to finish, which from full alpha is 17
            // Updates after the choice.
            if (choiceSelected > -1 && fadeIn == 0)
            {
                if (choiceSelected == 100)
                {
                    game.gameState = Game1.GameState.MainMenu;
                }
                else
                {
                    // UpdateReset resets the level manager and the menus, so the level number is
                    // kept before it.
                    int levelNumber = choiceSelected + 1;
                    game.UpdateReset();
                    game.practiceMode = true;
                    // Choice indexes start at 0 but level numbers start at 1, so the third row
                    // (index 2) loads level 3.
                    game.levelManager.levelNumber = levelNumber;
                    game.gameState = Game1.GameState.LoadLevel;
                }

                // Clears the choice and puts the selection, window and fade back to their start,
                // so the next visit fades in from the top.
                Reset();
            }
        }

        public void Reset()
        {
            displayMenu = false;
            selection = 0;
            choiceSelected = -1;
            displayStartChoice = 0;
            fadeIn = 0;
        }

        /// <summary>
        /// Uses the choices, selection and window left by the last Update, so no buttons are listed
        /// until Update has built the choices.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont fontLarge, SpriteFont fontVeryLarge, Texture2D buttonImage, LevelList levelList)
        {
            // Title with a grey drop shadow and a one-pixel black outline.
            Vector2 menuSize = fontVeryLarge.MeasureString(title);
            // Centres the title on menuPosition: its left edge sits half its measured width to the
            // left of x 640.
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
            // Walks only the visible window; indices past the last choice are skipped, and the
            // 55-pixel step is taken only for rows that are drawn.
            for (int i = displayStartChoice; i < displayStartChoice + displayMaxChoices; i++)
            {
                if (choices.Count > i)
                {
                    // The selected button is drawn at full brightness and the others are tinted to
                    // about half.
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
                    // The black copy above sits under the coloured copy drawn one pixel down and
                    // to the right, giving the label a dark edge.
                    menuTextPosition += new Vector2(1, 1);

                    // Locked levels are greyed out; otherwise the selected choice is yellow and
                    // the others light grey.
                    if (i < levelList.levels.Count && !levelList.levels[i].unlocked)
                        spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(150, 150, 150, Math.Min(fadeIn, 255)));
                    else if (i == selection)
                        spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                    else
                        spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(211, 211, 211, Math.Min(fadeIn, 255)));

                    choicePosition += new Vector2(0, 55);
                }
            }
        }
    }
}
