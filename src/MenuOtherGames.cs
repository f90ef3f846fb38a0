/*
 * Runs an "Other Games" screen that fades in, lets the player step through a fixed list of games
 * with left and right, and fades out back to the main menu on cancel. The constructor fills two
 * parallel lists, titles in choices and description lines in gameDescriptions, where index i of
 * each belongs to the same game. Update moves the fade counters, the selection and the thumbnail
 * window. Draw reads that state to render a large box-art picture, a description panel and a strip
 * of small thumbnails. Reset puts the state back so the screen starts fresh on its next entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge2
{
    /// <summary>
    /// The texture fields and boxArtPictures are never loaded here, so they must be set before
    /// Draw. boxArtPictures needs at least one entry per choice, in the same order.
    /// </summary>
    public class MenuOtherGames
    {

        #region Variable Definitions

        //normal menu variables
        public bool displayMenu;
        public string title;
        public Vector2 menuPosition;
        /// <summary>
        /// Index into choices, boxArtPictures and gameDescriptions for the highlighted game.
        /// </summary>
        public int selection;
        public List<String> choices;
        /// <summary>
        /// -1 while the player is browsing; 100 once cancel is pressed and the screen is fading
        /// out.
        /// </summary>
        public int choiceSelected;
        /// <summary>
        /// First thumbnail index shown in the strip; the strip shows at most displayMaxChoices from
        /// here.
        /// </summary>
        public int displayStartChoice;
        public int displayMaxChoices;
        /// <summary>
        /// Alpha for the whole screen, kept within 0 to 255 by Update.
        /// </summary>
        public int fadeIn;

        public List<Texture2D> boxArtPictures = new List<Texture2D>();
	    public List<List<String>> gameDescriptions = new List<List<String>>();
        public Texture2D gameDescriptionBox;
        public Texture2D pictureFrame;
        public Texture2D pictureShadow;
        public Texture2D selector;
        /// <summary>
        /// Alpha for the parts tied to the selected game; it drops to 0 on every selection change
        /// so the new game's picture fades in.
        /// </summary>
        public int pictureFadeIn;

        //sound updates
        public bool confirmSoundEvent;
        public bool cancelSoundEvent;
        public bool selectSoundEvent;

        #endregion

        #region Constructor
        public MenuOtherGames()
        {
            title = "Other Games";
            menuPosition = new Vector2(1280f / 2f, 75f);
            choiceSelected = -1;
            displayMaxChoices = 8;

            fadeIn = 0;

            // Each choices.Add is followed by its matching gameDescriptions.Add, which keeps the
            // two lists index-aligned.
            choices = new List<string>();
            choices.Add("Avatar Adventurers Online");
	        List<String> avatarAdventurersDescription = new List<String>();  
		    avatarAdventurersDescription.Add("Avatar Adventurers is a multiplayer");    
		    avatarAdventurersDescription.Add("online RPG. Develop your avatar by");   
		    avatarAdventurersDescription.Add("levelling your character and obtaining");   
		    avatarAdventurersDescription.Add("new equipment. Battle formidable");   
		    avatarAdventurersDescription.Add("beasts, complete quests and take on");   
		    avatarAdventurersDescription.Add("missions across three vast continents.");    
		    avatarAdventurersDescription.Add("Communicate with fellow adventures,");    
		    avatarAdventurersDescription.Add("form experience parties and trade items.");   
		    avatarAdventurersDescription.Add("Join the online adventure today!");           
	        gameDescriptions.Add(avatarAdventurersDescription);

            choices.Add("Impossibly Dodgeable");
	        List<String> dodge2Description = new List<String>();  
		    dodge2Description.Add("A vast mass of obstacles are between");
		    dodge2Description.Add("you and the finish line. Can you dodge");
		    dodge2Description.Add("the impossible and make your way to");
		    dodge2Description.Add("outer space? Supports Multiplayer,");
		    dodge2Description.Add("XBox Live & System Link Co-Op action.");
	        gameDescriptions.Add(dodge2Description);
	

            choices.Add("Angry Brainless Bovines");
	        List<String> dodge2CowDescription = new List<String>();
		    dodge2CowDescription.Add("Out run the Bovines and take back");
		    dodge2CowDescription.Add("your Milk! Supports Multiplayer,");
		    dodge2CowDescription.Add("XBox Live & System Link Co-Op action.");
	        gameDescriptions.Add(dodge2CowDescription);

            choices.Add("RC Helicopter Sim");
	        List<String> rcHelicopterDescription = new List<String>();  
		    rcHelicopterDescription.Add("Take on the challenge and become a");
		    rcHelicopterDescription.Add("master of remote control Helicopter");
		    rcHelicopterDescription.Add("flying!");
	        gameDescriptions.Add(rcHelicopterDescription);


            choices.Add("Shake!");
	        List<String> colaCanDescription = new List<String>();  
		    colaCanDescription.Add("Just bash the buttons & spin the ");
		    colaCanDescription.Add("sticks and send your Cola Can");
		    colaCanDescription.Add("through the stratosphere.");
	        gameDescriptions.Add(colaCanDescription);
        }
        #endregion


        #region Update
        public void Update(Game1 game, bool menuConfirm, bool menuCancel, bool menuLeft, bool menuRight)
        {
            // At 15 per update, both alphas climb from 0 to 255 in 17 updates, and fall back to 0
            // in 17 updates once leaving.
            if (choiceSelected == -1)
            {
                fadeIn += 15;
                fadeIn = Math.Min(255, fadeIn);

                pictureFadeIn += 15;
                pictureFadeIn = Math.Min(255, pictureFadeIn);

                displayMenu = true;
            }
            else
            {
                fadeIn -= 15;
                fadeIn = Math.Max(0, fadeIn);

                pictureFadeIn -= 15;
                pictureFadeIn = Math.Max(0, pictureFadeIn);
            }

            // Input is ignored until fadeIn passes 100, which takes 7 updates (7 × 15 = 105), and
            // ignored entirely while fading out.
            if (choiceSelected == -1 && fadeIn > 100)
            {
                if (menuLeft == true)
                {
                    selection--;
                    // Wrapping to the last game moves the window so that game is visible. With 5
                    // choices and a window of 8, the start is max(0, 5 − 8) = 0.
                    if (selection < 0) //if less than the 0, wrap to the end of the list.
                    {
                        selection = choices.Count - 1;
                        displayStartChoice = Math.Max(0, choices.Count - displayMaxChoices);
                    }
                    else if (selection < displayStartChoice)
                    {
                        displayStartChoice = selection;
                    }
                    pictureFadeIn = 0;
                    selectSoundEvent = true;

                }
                if (menuRight == true)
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
                    pictureFadeIn = 0;
                    selectSoundEvent = true;

                }

                selection = Math.Min(selection, choices.Count - 1); //never let it go beyond the last value.

                if (menuCancel == true)
                {
                    // 100 is only a marker for "leave to the main menu"; it is the sole value
                    // acted on below.
                    choiceSelected = 100;//just set the other value
                    cancelSoundEvent = true;
                }
            }

            // The state changes only after the fade-out reaches 0, so the screen is fully hidden
            // before control returns.
            if (choiceSelected > -1 && fadeIn == 0)
            {
                if (choiceSelected == 100)
                {
                    game.gameState = Game1.GameState.MainMenu;
                    Reset();
                }
            }
        }
        #endregion

        #region Draw
        /// <summary>
        /// Restores the browsing state. Texture, list and sound-flag fields are left untouched.
        /// </summary>
        public void Reset()
        {
            displayMenu = false;
            selection = 0;
            choiceSelected = -1;
            displayStartChoice = 0;
            fadeIn = 0;
            pictureFadeIn = 0;
        }

        //draws contents
        public void Draw(SpriteBatch spriteBatch, SpriteFont fontRegular, SpriteFont fontLarge, SpriteFont fontVeryLarge, Texture2D buttonImage)
        {
            //draw title
            Vector2 titleSize = fontVeryLarge.MeasureString(title);
            // Centres the title horizontally on menuPosition, which is 640, half of a 1280-wide
            // screen.
            Vector2 titlePoint = menuPosition - new Vector2(titleSize.X / 2, 0);
            DrawLinedShadowText(spriteBatch, fontVeryLarge, title, titlePoint, new Color(255, 255, 255, Math.Min(fadeIn, 255)));

            String headerString = "Looking For More Fun Games?\n         Give These A Try!";
            Vector2 headerSize = fontLarge.MeasureString(headerString);
            Vector2 headerPoint = menuPosition + new Vector2(-(headerSize.X / 2), 80);
            DrawLinedShadowText(spriteBatch, fontLarge, headerString, headerPoint, new Color(255, 255, 0, Math.Min(fadeIn, 255)));


            Vector2 pictureLocation = new Vector2(260, 250);
            Color pictureColor = new Color(255, 255, 255, pictureFadeIn);

            // The shadow's alpha is capped at 50 and reaches only 255 / 6 = 42 at full fade, so it
            // stays faint.
            spriteBatch.Draw(pictureShadow, pictureLocation + new Vector2(6, 6), null, new Color(50, 50, 50, Math.Min(50, pictureFadeIn / 6)), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(pictureFrame, pictureLocation - new Vector2(3, 3), null, pictureColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            // The frame is drawn 3 pixels up and left of the picture, leaving a 3-pixel border if
            // the frame texture is 6 pixels larger.
            spriteBatch.Draw(boxArtPictures[selection], pictureLocation, null, pictureColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);


            Vector2 descriptionBoxPosition = pictureLocation + new Vector2(pictureFrame.Width + 35, 0);
            spriteBatch.Draw(gameDescriptionBox, descriptionBoxPosition, null, new Color(255, 255, 255, Math.Min(fadeIn, 255)), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            // The title sits at the top of the centred description block, and its Y offset shrinks
            // as the line count grows. For 5 lines, (254 − 125) / 2 = 64 with integer division.
            Vector2 gameTitlePosition = pictureLocation + new Vector2(pictureFrame.Width + 270, (254 - gameDescriptions[selection].Count * 25) / 2) - new Vector2(fontLarge.MeasureString(choices[selection]).X / 2, 0);
            DrawLinedShadowText(spriteBatch, fontLarge, choices[selection], gameTitlePosition, new Color(255, 255, 255, Math.Min(pictureFadeIn, 255)));
            // Moves the start point to the panel's centre column, then down so the lines are
            // vertically centred. For 9 lines, (324 − 225) / 2 = 49.
            descriptionBoxPosition += new Vector2(235, (324 - gameDescriptions[selection].Count * 25) / 2);

            for (int i = 0; i < gameDescriptions[selection].Count; i++)
            {
                Vector2 lineSize = fontRegular.MeasureString(gameDescriptions[selection][i]);
                // Subtracts half of each line's width so every line is centred on the same X.
                Vector2 linePosition = descriptionBoxPosition - new Vector2(lineSize.X / 2, 0);
                DrawLinedText(spriteBatch, fontRegular, gameDescriptions[selection][i], linePosition, new Color(255, 255, 0, Math.Min(pictureFadeIn, 255)));
                descriptionBoxPosition += new Vector2(0f, 25f);
            }

            //now draw the normal game picture options
            Vector2 gamePanel = new Vector2(1280 / 2, 580) - new Vector2((choices.Count * pictureFrame.Width / 5 + (choices.Count - 1) * 15) / 2, 0);
            for (int i = displayStartChoice; i < displayStartChoice + displayMaxChoices; i++)
            {
                // Stops drawing when the window runs past the end of the list. With 5 choices and
                // a window of 8, only indices 0 to 4 are drawn.
                if (choices.Count > i)
                {
                    if (i == selection)
                    {
                        // The selector is drawn 2 pixels up and left of the thumbnail, and its
                        // alpha follows pictureFadeIn, so it re-fades on each move.
                        spriteBatch.Draw(selector, gamePanel - new Vector2(2, 2), null, new Color(255, 255, 0, pictureFadeIn), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(boxArtPictures[i], gamePanel, null, new Color(255, 255, 255, fadeIn), 0f, Vector2.Zero, .2f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        // Unselected thumbnails are tinted dark grey so the selected one stands
                        // out.
                        spriteBatch.Draw(boxArtPictures[i], gamePanel, null, new Color(80, 80, 80, fadeIn), 0f, Vector2.Zero, .2f, SpriteEffects.None, 0f);
                    }

                    // The step matches the slot width used to centre the strip, which keeps the
                    // last thumbnail inside the computed width.
                    gamePanel += new Vector2(pictureFrame.Width / 5 + 15, 0);
                }
            }
        }

        /// <summary>
        /// Draws two soft grey shadows at +1 and +3, then four 1-pixel black copies that form an
        /// outline, then the text itself. The shadow and outline alphas follow this menu's fadeIn,
        /// not the alpha in color.
        /// </summary>
        public void DrawLinedShadowText(SpriteBatch spriteBatch, SpriteFont font, String output, Vector2 position, Color color)
        {
            spriteBatch.DrawString(font, output, new Vector2(position.X + 1, position.Y + 1), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(font, output, new Vector2(position.X + 3, position.Y + 3), new Color(50, 50, 50, Math.Min(fadeIn, 200)));
            spriteBatch.DrawString(font, output, new Vector2(position.X - 1, position.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(font, output, new Vector2(position.X, position.Y - 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(font, output, new Vector2(position.X, position.Y + 1), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(font, output, new Vector2(position.X + 1, position.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(font, output, new Vector2(position.X, position.Y), color);
        }
        
        /// <summary>
        /// Draws a black copy at the given position and the coloured text 1 pixel down and right,
        /// so the black copy shows as an edge up and to the left.
        /// </summary>
        public void DrawLinedText(SpriteBatch spriteBatch, SpriteFont font, String output, Vector2 position, Color color)
        {
            spriteBatch.DrawString(font, output, new Vector2(position.X, position.Y), new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            spriteBatch.DrawString(font, output, new Vector2(position.X + 1, position.Y + 1), color);
        }
        #endregion
    }
}
