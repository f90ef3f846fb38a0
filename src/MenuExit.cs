using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Dodge2
{
    // A menu for confirmining whether to quit the game.
    public class MenuExit
    {
        // Display menu boolean.
        public bool displayMenu;

        // Fade in option.
        public int fadeIn;

        // Title of menu.
        public string title;

        // Menu position.
        public Vector2 menuPosition;

        // Focus positions.
        public int selection;

        // List of menu choices.
        public List<string> choices;

        // Choice selected.
        public int choiceSelected;

        // Start menu choices rendering from this value onwards.
        public int displayStartChoice;
        /// <summary>
        /// Size of the scrolling window of visible choices; with only two choices and a window of
        /// 8, displayStartChoice always stays 0.
        /// </summary>
        public int displayMaxChoices;

        // Sound event for confirm sound.
        public bool confirmSoundEvent;

        // Sound event for cancel sound.
        public bool cancelSoundEvent;

        // Sound event for selection sound.
        public bool selectSoundEvent;

        public MenuExit()
        {
            title = "Exit Game?";

            menuPosition = new Vector2(1280 / 2, 272);

            // -1 means no choice has been made yet; 0 and 1 index choices, and 100 marks a cancel.
            choiceSelected = -1;
            displayMaxChoices = 8;
            fadeIn = 0;

            // List of choices.
            choices = new List<string>();
            choices.Add("No, Keep On Playing");
            choices.Add("Yes, I Want To Exit");
        }

        // Update the instructions.
        public void Update(Game1 game, bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown)
        {
            // Fade results in.
            if (choiceSelected == -1)
            {
                // Fading runs 15 alpha steps per update, so a full fade from 0 to 255 takes 17
                // updates.
                fadeIn += 15;

                fadeIn = Math.Min(255, fadeIn);

                displayMenu = true;
            }
            // Fade results out.
            else
            {
                fadeIn -= 15;

                fadeIn = Math.Max(0, fadeIn);
            }

            // Input is ignored until the fade passes 100, which is about 7 updates, so a press
            // carried over from the previous screen is not taken at once.
            if (choiceSelected == -1 && fadeIn > 100)
            {
                // Update selection if we are pressing up or down.
                if (menuUp)
                {
                    selection--;

                    if (selection < 0)
                    {
                        selection = choices.Count - 1;
                        // Wrapping from the top to the last choice also scrolls the window so the
                        // last item is visible.
                        displayStartChoice = Math.Max(0, choices.Count - displayMaxChoices);
                    }

                    // Make sure we have the last menu item on the screen.
                    else if (selection < displayStartChoice)
                    {
                        // Move display windown.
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

                    // Make sure we have the last menu item on the screen.
                    else if (selection >= displayStartChoice + displayMaxChoices)
                    {
                        // Move display windown.
                        displayStartChoice = selection - displayMaxChoices + 1;
                    }

                    selectSoundEvent = true;
                }

                // Guards against selection pointing past the end of the list if choices were
                // changed.
                selection = Math.Min(selection, choices.Count - 1);

                // Update menu option selected.
                if (menuConfirm)
                {
                    choiceSelected = selection;

                    confirmSoundEvent = true;
                }
                // Cancel is checked after confirm, so if both are pressed in the same update the
                // cancel wins.
                if (menuCancel)
                {
                    choiceSelected = 100;

                    cancelSoundEvent = true;
                }
            }

            // The chosen action runs only once the fade out has reached zero, so the menu fully
            // disappears before the game state changes or the game exits.
            if (choiceSelected > -1 && fadeIn == 0)
            {
                // No.
                if (choiceSelected == 0)
                {
                    game.gameState = Game1.GameState.MainMenu;

                    // Reset is required so the next time the menu opens it fades in again instead
                    // of acting on the old choice.
                    Reset();
                }
                // Yes.
                if (choiceSelected == 1)
                {
                    // Exit game.
                    game.Exit();
                }

                // Cancel.
                if (choiceSelected == 100)
                {
                    game.gameState = Game1.GameState.MainMenu;

                    Reset();
                }
            }
        }

        // Reset the menu to first screen.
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
            // Draw outline.
            Vector2 menuSize = fontVeryLarge.MeasureString(title);
            Vector2 textPosition = menuPosition - new Vector2(menuSize.X / 2, 0);

            // Two offset grey copies form a drop shadow and four one-pixel black copies form an
            // outline; the shadow alpha is capped at 200 so it stays lighter than the text.
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 1, textPosition.Y + 1), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 3, textPosition.Y + 3), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X - 1, textPosition.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X, textPosition.Y - 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X, textPosition.Y + 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(fontVeryLarge, title, new Vector2(textPosition.X + 1, textPosition.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));

            spriteBatch.DrawString(fontVeryLarge, title, textPosition, new Color(255, 255, 255, Math.Min(fadeIn, 255)));

            // Draw choice menu. offset menu position by the button position, and height of title so buttons are below it.
            Vector2 choicePosition = menuPosition - new Vector2(buttonImage.Width * 0.5f, 0) + new Vector2(0, 90);

            // Draw menu buttons and text.
            for (int i = displayStartChoice; i < displayStartChoice + displayMaxChoices; i++)
            {
                if (choices.Count > i)
                {
                    // Button chosen draw in white.
                    if (i == selection)
                    {
                        // Buttons use fadeIn directly as alpha, which always stays within 0..255
                        // because Update clamps it.
                        spriteBatch.Draw(buttonImage, choicePosition, null, new Color(255, 255, 255, fadeIn), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    }
                    // Button not chosen, draw in dark grey.
                    else
                    {
                        spriteBatch.Draw(buttonImage, choicePosition, null, new Color(100 + 20, 100 + 20, 100 + 20, fadeIn), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    }

                    // Draw menu text choice.
                    Vector2 menuTextSize = fontLarge.MeasureString(choices[i]);
                    Vector2 menuTextPosition = choicePosition + new Vector2(buttonImage.Width * 0.5f, 5) - new Vector2(menuTextSize.X / 2, 0);

                    // The black copy drawn first, then the coloured copy at +1,+1, gives the text
                    // a one-pixel shadow.
                    spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(0, 0, 0, Math.Min(fadeIn, 255)));
                    menuTextPosition += new Vector2(1, 1);

                    // If chosen, highlight in yellow, if not highlighted shade in light grey.
                    if (i == selection)
                        spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                    else
                        spriteBatch.DrawString(fontLarge, choices[i], menuTextPosition, new Color(211, 211, 211, Math.Min(fadeIn, 255)));

                    // Each visible choice sits 55 pixels below the previous one.
                    choicePosition += new Vector2(0, 55);
                }
            }
        }
    }
}
