/*
 * Runs the whole game as one state machine. Update moves gameState through the splash sound,
 * title, controls, cut scene, play, stats and end screens, and Draw renders the backdrop or
 * full-screen image for the current state. Play itself and the stats screen live in components
 * that this class switches on and off with Enabled and Visible as states change; base.Update and
 * base.Draw then run whichever ones are on. currentCutScene is shared state: it picks the cut
 * scene, the background music index and the level, and it advances each time a boss is beaten. The
 * pad that presses Start on the title screen becomes playerOne, and later prompts read only that
 * pad.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OVERKILL2
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Update and Draw each switch on gameState. A state with no case in one of them does
        /// nothing there, so statsScreen is drawn only by its own component through base.Draw.
        /// </summary>
        private enum GameState
        {
            splashScreen,
            instructionScreen,
            titleScreen,
            showCutScene,
            gamePlay,
            gameOver,
            finish,
            credits,
            statsScreen,
            pause,
            endOfTrial,
            finalScreen
        };

        GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in Initialize and passed to SpriteManager, so both draw through this same batch
        /// object.
        /// </summary>
        AlignedSpriteBatch spriteBatch;
        SpriteManager spriteManager;
        CutSceneDisplayObject cutSceneDisplayObject;
        GameStatsScreenComponent gameStatsScreenComponent;
        /// <summary>
        /// Created before SpriteManager because SpriteManager takes it by reference in its
        /// constructor.
        /// </summary>
        protected SoundEngine soundEngine;

        /// <summary>
        /// Loaded in LoadContent. The three backgrounds are drawn at their own size from the
        /// top-left; the other screens are stretched to 1280x720.
        /// </summary>
        Texture2D background1, background2, background3, splash, cover, gameOver, creditsScreen, purchase, instructions, final;

       
        /// <summary>
        /// The "One Player"'s PlayerIndex. This variable will represent the controller
        /// that is going to be the user's controller throughout the whole game.
        /// </summary>
        PlayerIndex playerOne;

        /// <summary>
        /// Starts as splashScreen in Initialize and is changed only inside Update or
        /// returnToTitleScreen.
        /// </summary>
        GameState gameState;

        /// <summary>
        /// Holds 1 to 4. Values 1 to 3 select the cut scene, the BGM entry and the level. 4 is
        /// reached only after a boss is beaten and makes the stats screen lead to the final screen.
        /// </summary>
        private int currentCutScene;
        /// <summary>
        /// Full-screen rectangle matching the 1280x720 back buffer; only the game over image uses
        /// it.
        /// </summary>
        private Rectangle mainCutSceneRect = new Rectangle(0, 0, 1280, 720);

        /// <summary>
        /// Drive the title blink: the timer counts 0 to 20 while startFlashUp is true, then 20 back
        /// to 0 while it is false, and "PRESS START" is drawn only in the true half, a 40-update
        /// cycle.
        /// </summary>
        private bool startFlashUp = true;
        private int startFlashTimer = 0;
        SpriteFont pauseFont;

        /// <summary>
        /// Tint for the level background. It is rebuilt every gameplay frame from blackAlpha so the
        /// background fades to black while the player respawns.
        /// </summary>
        Color backgroundColour;
        /// <summary>
        /// Falls by one per update during a respawn, so a full fade from 255 to 0 takes 255
        /// updates.
        /// </summary>
        byte blackAlpha = 255;
        /// <summary>
        /// Updates spent fully black, with enemies cleared, before the respawn; it is reset to 120
        /// afterwards.
        /// </summary>
        int blackTimer = 120;

        public Game1()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Guide and the trial-mode and purchase calls used later go through gamer services,
            // which this component provides.
            Components.Add( new GamerServicesComponent( this ));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The hard-coded 1280x720 rectangles and the text positions in Draw assume this
            // resolution.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.ApplyChanges();

            spriteBatch = new AlignedSpriteBatch(GraphicsDevice);

            soundEngine = new SoundEngine(this);
            Components.Add(soundEngine);

            spriteManager = new SpriteManager(this ,ref soundEngine, spriteBatch);
            Components.Add(spriteManager);

            // Starts disabled and hidden; it is turned on only when a boss is beaten and turned
            // off when leaving the stats screen.
            gameStatsScreenComponent = new GameStatsScreenComponent(this, Content.Load<SpriteFont>("Fonts/statsFont"), Content.Load<Texture2D>("Images/BackgroundStats"));
            Components.Add(gameStatsScreenComponent);
            gameStatsScreenComponent.Enabled = false;
            gameStatsScreenComponent.Visible = false;
            
            gameState = GameState.splashScreen;

            // Gameplay sprites stay off until the first cut scene is dismissed.
            spriteManager.Enabled = false;
            spriteManager.Visible = false;

            // Makes Guide.IsTrialMode report true, so after the first stats screen the game goes
            // to endOfTrial unless trial mode ends.
            Guide.SimulateTrialMode = true;
            currentCutScene = 1;
            // Background music repeats until it is stopped, paused or replaced by another Play
            // call.
            MediaPlayer.Volume = 0.3f;
            MediaPlayer.IsRepeating = true;

            // Runs after the components are added so that they are initialized too; LoadContent is
            // triggered from here as well.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            background1 = Content.Load<Texture2D>("Images/background1");
            background2 = Content.Load<Texture2D>("Images/background2");
            background3 = Content.Load<Texture2D>("Images/background3");
            splash = Content.Load<Texture2D>("Images/logo");
            cover = Content.Load<Texture2D>("Images/cover");
            gameOver = Content.Load<Texture2D>("Images/GameOver");
            creditsScreen = Content.Load<Texture2D>("Images/credits");
            purchase = Content.Load<Texture2D>("Images/purchase");
            instructions = Content.Load<Texture2D>("Images/controls");
            final = Content.Load<Texture2D>("Images/final");
            pauseFont = Content.Load<SpriteFont>("Fonts/Score");
            // Built here rather than in Initialize because it needs loaded textures. It shares the
            // Score font with the pause text.
            cutSceneDisplayObject = new CutSceneDisplayObject(Content.Load<Texture2D>("Images/cutSceneSpriteSheet"), soundEngine, Content.Load<SpriteFont>("Fonts/Score"));
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            //          ***IMPORTANT***
            ButtonHelper.Update();


            //Inside the update we need to call our Update function on our sound engine.
            soundEngine.Update(gameTime);
             

            // ButtonHelper.Update has already run this frame, so every WasButtonPressed check in
            // the states below uses the same input snapshot.
            switch (gameState)
            {
                case GameState.splashScreen:
                    {
                        //Because we want the splash sounds to play at the beginning of the game
                        //(And only at the beginning of the game), we need to set this at the 
                        //beginning of the game
                        if (soundEngine.splashCue.IsPrepared)
                        {
                            // Play is issued only while the cue reports prepared, which keeps the
                            // splash sound from being restarted on every frame once it is playing.
                            soundEngine.splashCue.Play();
                        }
                        //When the splash sound cue stops we want to go on to the splash screen
                        if (soundEngine.splashCue.IsStopped)
                        {
                            // The state changes only when the cue reports stopped, so the splash
                            // screen lasts exactly as long as the sound.
                            gameState = GameState.titleScreen;
                        }
                    }
                    break;
                case GameState.titleScreen:
                    {
                        //Because we want the title song to play at the beginning of the game
                        //we need to set it to be the first song played.
                        if (soundEngine.titleCue.IsPrepared)
                        {
                            soundEngine.titleCue.Play();
                        }
                        // Checks all four controllers. If more than one presses Start in the same
                        // frame, each one runs the body and the highest index ends up as
                        // playerOne.
                        for (int i = 0; i < 4; i++)
                        {
                            if (ButtonHelper.WasButtonPressed((PlayerIndex)i, Buttons.Start))
                            {
                                //Here if player 1 has pressed start, the method setPlayerPad
                                //is called and the parameter passed is i (player1's constant)
                                spriteManager.thePlayer.setPlayerPad((PlayerIndex)i);
                                // From here on, every prompt reads only this pad.
                                playerOne = (PlayerIndex)i;
                                soundEngine.titleCue.Stop(AudioStopOptions.AsAuthored);

                                //set the cut scene
                                cutSceneDisplayObject.setCutScene(currentCutScene);

                                // Clears leftover state in the sprite manager before a new run
                                // starts.
                                spriteManager.resetVariables();
                                gameState = GameState.instructionScreen;
                                
                            }
                        }

                        // Runs every title frame, whether or not Start was pressed, and feeds the
                        // startFlashUp check in Draw.
                        if (startFlashUp)
                        {
                            startFlashTimer++;
                            if (startFlashTimer >= 20)
                            {
                                startFlashUp = false;
                            }

                        }
                        else
                        {
                            startFlashTimer--;
                            if (startFlashTimer <= 0)
                            {
                                startFlashUp = true;
                            }
                        }
                    }
                    break;
                case GameState.instructionScreen:
                    // Only playerOne's Start leaves the controls screen; the keyboard is not
                    // checked here.
                    if (ButtonHelper.WasButtonPressed(playerOne, Buttons.Start))
                    {
                        gameState = GameState.showCutScene;
                    }
                    break;

                case GameState.showCutScene:
                    //show the cut scene until it is over then do this code.
                    if(!cutSceneDisplayObject.isDone)
                    {
                        // The cut scene advances only until it reports done, and only then is
                        // input accepted below.
                        cutSceneDisplayObject.update(gameTime);
                    }
                    else
                    {
                        KeyboardState ks = Keyboard.GetState();
                        //if it is done wait for user to press start
                        if (cutSceneDisplayObject.isDone && ButtonHelper.WasButtonPressed(playerOne, Buttons.Start) || ks.IsKeyDown(Keys.Space))
                        {
                            // Puts the sprite manager back into a clean state before play:
                            // enemies, bullets and the boss's defeated flag are cleared, so a
                            // beaten boss from the previous level can't end the new one at once.
                            spriteManager.Enabled = true;
                            spriteManager.theEnemyHandler.removeAllEnemies();
                            spriteManager.theEnemyHandler.theBoss.isDefeated = false;
                            spriteManager.removeAllBullets();
                            spriteManager.Visible = true;
                            
                            // Stops the sound engine's audio before the level music starts through
                            // MediaPlayer.
                            soundEngine.stopAudio();

                            //have cut scene music start on
                            MediaPlayer.Play(soundEngine.BGM[currentCutScene]);
                            gameState = GameState.gamePlay;
                            spriteManager.resetGameStatsScreenComponentVariables();
                            // Maps the cut scene number to its level. Any value outside 1 to 3
                            // leaves currentLevel unchanged.
                            switch (currentCutScene)
                            {
                                case 1:
                                    spriteManager.currentLevel = SpriteManager.GameLevel.level1;
                                    break;
                                case 2:
                                    spriteManager.currentLevel = SpriteManager.GameLevel.level2;
                                    break;
                                case 3:
                                    spriteManager.currentLevel = SpriteManager.GameLevel.level3;
                                    break;
                            }
                            // Every level starts at the first checkpoint with the spawn timer at
                            // zero.
                            spriteManager.currentCheckpoint = SpriteManager.CheckPoint.one;
                            spriteManager.spawnTimeCount = 0;
                        }

                    }
                    break;

                case GameState.gamePlay:
                    // Scales white by blackAlpha. For example, 255 gives full white and an
                    // untinted background, while 128 gives about 0.5, a half-dark background.
                    backgroundColour = Color.White * (blackAlpha / 255f);

                    if (spriteManager.thePlayer.isPlayerRespawning == true)
                    {
                        //now bring the alpha update of the background here so allow me to make it fade out faster
                        MediaPlayer.Stop();
                        // blackAlpha is a byte, so it is decremented only while above zero and
                        // stays at 0 instead of wrapping to 255.
                        if (blackAlpha != 0)
                        {
                            blackAlpha--;
                        }
                        else if (blackAlpha == 0)
                        {
                            // Counts down only once the screen is fully dark. Enemies and the boss
                            // are cleared on every one of these frames so none remain at the
                            // respawn.
                            blackTimer--;
                            spriteManager.theEnemyHandler.removeAllEnemies();
                            spriteManager.theEnemyHandler.theBoss.removeBoss();
                        }
                        // Checked on every respawn frame, so with no lives left the game ends
                        // straight away, without waiting for the fade.
                        if (spriteManager.thePlayer.lives < 1)
                        {
                            soundEngine.playSoundEffect("losesound");
                            MediaPlayer.Stop();
                            gameState = GameState.gameOver;
                            spriteManager.Enabled = false;
                            spriteManager.Visible = false;
                        }
                        
                        
                        
                        // Reached after 255 fade updates plus 120 dark updates. The player
                        // respawns with the current level's music, and the fade values go back to
                        // their starting values.
                        if (blackTimer == 0)
                        {
                            spriteManager.thePlayer.respawn(soundEngine.BGM[currentCutScene]);
                            blackTimer = 120;
                            blackAlpha = 255;
                            spriteManager.removeAllBullets();
                            spriteManager.spawnTimeCount = 0;
                        }
                    }
                    //This checks whether the boss has been defeated and loads the stats screen if so
                    if (spriteManager.theEnemyHandler.theBoss.isDefeated && !spriteManager.theEnemyHandler.theBoss.isAlive && spriteManager.thePlayer.isAlive == true)
                    {
                        // This branch runs when the boss is flagged as defeated, is no longer
                        // alive, and the player is alive. Play is switched off and the stats
                        // component is shown.
                        MediaPlayer.Stop();
                        gameState = GameState.statsScreen;
                        spriteManager.Enabled = false;
                        spriteManager.Visible = false;
                        gameStatsScreenComponent.Enabled = true;
                        gameStatsScreenComponent.Visible = true;
                        // Passes shots fired, shots that hit and enemies destroyed for this level
                        // to the stats screen.
                        gameStatsScreenComponent.setData(spriteManager.thePlayer.totalShotsFired, spriteManager.playerShotsHit, spriteManager.enemiesDestroyed);
                        spriteManager.currentCheckpoint = SpriteManager.CheckPoint.one;
                        // Capped at 4, so the counter never goes past the last value, which the
                        // stats screen uses to choose the final screen.
                        if (currentCutScene < 4)
                        {
                            currentCutScene++;
                        }
                        cutSceneDisplayObject.setCutScene(currentCutScene);
                    }

                    //Here we take inputs to pause the game
                    // Only while still in play, so a win or game over on this frame is not paused.
                    if (gameState == GameState.gamePlay && ButtonHelper.WasButtonPressed(playerOne, Buttons.Start))
                    {
                        // Music may already be stopped, for example during a respawn fade, so
                        // Pause is called only while it is playing.
                        if (MediaPlayer.State == MediaState.Playing)
                        {
                            MediaPlayer.Pause();
                        }
                        spriteManager.Enabled = false;
                        // Dims the background while paused. gamePlay recomputes the tint from
                        // blackAlpha on its next frame.
                        backgroundColour = Color.White * (170 / 255f);
                        gameState = GameState.pause;
                    }
                    break;

                case GameState.gameOver:
                    {
                        KeyboardState ks = Keyboard.GetState();
                        // Space is read as held down, not as a new press, so holding it is enough
                        // to leave this screen.
                        if (ButtonHelper.WasButtonPressed(playerOne, Buttons.Start) || ks.IsKeyDown(Keys.Space))
                        {
                            returnToTitleScreen();
                        }
                    }
                    break;

                case GameState.credits:
                    {
                        KeyboardState ks = Keyboard.GetState();
                        if (ButtonHelper.WasButtonPressed(playerOne, Buttons.Start) || ks.IsKeyDown(Keys.Space))
                        {
                            returnToTitleScreen();
                        }
                    }
                    break;

                case GameState.statsScreen:
                    // Cleared on every stats frame so the boss check in gamePlay can't fire again
                    // when play resumes.
                    spriteManager.theEnemyHandler.theBoss.isDefeated = false;
                    if(gameStatsScreenComponent.isDone)
                    {
                            if (ButtonHelper.WasButtonPressed(playerOne, Buttons.Start) || Keyboard.GetState().IsKeyDown(Keys.Space))
                            {
                                // A value of 4 means the last boss is beaten; any other value goes
                                // on to the cut scene that was already set when the boss fell.
                                if (currentCutScene == 4)
                                {
                                    gameState = GameState.finalScreen;
                                    gameStatsScreenComponent.Enabled = false;
                                    gameStatsScreenComponent.Visible = false;
                                }
                                else
                                {
                                    gameState = GameState.showCutScene;
                                    gameStatsScreenComponent.Enabled = false;
                                    gameStatsScreenComponent.Visible = false;
                                }
                                // While Guide reports trial mode, this overrides either choice
                                // above and shows the purchase screen instead.
                                if (Guide.IsTrialMode)
                                {
                                    gameState = GameState.endOfTrial;
                                    spriteManager.Enabled = false;
                                    spriteManager.Visible = false;
                                }
                                // Resets the player's position in every branch before the next
                                // screen.
                                spriteManager.thePlayer.resetPosition();
                            }
                            
                      }
                    break;

                case GameState.pause:
                    if (ButtonHelper.WasButtonPressed(playerOne, Buttons.Start))
                    {
                        // Resume continues music that was paused when the game was paused.
                        MediaPlayer.Resume();
                        spriteManager.Enabled = true;
                        spriteManager.Visible = true;
                        backgroundColour.A = blackAlpha;
                        gameState = GameState.gamePlay;
                    }
                    break;

                case GameState.endOfTrial:
                    //We check to see if the user pressed A
                    if (ButtonHelper.WasButtonPressed(playerOne, Buttons.A))
                    {
                        //The game is over! Display stats, buy messages etc..
                        if (PlayerPrivilage.CanBuyGame(playerOne))
                        {
                            // Opens the marketplace for the same pad that has been playing.
                            Guide.ShowMarketplace(playerOne);
                        }
                        else
                        {
                            // The message box is requested only while the Guide is not already on
                            // screen, so holding A does not ask for a second one.
                            if (!Guide.IsVisible)
                            {
                                Guide.BeginShowMessageBox(playerOne, "Cannot Purchase Game", "You cannot purchase the game on the controller you are using because it is not signed into XBox LIVE.", new string[] { "OK" }, 0, MessageBoxIcon.Error, null, null);
                            }
                        }
                    }
                    else if (ButtonHelper.WasButtonPressed(playerOne, Buttons.B))
                    {
                        // B gives up and returns to the title, which restarts from cut scene 1.
                        returnToTitleScreen();
                    }
                    //Update to check if gameMode is still TrialMode. If it isn't change the state
                    //to the cut scene
                    if (!Guide.IsTrialMode)
                    {
                        // Checked every frame, so once trial mode ends, for example after a
                        // purchase, the game goes on to the next cut scene, which was already
                        // chosen when the boss fell.
                        gameState = GameState.showCutScene;
                    }
                    break;

                case GameState.finalScreen:
                    // Start, A or a held Space all lead to the credits, which then return to the
                    // title.
                    if (ButtonHelper.WasButtonPressed(playerOne, Buttons.Start) || ButtonHelper.WasButtonPressed(playerOne, Buttons.A) || Keyboard.GetState().IsKeyDown(Keys.Space))
                    {
                        gameState = GameState.credits;
                    }
                    break;

            }



     
                // Runs the enabled game components, such as the sprite manager and the stats
                // screen, after the state logic for this frame.
                base.Update(gameTime);
            
            
            
        }

        //Return to title screen resets the cutscene counter to one
        //so it starts a new game
        private void returnToTitleScreen()
        {
            // Only the state, the cues and the cut scene counter are reset here. Level state is
            // reset later, when Start is pressed on the title and when the next cut scene is
            // dismissed.
            gameState = GameState.titleScreen;
            soundEngine.ResetCues();
            currentCutScene = 1;
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
           
                 // One Begin and End pair wraps every state's drawing; each case draws only its
                 // own screen.
                 spriteBatch.Begin();
            

            switch (gameState)
            {
                case GameState.splashScreen:
                     graphics.GraphicsDevice.Clear(Color.White);
                     // Centres the logo at its own size. For example, a 400x200 image on the
                     // 1280x720 viewport is placed at (440, 260).
                     spriteBatch.Draw(splash, new Rectangle(GraphicsDevice.Viewport.Width/2 - splash.Width/2,
                         GraphicsDevice.Viewport.Height/2 - splash.Height/2, splash.Width, splash.Height),
                         Color.White);
                    break;
                case GameState.titleScreen:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Draw(cover, new Rectangle(GraphicsDevice.Viewport.Width / 2 - cover.Width / 2,
                         GraphicsDevice.Viewport.Height / 2 - cover.Height / 2, cover.Width, cover.Height),
                         Color.White);
                    // Drawn only during the counting-up half of the blink, centred on the screen.
                    if(startFlashUp)
                        spriteBatch.DrawString(pauseFont, "PRESS START", new Vector2(640,360), Color.White, Alignment.Center);
                    break;

                case GameState.instructionScreen:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Draw(instructions, new Rectangle(0, 0, 1280, 720), Color.White);
                    spriteBatch.DrawString(pauseFont, "PRESS START TO CONTINUE", new Vector2(640, 550), Color.White, Alignment.Center);
                    break;

                case GameState.showCutScene:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    cutSceneDisplayObject.draw(gameTime, spriteBatch);
                    break;

                case GameState.gamePlay:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    {
                        // The background is drawn with backgroundColour, so it shows the respawn
                        // fade. Sprites are drawn later by the sprite manager through base.Draw.
                        switch(spriteManager.currentLevel)
                        {
                            case SpriteManager.GameLevel.level1:
                                spriteBatch.Draw(background1, new Rectangle(0, 0, background1.Width, background1.Height), backgroundColour);
                                break;
                            case SpriteManager.GameLevel.level2:
                                spriteBatch.Draw(background2, new Rectangle(0, 0, background2.Width, background2.Height), backgroundColour);
                                break;
                            case SpriteManager.GameLevel.level3:
                                spriteBatch.Draw(background3, new Rectangle(0, 0, background3.Width, background3.Height), backgroundColour);
                                break;
                        }
                        
                    }
                    break;
                case GameState.gameOver:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    // Shown until playerOne presses Start or Space is held, which then returns to
                    // the title.
                    spriteBatch.Draw(gameOver, mainCutSceneRect, Color.White);
                    break;

                case GameState.pause:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    switch (spriteManager.currentLevel)
                    {
                        case SpriteManager.GameLevel.level1:
                            spriteBatch.Draw(background1, new Rectangle(0, 0, background1.Width, background1.Height), backgroundColour);
                            break;
                        case SpriteManager.GameLevel.level2:
                            spriteBatch.Draw(background2, new Rectangle(0, 0, background2.Width, background2.Height), backgroundColour);
                            break;
                        case SpriteManager.GameLevel.level3:
                            spriteBatch.Draw(background3, new Rectangle(0, 0, background3.Width, background3.Height), backgroundColour);
                            break;
                    }
                    // Positioned at a fixed point by its top-left corner, near the centre, rather
                    // than centred like the aligned texts.
                    spriteBatch.DrawString(pauseFont, "PAUSE", new Vector2(600, 330), Color.White, 0f, new Vector2(0f), 1f, SpriteEffects.None, 0f);
                    break;

                case GameState.endOfTrial:
                    // No Clear is issued here because the purchase image covers the whole 1280x720
                    // back buffer.
                    spriteBatch.Draw(purchase, new Rectangle(0, 0, 1280, 720), Color.White);
                    break;

                case GameState.credits:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Draw(creditsScreen, new Rectangle(0, 0, 1280, 720), Color.White);
                    break;

                case GameState.finalScreen:
                    graphics.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Draw(final, new Rectangle(0, 0, 1280, 720), Color.White);
                    break;
            }
                
                
                         spriteBatch.End();
            
            
            // Runs after End, so anything the components draw comes after this frame's background.
            base.Draw(gameTime);
        }
    }
}
