using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

using System.Linq;

namespace MessageBoxLib
{
    /// <summary>
    /// A number of features from the traditional MessageBox are not available
    /// on XBOX, these functions resolve that issue
    /// </summary>
    public static class MessageBox
    {
        #region FIELDS

        /// <summary>
        /// A number of parameters have "default" values that are implemented
        /// if you leave them null.  This sets the default button text
        /// </summary>
        private static string defaultButtonText = "Ok";

        /// <summary>
        /// The default text if you supply null for a button string.
        /// </summary>
        private static string defaultBlankButtonText = "(No Text Provided)";

        /// <summary>
        /// Gets or sets default text to use for buttons.
        /// </summary>
        public static string DefaultButtonText
        {
            get
            {
                return defaultButtonText;
            }
            set
            {
                // Null is ignored so the default text is never null.
                if (value != null)
                    defaultButtonText = value;
            }
        }

        /// <summary>
        /// Gets or sets default blank button text - this is the text that shows
        /// up for buttons if you supply null for a button string.
        /// </summary>
        public static string DefaultBlankButtonText
        {
            get
            {
                return defaultBlankButtonText;
            }
            set
            {
                // Null is ignored so a null button can always be replaced with a non-null string.
                if (value != null)
                    defaultBlankButtonText = value;
            }
        }
        #endregion

        #region INFO QUEUE
        /// <summary>
        /// Only one message may be shown at a time, so messages are queued up.
        /// These lists all store the fields of the queued messages.
        /// </summary>
        // We cannot ever show more than one message at a time.
        private static List<bool> usePlayerIndex = new List<bool>(20);

        // Message queue (we must add to the end of it and remove from the beginning)
        private static List<PlayerIndex> playerIndexEntries = new List<PlayerIndex>(20);
        private static List<string> titleEntries = new List<string>(20);
        private static List<string> textEntries = new List<string>(20);
        private static List<string[]> buttonEntries = new List<string[]>(20);
        private static List<int> focusButtonEntries = new List<int>(20);
        private static List<MessageBoxIcon> messageBoxIconEntries = new List<MessageBoxIcon>(20);
        private static List<AsyncCallback> callbackEntries = new List<AsyncCallback>(20);
        private static List<string> stateEntries = new List<string>(20);

        /// <summary>
        /// Tells us how many items are in the message queue.
        /// </summary>
        public static int InfoMessageQueueCount
        {
            get
            {
                // Uses the state list as the queue size; it is the last list appended in
                // AddMessage.
                return stateEntries.Count;
            }
        }

        /// <summary>
        /// If showing a message keeps failing, you
        /// can guess you should remove the message and show
        /// the next one.  
        /// </summary>
        private static int retryMax = 3;
        private static int retryCount = 0;
        private static bool isMessageWasDeleted = false;

        /// <summary>
        /// Tells you whether the last message was deleted due to 
        /// errors.  
        /// </summary>
        public static bool IsMessageWasDeleted
        {
            get
            {
                return isMessageWasDeleted;
            }
        }

        /// <summary>
        /// Tells whether there are messages queued.
        /// </summary>
        public static bool IsMessages
        {
            get
            {
                if (stateEntries.Count > 0)
                    return true;
                return false;
            }
        }
        #endregion

        #region MESSAGE BOX CALLBACK METHODS

