using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Dodge2
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class ExceptionGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Error details are wrapped at 80 characters and cut off after 18 counted lines so the
        /// text fits the 1280x720 screen.
        /// </summary>
        private const int MAX_CHARS_PER_LINE = 80;
        private const int MAX_LINES = 18;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont spriteFont;

        string exceptionStr = null;

        /// <summary>
        /// Separate Game that only shows a fixed apology and the wrapped exception text.
        /// </summary>
        public ExceptionGame(Exception exception)
        {
            Content.RootDirectory = "Content";
            exceptionStr = "The game had an unexpected error and had to shut down. We're sorry for the inconvenience.\n" +
                "Please use the guide button and exit to the dashboard.\n\n" +
                "Error Details:\n";
            // Counts output lines, including the blank lines between source lines, toward
            // MAX_LINES.
            int lineCount = 0;
            foreach (string line in exception.ToString().Split('\n'))
            {
                string exceptionLine = line;
                // Splits long lines into 80-character pieces; the break only leaves this inner
                // loop, so the remainder of the line can still be appended.
                while (exceptionLine.Length > MAX_CHARS_PER_LINE)
                {
                    exceptionStr += exceptionLine.Substring(0, MAX_CHARS_PER_LINE) + "\n";
                    if (exceptionLine.Length > MAX_CHARS_PER_LINE)
                        exceptionLine = exceptionLine.Substring(MAX_CHARS_PER_LINE);
                    if (++lineCount > MAX_LINES)
                        break;
                }
                if (exceptionLine.Length > 0)
                {
                    // Checked before appending so the trailing piece is not added once the limit
                    // is reached.
                    if (++lineCount > MAX_LINES)
                        break;
                    exceptionStr += exceptionLine + "\n";
                }
                // Each source line is followed by a blank line, which also counts toward the
                // limit.
                if (++lineCount > MAX_LINES)
                    break;
                exceptionStr += "\n";
            }
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.IsFullScreen = false;
            this.IsMouseVisible = true;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            // Initializes every component again after base.Initialize.
            foreach (Microsoft.Xna.Framework.GameComponent component in Components)
            {
                component.Initialize();
            }
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            spriteFont = Content.Load<SpriteFont>(@"LoadingResources\LoadingFont");
            base.LoadContent();
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Blue);

            base.Draw(gameTime);

            spriteBatch.Begin();
            // Drawn at 0.7 scale so 80-character lines fit from x = 130 across the 1280-pixel
            // width.
            spriteBatch.DrawString(spriteFont, exceptionStr, new Vector2(130, 80), Color.White, 0f, new Vector2(0, 0), .7f, SpriteEffects.None, 0.5f);
            spriteBatch.End();
        }
    }
}
