/*
 * Runs the options screen: it fades in, lets the player move a highlight, change the sound and
 * music levels and flip the camera flags on the game object, then fades out and returns control.
 * Update does all the work each frame. It rebuilds the choice texts from the current settings and
 * moves fadeIn 15 toward 255 while nothing is chosen, or toward 0 once something is. Only after
 * the fade-out does it leave the menu. Draw only reads what Update and Reset leave, and nothing in
 * this class lowers the sound event flags it raises.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge2
{
    // Sound, music and camera options, opened from the main menu or the pause menu.
    public class MenuOptions
    {
        /// <summary>
        /// Set true on every Update while no choice is made and cleared by Reset; nothing in this
        /// class reads it.
        /// </summary>
        public bool displayMenu;
        /// <summary>
        /// Alpha from 0 to 255 used by Draw and moved 15 per Update, so a full fade-in takes 17
        /// calls and input opens on the seventh, when it first reaches 105.
        /// </summary>
        public int fadeIn;
        public string title;

        // Set by the menu that opens this one.
        public Vector2 menuPosition;
        /// <summary>
        /// Index into choices of the highlighted entry; 0 and 1 are always sound and music, and the
        /// last is always Back.
        /// </summary>
        public int selection;
        public List<string> choices;

        // -1 means no choice has been made yet; 100 marks a cancel.
        public int choiceSelected;
        /// <summary>
        /// First entry drawn, with displayMaxChoices rows shown from there; this menu has at most
        /// six entries against eight rows, so the window stays at 0.
        /// </summary>
        public int displayStartChoice;
        public int displayMaxChoices;

        public bool confirmSoundEvent;
        public bool cancelSoundEvent;
        public bool selectSoundEvent;

        public MenuOptions()
        {
            title = "Game Options";
            // 1280 / 2 is integer division giving 640, the x position the title and buttons are
            // centred on.
            menuPosition = new Vector2(1280 / 2, 272);
            choiceSelected = -1;
            displayMaxChoices = 8;
            fadeIn = 0;
            // Empty until the first Update fills it, so a Draw before that shows only the title.
            choices = new List<string>();
        }

        /// <summary>
        /// Each true input argument acts once per call, and all the state that Draw reads is
        /// changed only here and in Reset.
        /// </summary>
        public void Update(Game1 game, bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown, bool menuLeft, bool menuRight)
        {
            // Rebuilt every frame to show the current values. The camera entries are offered
            // only once finishing the game has unlocked them, so "Back" is always the last entry.
            choices = new List<string>();
            choices.Add("Sound Effects: " + LevelText(game.soundManager.soundLevel));
            choices.Add("Music: " + LevelText(game.soundManager.musicLevel));
            if (game.camera.cameraModesUnlocked)
            {
                choices.Add("Camera Spin: " + OnOffText(game.camera.cameraSpinOption));
                choices.Add("Upside Down: " + OnOffText(game.camera.cameraUpsideDownOption));
                choices.Add("Wireframe: " + OnOffText(game.camera.cameraWireFrame));
            }
            choices.Add("Back");

            // While undecided the menu fades in; once a choice or a cancel is set it fades out,
            // and the exit below waits for 0.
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

            // Input is ignored until the fade passes 100, and again once a choice is made, so a
            // decision cannot change during the fade-out.
            if (choiceSelected == -1 && fadeIn > 100)
            {
                if (menuUp)
                {
                    selection--;
                    if (selection < 0)
                    {
                        // Up from the first entry wraps to the last; with six entries the start is
                        // Max(0, 6 - 8) = 0.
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

                // The list is rebuilt every call, so if it is now shorter than the selection
                // allows, this pulls the index back onto the last entry.
                selection = Math.Min(selection, choices.Count - 1);

                // Left and right step the levels by 10 between 0 (off) and 100.
                int step = 0;
                if (menuLeft)
                {
                    step = -10;
                }
                if (menuRight)
                {
                    // If left and right are both pressed, right wins because it is checked second.
                    step = 10;
                }

                if (selection == 0 && step != 0)
                {
                    // Clamped to 0..100: 95 plus 10 gives 100 and 5 minus 10 gives 0, so a level
                    // off the multiples of 10 reaches an end in one short step.
                    game.soundManager.soundLevel = Math.Max(0, Math.Min(100, game.soundManager.soundLevel + step));
                    selectSoundEvent = true;
                }
                if (selection == 1 && step != 0)
                {
                    game.soundManager.musicLevel = Math.Max(0, Math.Min(100, game.soundManager.musicLevel + step));
                    selectSoundEvent = true;
                }

                // The camera entries toggle with left, right or confirm.
                bool toggle = step != 0 || menuConfirm;
                // Without the unlock, index 2 is Back, so this check keeps a toggle from firing on
                // it.
                if (game.camera.cameraModesUnlocked && toggle)
                {
                    if (selection == 2)
                    {
                        game.camera.cameraSpinOption = !game.camera.cameraSpinOption;
                        confirmSoundEvent = true;
                    }
                    if (selection == 3)
                    {
                        game.camera.cameraUpsideDownOption = !game.camera.cameraUpsideDownOption;
                        confirmSoundEvent = true;
                    }
                    if (selection == 4)
                    {
                        game.camera.cameraWireFrame = !game.camera.cameraWireFrame;
                        confirmSoundEvent = true;
                    }
                }

                // Confirm closes the menu only on Back, the last entry; on the sound and music
                // entries it does nothing.
                if (menuConfirm && selection == choices.Count - 1)
                {
                    choiceSelected = selection;
                    confirmSoundEvent = true;
                }
                // Checked after confirm, so a cancel in the same call overrides it with 100.
                if (menuCancel)
                {
                    choiceSelected = 100;
                    cancelSoundEvent = true;
                }
            }

            // Back or cancel: the options are saved with the player's data and the menu returns
            // to where it was opened from.
            if (choiceSelected > -1 && fadeIn == 0)
            {
                game.saveManager.playerDataSaveRequest = true;

                // Only PausedOptions goes back to the pause menu; any other state this runs in
                // goes to the main menu.
                if (game.gameState == Game1.GameState.PausedOptions)
                {
                    game.gameState = Game1.GameState.GamePaused;
                }
                else
                {
                    game.gameState = Game1.GameState.MainMenu;
                }

                // Clears the selection, scroll, choice and fade, so the next opening starts faded
                // out on the first entry.
                Reset();
            }
        }

        // A level of 0 is shown as "Off".
        private string LevelText(int level)
        {
            if (level == 0)
            {
                return "Off";
            }
            return level.ToString();
        }

        private string OnOffText(bool option)
        {
            if (option)
            {
                return "On";
            }
            return "Off";
        }

        /// <summary>
        /// Leaves the sound flags and choices as they are; choices is rebuilt on the next Update.
        /// </summary>
        public void Reset()
        {
            displayMenu = false;
            selection = 0;
            choiceSelected = -1;
            displayStartChoice = 0;
            fadeIn = 0;
        }

        /// <summary>
        /// Needs a SpriteBatch the caller has already begun; every colour takes its alpha from
        /// fadeIn, so the whole menu fades together.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont fontLarge, SpriteFont fontVeryLarge, Texture2D buttonImage)
        {
            // Title with a grey drop shadow and a one-pixel black outline.
            Vector2 menuSize = fontVeryLarge.MeasureString(title);
            Vector2 textPosition = menuPosition - new Vector2(menuSize.X / 2, 0);
            // The shadow alpha is capped at 200, so it stays fainter than the text at full fade.
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 1, textPosition.Y + 1), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 3, textPosition.Y + 3), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            // Four copies one pixel left, up, down and right form the outline under the white text
            // drawn last.
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X - 1, textPosition.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X, textPosition.Y - 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X, textPosition.Y + 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 1, textPosition.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, textPosition, new Color(255, 255, 255, Math.Min(fadeIn, 255)));

            // Buttons start 90 pixels below the title, 55 pixels apart.
            Vector2 choicePosition = menuPosition - new Vector2(buttonImage.Width * 0.5f, 0) + new Vector2(0, 90);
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
                        spriteBatch.Draw(buttonImage, choicePosition, null, new Color(255, 255, 255, fadeIn), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(buttonImage, choicePosition, null, new Color(120, 120, 120, fadeIn), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    }

                    Vector2 menuTextSize = fontLarge.MeasureString(choices[i]);
                    // Centres the label on the button's width and places it 5 pixels below the
                    // button's top.
                    Vector2 menuTextPosition = choicePosition + new Vector2(buttonImage.Width * 0.5f, 5) - new Vector2(menuTextSize.X / 2, 0);
                    spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                    // The black copy sits one pixel up and left of the coloured one, which gives
                    // the label a shadow.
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
