/*
 * Runs the high-score screen. Each Update call rebuilds the row of choice buttons, steps a fade
 * counter, reads menu input, and copies a window of at most scoreDisplayMax rows from either the
 * online or the offline score table on game into parallel display lists that Draw renders. Left
 * and right move between buttons, and up and down scroll the score rows; both wrap at the ends. A
 * picked choice acts at once, but cancelling waits for fadeIn to reach zero before it returns game
 * to the main menu and calls Reset. Draw uses choices and the lists built by Update, so Update has
 * to run before the first Draw.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dodge2
{
    public class MenuHighscores
    {
        public bool displayMenu = false;
        public string title = "";
        public Vector2 menuPosition = new Vector2(640, 75);
        /// <summary>
        /// Index of the highlighted choice button; displayStartChoice is the first of at most
        /// displayMaxChoices buttons that Draw shows.
        /// </summary>
        public int selection = 0;
        public List<string> choices = null;
        /// <summary>
        /// -1 means nothing is pending, 0 up to the choice count is a confirmed button index, and
        /// 100 means the screen was cancelled and is fading out.
        /// </summary>
        public int choiceSelected = -1;
        public int displayStartChoice = 0;
        public int displayMaxChoices = 8;
        /// <summary>
        /// Alpha values from 0 to 255. fadeIn drives the box, column headings and text outlines.
        /// scoreFadeIn drives the title, rows, arrows and buttons, and is zeroed on its own when
        /// the table is switched, so only those parts fade in again.
        /// </summary>
        public int fadeIn = 0;
        public Texture2D highscoreBox = null;
        /// <summary>
        /// Parallel lists that Update refills on every call to exactly scoreDisplayMax entries; a
        /// rank of 0 marks an empty row that Draw skips.
        /// </summary>
        public List<int> ranksDisplayed = new List<int>();
        public List<string> namesDisplayed = new List<string>();
        public List<int> scoresDisplayed = new List<int>();
        public List<int> stagesDisplayed = new List<int>();
        /// <summary>
        /// scoreSelection is an absolute index into the current table, and scoreDisplayStart is the
        /// table index shown in the top row.
        /// </summary>
        public int scoreSelection = 0;
        public int scoreDisplayStart = 0;
        public int scoreDisplayMax = 10;
        public int scoreFadeIn = 0;
        public bool localScores = false;
        public bool myScoreExists = false;
        /// <summary>
        /// Once true, UpdateFriends is not called again until Reset clears it, so friendsNames and
        /// myScoreExists stay cached.
        /// </summary>
        public bool friendsUpdated = false;
        public List<string> friendsNames = new List<string>();
        /// <summary>
        /// Index into friendsNames of the friend the next friend search will look for.
        /// </summary>
        public int friendNo = 0;
        public bool scrollRequired = false;
        public Texture2D scrollUpImage = null;
        public Texture2D scrollDownImage = null;
        /// <summary>
        /// This class only ever sets these flags to true, and Reset leaves them unchanged.
        /// </summary>
        public bool confirmSoundEvent = false;
        public bool cancelSoundEvent = false;
        public bool selectSoundEvent = false;

        public void Update(Game1 game, bool menuConfirm, bool menuCancel, bool menuUp, bool menuDown, bool menuLeft, bool menuRight)
        {
            if (!friendsUpdated) UpdateFriends(game);

            if (!localScores) title = "Global Highscores";
            else title = "Local Highscores";

            // Rebuilt on every call, so the buttons follow trial mode, the cached friends and
            // myScoreExists. The labels are also compared as strings further down, so renaming one
            // here means changing the matching test as well.
            choices = new List<string>();
            if (!localScores) 
            { 
                choices.Add("Switch To Local");
                // Also needs more than one online entry, so the button is hidden when the player's
                // score is the only one.
                if (myScoreExists && game.highScoresOnline.playersScores.Count > 1 && !game.trialMode)
                {
                    choices.Add("Find My Score");
                }
                if (friendsNames.Count > 0 && !game.trialMode)
                {
                    // After the first friend search friendNo is above 0, so the label reads "Find
                    // Next Friend" until the cycle wraps back to 0.
                    if (friendNo == 0) choices.Add("Find Friend's Score");
                    else choices.Add("Find Next Friend");
                }
            }
            else
            {
                choices.Add("Switch To Global");
            }

            // Any value below 100, including -1, fades in by 15 per call: from 0 it reaches 255 on
            // the 17th call. Cancelling (100) fades both values back down by the same step.
            if (choiceSelected < 100)
            { 
                fadeIn += 15; 
                fadeIn = Math.Min(255, fadeIn);
                scoreFadeIn += 15;
                scoreFadeIn = Math.Min(255, scoreFadeIn);
                displayMenu = true; 
            }
            else
            { 
                fadeIn -= 15; 
                fadeIn = Math.Max(0, fadeIn);
                scoreFadeIn -= 15;
                scoreFadeIn = Math.Max(0, scoreFadeIn);
            }

            // Input is ignored until fadeIn passes 100, which from 0 is the 7th call (105), and
            // while a choice is still pending.
            if (choiceSelected == -1 && fadeIn > 100)
            {
                // Control scrolling.
                if (menuLeft)
                {
                    selection--;
                    if (selection < 0)
                    {
                        selection = choices.Count - 1;
                        // Wrapping from the first button to the last also scrolls the visible
                        // window so that the last button is shown.
                        displayStartChoice = Math.Max(0, choices.Count - displayMaxChoices);
                    }
                    else if (selection < displayStartChoice)
                    {
                        displayStartChoice = selection;
                    }
                    if (choices.Count > 1) { selectSoundEvent = true; }
                }
                if (menuRight)
                {
                    selection++;
                    if (selection >= choices.Count) 
                    { 
                        selection = 0;
                        displayStartChoice = 0;
                    }
                    else if (selection >= displayStartChoice + displayMaxChoices)
                    {
                        // Keeps the new selection on the last visible slot; with displayMaxChoices
                        // 8 and selection 8, the window starts at 1.
                        displayStartChoice = selection - displayMaxChoices + 1;
                    }
                    if (choices.Count > 1) { selectSoundEvent = true; }
                }
                // Keeps selection valid when choices shrinks between calls, for example when a
                // button is dropped because trial mode turned on.
                selection = Math.Min(selection, choices.Count - 1);

                // Control menu selection.
                if (menuConfirm) 
                { 
                    choiceSelected = selection;
                    confirmSoundEvent = true;
                }
                if (menuCancel)
                {
                    // Checked after confirm, so when both are pressed in one call, cancel wins.
                    choiceSelected = 100;
                    cancelSoundEvent = true;
                }
            }

            // Convert menu selections into results after fade-out.
            if (choiceSelected > -1 && (choiceSelected < 100 || fadeIn == 0))
            {
                // Index 0 is always the local/global switch. The switch zeroes the score scroll
                // and scoreFadeIn, and resets choiceSelected to -1, which also skips the label
                // checks below.
                if (choiceSelected == 0) 
                { 
                    localScores = !localScores;
                    scoreSelection = 0;
                    scoreDisplayStart = 0;
                    scoreFadeIn = 0;
                    choiceSelected = -1;
                }
                if (choiceSelected >= 0 && choiceSelected < choices.Count)
                {
                    // choices was rebuilt earlier in this call, so the stored index is matched
                    // against the current labels.
                    if (choices[choiceSelected] == "Find My Score")
                    {
                        for (int i = 0; i < game.highScoresOnline.playersNames.Count; i++)
                        {
                            if (game.player.name == game.highScoresOnline.playersNames[i])
                            {
                                // Every matching name overwrites the selection, so the last match
                                // in the table wins. The window moves only when the match is off
                                // screen.
                                scoreSelection = i;
                                if (scoreSelection < scoreDisplayStart || scoreSelection >= scoreDisplayStart + scoreDisplayMax)
                                {
                                    // Puts the match in the top row but stops at the end of the
                                    // table: with 50 scores, a window of 10 and a match at 47, the
                                    // start is min(40, 47) = 40.
                                    scoreDisplayStart = Math.Max(0, Math.Min(game.highScoresOnline.playersScores.Count - scoreDisplayMax, i));
                                }
                            }
                        }
                    }
                    if (choices[choiceSelected] == "Find Friend's Score" || choices[choiceSelected] == "Find Next Friend")
                    {
                        // A friend that is no longer in the table leaves the selection unchanged,
                        // but the cycle still moves on.
                        if (friendNo < friendsNames.Count)
                        {
                            for (int i = 0; i < game.highScoresOnline.playersNames.Count; i++)
                            {
                                if (friendsNames[friendNo] == game.highScoresOnline.playersNames[i])
                                {
                                    scoreSelection = i;
                                    if (scoreSelection < scoreDisplayStart || scoreSelection >= scoreDisplayStart + scoreDisplayMax)
                                    {
                                        scoreDisplayStart = Math.Max(0, Math.Min(game.highScoresOnline.playersScores.Count - scoreDisplayMax, i));
                                    }
                                }
                            }
                        }
                        // Moves to the next friend and wraps to 0 after the last, so repeated
                        // presses cycle through every friend in leaderboard order.
                        friendNo++;
                        if (friendNo >= friendsNames.Count) friendNo = 0;
                    }
                    // Clears the pending choice so that it acts only once.
                    choiceSelected = -1;
                }
                if (choiceSelected == 100) 
                { 
                    // Reached only once fadeIn has hit 0, because values below 100 are handled as
                    // soon as they are confirmed.
                    game.gameState = Game1.GameState.MainMenu;
                    Reset();
                }
            }

            // Control score selection.
            if (fadeIn > 100)
            {
                // Scrolling uses the size of whichever table is shown.
                int dataCount = game.highScoresOnline.playersScores.Count;
                if (localScores) dataCount = game.highScoresOffline.playersScores.Count;
                if (menuUp)
                {
                    scoreSelection--;
                    if (scoreSelection < 0)
                    {
                        scoreSelection = dataCount - 1;
                        // Wrapping up from the first row selects the last entry and shows the
                        // final full window: 50 entries with a window of 10 start at 40.
                        scoreDisplayStart = Math.Max(0, dataCount - scoreDisplayMax);
                    }
                    else if (scoreSelection < scoreDisplayStart)
                    {
                        scoreDisplayStart = scoreSelection;
                    }
                    if (dataCount > 1) { selectSoundEvent = true; }
                }
                if (menuDown)
                {
                    scoreSelection++;
                    if (scoreSelection >= dataCount)
                    {
                        scoreSelection = 0;
                        scoreDisplayStart = 0;
                    }
                    else if (scoreSelection >= scoreDisplayStart + scoreDisplayMax)
                    {
                        scoreDisplayStart = scoreSelection - scoreDisplayMax + 1;
                    }
                    if (dataCount > 1) { selectSoundEvent = true; }
                }
                // Clamps the selection and window for tables of any size. For an empty table,
                // min(sel, -1) is -1 and the outer max gives 0; the start clamps to -10 and then
                // to 0.
                scoreSelection = Math.Max(0, Math.Min(scoreSelection, dataCount - 1));
                if (scoreDisplayStart > dataCount - scoreDisplayMax) scoreDisplayStart = dataCount - scoreDisplayMax;
                scoreDisplayStart = Math.Max(0, scoreDisplayStart);
            }

            // Update data.
            ranksDisplayed = new List<int>();
            namesDisplayed = new List<string>();
            scoresDisplayed = new List<int>();
            stagesDisplayed = new List<int>();
            // Pads every list to the window size so that Draw can index any row; slots with no
            // entry keep rank 0.
            for (int i = 0; i < scoreDisplayMax; i++)
            {
                ranksDisplayed.Add(0);
                namesDisplayed.Add("");
                scoresDisplayed.Add(0);
                stagesDisplayed.Add(0);
            }
            int j = 0;
            // j counts the rows actually filled, so the real entries sit together at the start.
            // Ranks are 1-based: table index 40 is shown as rank 41.
            for (int i = scoreDisplayStart; i < scoreDisplayStart + scoreDisplayMax; i++)
            {
                if (!localScores)
                {
                    if (i < game.highScoresOnline.playersScores.Count)
                    {
                        ranksDisplayed[j] = i + 1;
                        namesDisplayed[j] = game.highScoresOnline.playersNames[i];
                        scoresDisplayed[j] = game.highScoresOnline.playersScores[i];
                        stagesDisplayed[j] = game.highScoresOnline.playersStages[i];
                        j++;
                    }
                }
                else
                {
                    if (i < game.highScoresOffline.playersScores.Count)
                    {
                        ranksDisplayed[j] = i + 1;
                        namesDisplayed[j] = game.highScoresOffline.playersNames[i];
                        scoresDisplayed[j] = game.highScoresOffline.playersScores[i];
                        stagesDisplayed[j] = game.highScoresOffline.playersStages[i];
                        j++;
                    }
                }
            }

            // Scrolling required?
            scrollRequired = false;
            // Arrows are shown only when the current table has more entries than fit in the
            // window.
            if (!localScores) { if (game.highScoresOnline.playersScores.Count > scoreDisplayMax) scrollRequired = true; }
            else { if (game.highScoresOffline.playersScores.Count > scoreDisplayMax) scrollRequired = true; }
        }

        /// <summary>
        /// Collects the gamertags of the local user's friends, then keeps those that appear in the
        /// online table and checks whether the player's own name is there.
        /// </summary>
        public void UpdateFriends(Game1 game)
        {
            // Get local user's friend list.
            List<string> allFriendsNames = new List<string>();
            // Any exception from the friend query is swallowed, leaving the friend list empty;
            // then no friend button is offered.
            try
            {
                // Guest profiles skip the friend query entirely.
                if (!game.player.gamer.IsGuest)
                {
                    FriendCollection friends = game.player.gamer.GetFriends();
                    for (int i = 0; i < friends.Count; i++) { allFriendsNames.Add(friends[i].Gamertag); }
                }
            }
            catch { }

            // Get user's friends in global highscores list.
            for (int i = 0; i < game.highScoresOnline.playersNames.Count; i++)
            {
                // Sets myScoreExists when the player's name appears anywhere in the online table.
                if (game.highScoresOnline.playersNames[i] == game.player.name) myScoreExists = true;
                for (int j = 0; j < allFriendsNames.Count; j++)
                {
                    // friendsNames ends up in leaderboard order, and is appended to rather than
                    // replaced; a name listed more than once online is added once per listing.
                    if (game.highScoresOnline.playersNames[i] == allFriendsNames[j]) friendsNames.Add(allFriendsNames[j]);
                }
            }
            friendsUpdated = true;
        }

        /// <summary>
        /// Returns the navigation, fade, mode and friend cache to their start values. title,
        /// choices, the display lists and the sound flags are left as they are; the next Update
        /// rebuilds the first three.
        /// </summary>
        public void Reset()
        {
            displayMenu = false;
            selection = 0;
            choiceSelected = -1;
            displayStartChoice = 0;
            fadeIn = 0;
            scoreSelection = 0;
            scoreDisplayStart = 0;
            scoreFadeIn = 0;
            localScores = false;
            myScoreExists = false;
            friendsUpdated = false;
            friendsNames = new List<string>();
            friendNo = 0;
            scrollRequired = false;
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont fontLarge, SpriteFont fontVeryLarge, Texture2D buttonImage, LevelList levelList, Player player, bool trialMode)
        {
            // Display title.
            Vector2 titleSize = fontVeryLarge.MeasureString(title);
            // Centres the title horizontally on menuPosition, with its top edge at menuPosition.Y.
            Vector2 titlePos = menuPosition - new Vector2(titleSize.X / 2, 0);
            DrawLinedShadowText(spriteBatch, fontVeryLarge, title, titlePos, new Color(255, 255, 255, Math.Min(scoreFadeIn, 255)));

            // Display highscore box.
            Vector2 highscoreBoxPos = new Vector2(640, 168) - new Vector2(highscoreBox.Width / 2, 0);
            // The box is centred on x = 640 with its top at y = 168; the headings, arrows and rows
            // below are placed relative to it.
            spriteBatch.Draw(highscoreBox, highscoreBoxPos, null, new Color(255, 255, 255, fadeIn), 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);

            // Display highscores column headings.
            Vector2 columnHeadingPos = highscoreBoxPos + new Vector2(highscoreBox.Width / 2, 0) + new Vector2(-430, 20);
            // The table is drawn for local mode, or for global mode when the player can play
            // online and is not in trial mode; otherwise a message replaces it.
            if ((player.canPlayOnline && !trialMode) || localScores)
            {
                DrawLinedShadowText(spriteBatch, fontLarge, "Rank", columnHeadingPos, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                columnHeadingPos += new Vector2(208, 0);
                DrawLinedShadowText(spriteBatch, fontLarge, "Player", columnHeadingPos, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                columnHeadingPos += new Vector2(250, 0);
                DrawLinedShadowText(spriteBatch, fontLarge, "Score", columnHeadingPos, new Color(255, 255, 0, Math.Min(fadeIn, 255)));
                columnHeadingPos += new Vector2(177, 0);
                DrawLinedShadowText(spriteBatch, fontLarge, "Stage Reached", columnHeadingPos, new Color(255, 255, 0, Math.Min(fadeIn, 255)));

                // Display scrolling arrows.
                if (scrollRequired)
                {
                    Vector2 scrollUpImagePos = highscoreBoxPos + new Vector2(35, 78);
                    // Both arrows are drawn centred on their points, at fixed offsets near the
                    // box's left edge, tinted red.
                    spriteBatch.Draw(scrollUpImage, scrollUpImagePos, null, new Color(255, 100, 100, Math.Min(scoreFadeIn, 255)), 0.0f, new Vector2(scrollUpImage.Width / 2, scrollUpImage.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    Vector2 scrollDownImagePos = highscoreBoxPos + new Vector2(35, 359);
                    spriteBatch.Draw(scrollDownImage, scrollDownImagePos, null, new Color(255, 100, 100, Math.Min(scoreFadeIn, 255)), 0.0f, new Vector2(scrollDownImage.Width / 2, scrollDownImage.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                }

                // Display highscores.
                Vector2 textPosition = highscoreBoxPos + new Vector2(highscoreBox.Width / 2, 0) + new Vector2(-394, 58);
                for (int i = 0; i < ranksDisplayed.Count; i++)
                {
                    Vector2 highScorePosition = textPosition;

                    // Skips the padding rows. textPosition moves down 31 pixels only for drawn
                    // rows, so the filled rows stack without gaps.
                    if (ranksDisplayed[i] > 0)
                    {

                        Color color = new Color(255, 255, 255, Math.Min(scoreFadeIn, 255));
                        // Highlights the row whose absolute index equals scoreSelection, converted
                        // to a position in the window.
                        if (i == scoreSelection - scoreDisplayStart) color = new Color(150, 200, 235, Math.Min(scoreFadeIn, 255));

                        // Display score rank.
                        int number = ranksDisplayed[i];
                        string numberString = number.ToString();
                        // Cuts the rank down to its last digit by subtracting each power of ten
                        // while the number is greater than it. For 23, it becomes 13 and then 3,
                        // giving "rd". Multiples stay at the power: 20 stops at 10, which gets
                        // "th".
                        for (int j = 1000000; j >= 10; j /= 10)
                        {
                            while (number > j) number -= j;
                        }
                        // 11, 12 and 13 (and 111, 212 and so on) reduce to 1 to 3 but take "th",
                        // so they are forced to 0.
                        if (ranksDisplayed[i] % 100 >= 11 && ranksDisplayed[i] % 100 <= 13) number = 0;
                        if (number == 0) numberString += "th";
                        if (number == 1) numberString += "st";
                        if (number == 2) numberString += "nd";
                        if (number == 3) numberString += "rd";
                        if (number > 3) numberString += "th";
                        DrawShadowCenteredText(spriteBatch, fontLarge, numberString, highScorePosition, color);
                        highScorePosition += new Vector2(222, 0);

                        // Display player name.
                        DrawShadowCenteredText(spriteBatch, fontLarge, namesDisplayed[i], highScorePosition, color);
                        highScorePosition += new Vector2(236, 0);

                        // Display punctuated score.
                        string displayText = scoresDisplayed[i].ToString();
                        // Adds a comma before the last three digits, then another before the last
                        // seven characters: 1234567 becomes "1234,567" and then "1,234,567". At
                        // most two commas are added.
                        if (displayText.Length > 3) displayText = displayText.Substring(0, displayText.Length - 3) + "," + displayText.Substring(displayText.Length - 3, 3);
                        if (displayText.Length > 7) displayText = displayText.Substring(0, displayText.Length - 7) + "," + displayText.Substring(displayText.Length - 7, 7);
                        DrawShadowCenteredText(spriteBatch, fontLarge, displayText, highScorePosition, color);
                        highScorePosition += new Vector2(247, 0);

                        // Display stage reached.
                        if (stagesDisplayed[i] > 0) 
                        {
                            // Stage numbers are 1-based indices into levelList.levels. Any value
                            // beyond the list shows "Completed Game", and 0 shows nothing.
                            if (stagesDisplayed[i] <= levelList.levels.Count)
                                DrawShadowCenteredText(spriteBatch, fontLarge, levelList.levels[stagesDisplayed[i] - 1].levelName, highScorePosition, color);
                            else
                                DrawShadowCenteredText(spriteBatch, fontLarge, "Completed Game", highScorePosition, color);
                        }

                        textPosition += new Vector2(0, 31);
                    }
                }
            }
            else
            {
                string errorMsg = "Global Highscores Not Available In Trial Mode";
                // The trial-mode message takes precedence; the profile message appears only
                // outside trial mode.
                if (!trialMode && !player.canPlayOnline) errorMsg = "Signed-In Xbox Live Gold Profile Required For Global Highscores";
                Vector2 errorPosition = new Vector2(640, 345);
                DrawShadowCenteredText(spriteBatch, fontLarge, errorMsg, errorPosition, new Color(255, 255, 0, Math.Min(scoreFadeIn, 255)));
            }

            // Display switch local/global button.
            Vector2 choicesPos = new Vector2(640, 590);
            // Shifts the start left by half the row's width, with 30 pixels between buttons. Two
            // buttons span 2W + 30, so the shift is W + 15; three span 3W + 60, so it is 1.5W +
            // 30.
            if (choices.Count == 1) choicesPos -= new Vector2(buttonImage.Width / 2, 0);
            if (choices.Count == 2) choicesPos -= new Vector2(buttonImage.Width + 15, 0);
            if (choices.Count == 3) choicesPos -= new Vector2(buttonImage.Width + buttonImage.Width / 2 + 30, 0);
            for (int i = displayStartChoice; i < displayStartChoice + displayMaxChoices; i++)
            {
                if (choices.Count > i)
                {
                    // The selected button is drawn at full brightness and the others in grey.
                    if (i == selection) spriteBatch.Draw(buttonImage, choicesPos, null, new Color(255, 255, 255, scoreFadeIn), 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);
                    else spriteBatch.Draw(buttonImage, choicesPos, null, new Color(120, 120, 120, scoreFadeIn), 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);
                    Vector2 choicesTextSize = fontLarge.MeasureString(choices[i]);
                    Vector2 choicesTextPos = choicesPos + new Vector2(buttonImage.Width * 0.5f, 5) - new Vector2(choicesTextSize.X / 2, 0);
                    spriteBatch.DrawString(fontLarge, choices[i], choicesTextPos, new Color(0, 0, 0, Math.Min(scoreFadeIn, 255)));
                    // The label is drawn first in black and then offset by one pixel in its own
                    // colour, which gives it a shadow.
                    choicesTextPos += new Vector2(1, 1);
                    if (i == selection) spriteBatch.DrawString(fontLarge, choices[i], choicesTextPos, new Color(255, 255, 0, Math.Min(scoreFadeIn, 255)));
                    else spriteBatch.DrawString(fontLarge, choices[i], choicesTextPos, new Color(211, 211, 211, Math.Min(scoreFadeIn, 255)));
                    choicesPos += new Vector2(buttonImage.Width + 30, 0);
                }
            }
        }

        /// <summary>
        /// Draws two grey drop shadows at +1 and +3 with alpha capped at 200, then black copies
        /// shifted one pixel left, up, down and right as an outline, and finally the text itself.
        /// The shadows and outline use fadeIn for alpha, not the alpha of the colour passed in.
        /// </summary>
        public void DrawLinedShadowText(SpriteBatch spriteBatch, SpriteFont font, string output, Vector2 position, Color color)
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
        /// Centres the text horizontally on position.X. A black copy is drawn there, and the
        /// coloured copy goes one pixel down and right, so the black shows at the upper-left edges.
        /// </summary>
        public void DrawShadowCenteredText(SpriteBatch spriteBatch, SpriteFont font, string output, Vector2 position, Color color)
        {
            position -= new Vector2(font.MeasureString(output).X / 2, 0);
            spriteBatch.DrawString(font, output, position, new Color(0, 0, 0, Math.Min(fadeIn, 255)));
            position += new Vector2(1, 1);
            spriteBatch.DrawString(font, output, position, color);
        }

    }
}