        /// <summary>
        /// Optional class callback demonstrated in this sample
        /// </summary>
        /// <param name="result">The result of a BeginShowMessageBox() call.</param>
        public static void SampleMessageBoxCallbackMethod(
            IAsyncResult result)
        {
            try
            {
                // EndShowMessageBox gives the chosen button index, or no value if the box was
                // dismissed without a choice.
                int? returnValue = Guide.EndShowMessageBox(result);

                // state is a free-form parameter which allows developers to pass information
                // along for future use.
                string state = (string)result.AsyncState;

                if (returnValue.HasValue)
                {
                    switch (returnValue.Value)
                    {
                        case 0:
                            break;
                        case 1:
                            break;
                        case 2:
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Default message box callback (does nothing)
        /// </summary>
        /// <param name="result">The result of a BeginShowMessageBox() call.</param>
        private static void DefaultMessageBoxCallback(
            IAsyncResult result)
        {
            try
            {
                // Ends the async call and discards the result; any exception is swallowed so a
                // callback failure never reaches the caller.
                Guide.EndShowMessageBox(result);
            }
            catch
            {
            }
        }
        #endregion

        #region SHOW MESSAGE METHODS
        /// <summary>
        /// Add a message to the message queue.
        /// </summary>
        /// <param name="title">Maximum length of 100 characters (Null allowed)</param>
        /// <param name="text">Maximum length of 255 characters (Null allowed)</param>
        /// <param name="messageBoxIcon">Icon to display</param>
        public static void AddMessage(
            string title,
            string text,
            MessageBoxIcon messageBoxIcon)
        {
            try
            {
                // Uses the current default button text at the time of adding, so changing
                // DefaultButtonText later does not alter messages already queued.
                AddMessage(null, title, text, new string[] { defaultButtonText },
                    0, messageBoxIcon, new AsyncCallback(DefaultMessageBoxCallback), "0");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add a message to the message queue.
        /// </summary>
        /// <param name="playerIndex">Default player index (usually 0)</param>
        /// <param name="title">Maximum length of 100 characters (Null allowed)</param>
        /// <param name="text">Maximum length of 255 characters (Null allowed)</param>
        /// <param name="messageBoxIcon">Icon to display</param>
        public static void AddMessage(
            PlayerIndex playerIndex,
            string title,
            string text,
            MessageBoxIcon messageBoxIcon)
        {
            try
            {
                AddMessage(new PlayerIndex?(playerIndex), title, text, new string[] { defaultButtonText },
                    0, messageBoxIcon, new AsyncCallback(DefaultMessageBoxCallback), "0");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add a message to the message queue.
        /// </summary>
        /// <param name="title">Maximum length of 100 characters (Null allowed)</param>
        /// <param name="text">Maximum length of 255 characters (Null allowed)</param>
        /// <param name="buttons">String array of button text (up to three buttons) (Null allowed)</param>
        /// <param name="focusButton">Index of button in string array (for example 0, 1, or 2)</param>
        /// <param name="messageBoxIcon">Icon to display</param>
        /// <param name="callback">Callback method (Default callback used if null)</param>
        /// <param name="state">Optional callback state</param>
        public static void AddMessage(
            string title,
            string text,
            string[] buttons,
            int focusButton,
            MessageBoxIcon messageBoxIcon,
            AsyncCallback callback,
            string state)
        {
            try
            {
                AddMessage(null, title, text, buttons,
                    focusButton, messageBoxIcon, callback, state);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add a message to the message queue.
        /// </summary>
        /// <param name="playerIndex">Default player index (usually 0)</param>
        /// <param name="title">Maximum length of 100 characters (Null allowed)</param>
        /// <param name="text">Maximum length of 255 characters (Null allowed)</param>
        /// <param name="buttons">String array of button text (up to three buttons) (Null allowed)</param>
        /// <param name="focusButton">Index of button in string array (for example 0, 1, or 2)</param>
        /// <param name="messageBoxIcon">Icon to display</param>
        /// <param name="callback">Callback method (Default callback used if null)</param>
        /// <param name="state">Optional callback state</param>
        public static void AddMessage(
            PlayerIndex playerIndex,
            string title,
            string text,
            string[] buttons,
            int focusButton,
            MessageBoxIcon messageBoxIcon,
            AsyncCallback callback,
            string state)
        {
            try
            {
                AddMessage(new PlayerIndex?(playerIndex), title, text, buttons,
                    focusButton, messageBoxIcon, callback, state);
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Shows the next queued message; a message that keeps failing is
        /// deleted after a number of tries and the queue goes on. Call this on a loop.
        /// </summary>
        /// <returns>True if called a message, otherwise false.</returns>
        public static bool ShowNextMessage()
        {
            // Check if we have messages.
            try
            {
                // An empty queue returns false without touching Guide, so this is cheap to call
                // every frame.
                if (stateEntries.Count == 0)
                    return false;

                // If there is already a message box on screen, do this function
                // again later
                if (!Guide.IsVisible)
                {
                    try
                    {
                        // Each queued message is shown at most once; a true result means the show
                        // began, not that the user answered.
                        if (usePlayerIndex.ElementAt(0))
                            Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox
                            (playerIndexEntries.ElementAt(0), titleEntries.ElementAt(0), textEntries.ElementAt(0),
                            buttonEntries.ElementAt(0), focusButtonEntries.ElementAt(0),
                            messageBoxIconEntries.ElementAt(0),
                            callbackEntries.ElementAt(0),
                            stateEntries.ElementAt(0));
                        else
                            Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(titleEntries.ElementAt(0),
                            textEntries.ElementAt(0), buttonEntries.ElementAt(0),
                            focusButtonEntries.ElementAt(0),
                            messageBoxIconEntries.ElementAt(0), callbackEntries.ElementAt(0),
                            stateEntries.ElementAt(0));

                        // The message is removed only after BeginShowMessageBox returns without
                        // throwing, so a failed show leaves it at the front to retry.
                        isMessageWasDeleted = false;
                        retryCount = 0;
                        RemoveMessage();
                        return true;
                    }
                    catch (GuideAlreadyVisibleException)
                    {
                        // An already-visible guide is not counted as a failure, so the retry count
                        // is left alone and the message waits for the next call.
                        isMessageWasDeleted = false;
                        return false;
                    }
                    catch
                    {
                        // Any other failure counts toward the limit; with retryMax 3 the message
                        // is dropped on the fourth straight failure and the counter starts over
                        // for the next one.
                        retryCount++;
                        if (retryCount > retryMax)
                        {
                            retryCount = 0;
                            RemoveMessage();
                            // Set only when a message was dropped for failing; every other path
                            // resets it, so it reflects just the most recent call.
                            isMessageWasDeleted = true;
                        }
                        else
                        {
                            isMessageWasDeleted = false;
                        }
                        return false;
                    }
                }
                // If the guide is already visible, the message will be
                // shown once the guide is hidden.
                else
                {
                    isMessageWasDeleted = false;
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a message to the message queue.
        /// </summary>
        private static void AddMessage(
            PlayerIndex? playerIndex,
            string title,
            string text,
            string[] buttons,
            int focusButton,
            MessageBoxIcon messageBoxIcon,
            AsyncCallback callback,
            string state)
        {
            try
            {
                // A null index is stored as PlayerIndex.One only to keep every list the same
                // length; usePlayerIndex false makes ShowNextMessage call the overload without a
                // player index.
                if (playerIndex == null)
                {
                    usePlayerIndex.Add(false);
                    playerIndexEntries.Add(PlayerIndex.One);
                }
                else
                {
                    usePlayerIndex.Add(true);
                    playerIndexEntries.Add(playerIndex.Value);
                }

                // Null becomes an empty string so the length check and the overlay call never see
                // null.
                if (title == null) title = "";
                // Hard limit according to the MS documentation
                if (title.Length > 100)
                    title = title.Remove(100, title.Length - 100);
                // All nine lists are parallel: entry i of each belongs to the same message. Every
                // add must append to every list, or later messages pair with the wrong fields.
                titleEntries.Add(title);
                
                if (text == null) text = "";
                // Hard limit according to the MS documentation
                if (text.Length > 255)
                    text = text.Remove(255, text.Length - 255);
                textEntries.Add(text);
                
                // Handle buttons
                if (buttons == null || buttons.Length == 0) buttons = new string[] { defaultBlankButtonText };
                if (buttons.Length > 3)
                {
                    // Only the first three entries are kept, since the overlay takes at most three
                    // buttons; a null among them becomes the blank-button text, so {"A", null,
                    // "C", "D"} becomes {"A", "(No Text Provided)", "C"} with the default
                    // settings.
                    buttons = new string[] { 
                        (buttons[0] == null) ? defaultBlankButtonText : buttons[0],
                        (buttons[1] == null) ? defaultBlankButtonText : buttons[1],
                        (buttons[2] == null) ? defaultBlankButtonText : buttons[2]
                    };
                }

                // A caller's array of three or fewer is patched in place, so nulls in that array
                // are replaced with the blank-button text and the caller sees the change.
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (buttons[i] == null) buttons[i] = defaultBlankButtonText;
                }

                buttonEntries.Add(buttons);

                // Handle focus
                if (focusButton > 2) focusButton = 2;
                if (focusButton < 0) focusButton = 0;
                // Clamps focus to the last real button, so a one-button message always focuses
                // index 0 even when 2 is asked for.
                if (focusButton > buttons.Length - 1)
                    focusButton = buttons.Length - 1;
                focusButtonEntries.Add(focusButton);
                
                // Handle icon
                messageBoxIconEntries.Add(messageBoxIcon);

                // A null callback gets the default one, which still calls EndShowMessageBox so the
                // async show is completed.
                if (callback == null) callback = new AsyncCallback(
                        DefaultMessageBoxCallback);
                callbackEntries.Add(callback);

                if (state == null) state = "";
                // The state list is appended last and its Count is used as the queue size, so a
                // failure partway through this method leaves earlier lists one longer than this
                // one.
                stateEntries.Add(state);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes the first message from the message queue.
        /// </summary>
        private static void RemoveMessage()
        {
            try
            {
                // Removes index 0 from every list together to keep them aligned; the order here
                // matches the order entries are added.
                usePlayerIndex.RemoveAt(0);
                playerIndexEntries.RemoveAt(0);
                titleEntries.RemoveAt(0);
                textEntries.RemoveAt(0);
                buttonEntries.RemoveAt(0);
                focusButtonEntries.RemoveAt(0);
                messageBoxIconEntries.RemoveAt(0);
                callbackEntries.RemoveAt(0);
                stateEntries.RemoveAt(0);
            }
            catch
            {
            }
        }
    }
}
