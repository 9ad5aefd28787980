/*
 * Drives one player's ship. Each Update reads the stick, triggers and shoulder buttons of the pad
 * chosen with setPlayerPad, plus a few keys, then moves and clamps the ship. Shots come from a
 * fixed pool of BulletObject instances, and a slot is reused when its isAlive is false. Two
 * countdown fields, decremented once per Update, space out single shots and three-bullet volleys.
 * Update then advances the animations and bullets and rebuilds SpriteRect and four hitbox
 * rectangles from Position, which Draw and the checkForCollision overloads read. loseLife parks
 * the ship and starts the explosion, and respawn puts it back at the centre with the song resumed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using OVERKILL2;

namespace OVERKILL2
{
    public class PlayerObject : SpriteClass
    {
        /// <summary>
        /// Three animations: the death explosion, the moving-ship frames drawn instead of the still
        /// frame, and the arrows that show the fire direction.
        /// </summary>
        AnimatedObject explosion;
        AnimatedObject movingShip;
        AnimatedObject fireArrows;

        enum ShipState
        {
            still,
            moving,
            dying
        };
        /// <summary>
        /// Declaration order matters: testForButtonRB and testForButtonLB step through these by
        /// adding or subtracting 1, giving the cycle up, front, down, back.
        /// </summary>
        enum fireDirection
        {
            up,
            front,
            down,
            back
        };
        ShipState currentShipState;
        fireDirection currentFireDirection;

        /// <summary>
        /// Tint for the still frame; Update resets it to white every frame, so any other colour
        /// lasts only until the next Update.
        /// </summary>
        public Color shipColor;

        /// <summary>
        /// Four hitboxes approximating the ship's shape; their sizes are fixed in the constructor
        /// and their positions are recomputed from Position at the end of each Update.
        /// </summary>
        Rectangle[] collisionRect;

        int maxLives;
        int Max_Bullets;
        public int damage;
        /// <summary>
        /// Preallocated bullet pool; a bullet whose isAlive is false counts as free for the next
        /// shot.
        /// </summary>
        public BulletObject[] theBullets;


        /// <summary>
        /// Set by loseLife and cleared by respawn; while true, Draw keeps drawing the explosion.
        /// </summary>
        bool showExplosion;
        /// <summary>
        /// Public flag that stays true between loseLife and respawn.
        /// </summary>
        public bool isPlayerRespawning;

        /// <summary>
        /// Cooldown counters that count down by one per Update to 0. firing1Tick gates volleys and
        /// is reset to 33, firingTick gates single shots and is reset to 11. Because firing1Tick
        /// starts at 33, no volley can fire during the first 33 updates.
        /// </summary>
        int firing1Tick = 33;
        int firingTick = 11;

        /// <summary>
        /// Sound effect name passed to soundEngine on every shot.
        /// </summary>
        string bulletCue = "laser1";

        public PlayerIndex PlayerOne { get; private set; }
        public int lives { get; private set; }
        public int totalShotsFired { get; set; }

        public PlayerObject(Texture2D spriteTexture, float speed, int MaxBullets, Texture2D bulletTexture, Texture2D explosion, Texture2D fireArrows, int maxLives)
        {
            // The whole pool is created up front, so firing never allocates; with MaxBullets 0 the
            // ship can never shoot.
            theBullets = new BulletObject[MaxBullets];
            for (int i = 0; i < MaxBullets; i++)
            {
                theBullets[i] = new BulletObject(bulletTexture);
            }
            Max_Bullets = MaxBullets;


            // Scale must be set before the hitbox sizes below, which multiply by it; for example
            // 29 * 0.5 = 14.5 truncates to 14, and 113 * 0.5 to 56.
            Scale = 0.5f;
            collisionRect = new Rectangle[4];



            // Only the widths and heights set here last; the X and Y values are overwritten with
            // Position-based offsets in every Update.
            collisionRect[0] = new Rectangle(4, 42, (int)(29 * Scale), (int)(113 * Scale));
            collisionRect[1] = new Rectangle(13, 3, (int)(118 * Scale), (int)(34 * Scale));
            collisionRect[2] = new Rectangle(51, 2, (int)(39 * Scale), (int)(11 * Scale));
            collisionRect[3] = new Rectangle(55, 103, (int)(39 * Scale), (int)(13 * Scale));

            this.explosion = new AnimatedObject(explosion, 1.0f, 200, 3, 0, 330, 330, new Rectangle(0, 0, 330, 330), 1);
            this.movingShip = new AnimatedObject(spriteTexture, Scale, 200, 5, 2, 180, 135, sourceRect, 0);
            this.fireArrows = new AnimatedObject(fireArrows, 1.0f, 200, 3, 0, 20, 15, sourceRect, 1);

            SpriteTexture = spriteTexture;
            Speed = speed;
            resetPosition();
            damage = 10;
            isAlive = true;
            this.maxLives = maxLives;
            this.lives = maxLives;
            isPlayerRespawning = false;
            totalShotsFired = 0;
            currentShipState = ShipState.still;
            // Single 180x135 frame; with Scale 0.5, Update builds a 90x67 SpriteRect from it (135
            // * 0.5 = 67.5, truncated).
            sourceRect = new Rectangle(0, 0, 180, 135);
           
        }

        public override void Update(GameTime gameTime)
        {
            shipColor = Color.White;
            // Cooldowns tick before input is read, so a counter set to 11 by a shot reaches 0
            // eleven updates later, and a held input fires again then.
            if (firingTick > 0)
            {
                firingTick--;
                
            }
            if (firing1Tick > 0)
            {
                firing1Tick--;

            }

            // Movement and input run before SpriteRect is rebuilt below, so shots and arrow
            // placement use the rectangle from the previous Update.
            movePlayer();
            testForButtonRT();

            testForButtonRB();
            testForButtonLB();
            testForButtonLT();

            movingShip.Update(gameTime);
            movingShip.setDestRect(SpriteRect);

            fireArrows.Update(gameTime);
            fireArrows.setDestVect(new Vector2(SpriteRect.X + (SpriteRect.Width / 2), SpriteRect.Y + (SpriteRect.Height / 2)));


            //explosion
            if (!isAlive && showExplosion == true)
            {
                // The explosion frames advance only while the ship is dead and showExplosion is
                // set, that is between loseLife and respawn.
                explosion.Update(gameTime);
            }

            //update bullets
            for (int i = 0; i < Max_Bullets; i++)
            {
                // Bullets keep updating while the ship is dead, so shots already in flight go on
                // moving.
                theBullets[i].Update(gameTime);
            }

            // Position is truncated to whole pixels, and the size is the scaled source frame,
            // 90x67 at Scale 0.5.
            SpriteRect = new Rectangle((int)Position.X, (int)Position.Y, (int)(sourceRect.Width * Scale), (int)(sourceRect.Height * Scale));

            // Hitbox offsets are given in source-frame pixels and scaled down; for rectangle 0, 73
            // * 0.5 = 36.5 truncates to 36 and 12 * 0.5 to 6, so it sits at Position + (36, 6).
            collisionRect[0].X = (int)Position.X + (int)(73 * Scale);
            collisionRect[0].Y = (int)Position.Y + (int)(12 * Scale);
            collisionRect[1].X = (int)Position.X + (int)(58 * Scale);
            collisionRect[1].Y = (int)Position.Y + (int)(51 * Scale);
            collisionRect[2].X = (int)Position.X + (int)(110 * Scale);
            collisionRect[2].Y = (int)Position.Y + (int)(11 * Scale);
            collisionRect[3].X = (int)Position.X + (int)(110 * Scale);
            collisionRect[3].Y = (int)Position.Y + (int)(112 * Scale);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spritebatch)
        {


            if (isAlive == true)
            {
                // No ship is drawn when isAlive is false or the state is dying, but the bullets,
                // explosion and arrows below still are.
                switch (currentShipState)
                {
                    case ShipState.dying:
                        

                        break;
                    case ShipState.moving:
                        
                        movingShip.setAnimate();
                        movingShip.Draw(spritebatch);
                        break;
                    case ShipState.still:
                        // The still ship uses the first 180x135 frame of the sheet, tinted with
                        // shipColor.
                        spritebatch.Draw(SpriteTexture, SpriteRect, new Rectangle(0, 0, 180, 135), shipColor);
                        break;

                }
               

            }



            //draw bullets
            for (int i = 0; i < Max_Bullets; i++)
            {
                theBullets[i].Draw(gameTime, spritebatch);
            }

            if (showExplosion == true)
            {
                explosion.Draw(spritebatch);
            }
            // The fire-direction arrows are drawn every frame, whether the ship is dead or alive.
            fireArrows.Draw(spritebatch);
        }

        /// <summary>
        /// While A is held, fires one rightward bullet from the first free slot, gated by
        /// firing1Tick and resetting it to 11.
        /// </summary>
        void testForButtonA()
        {


            if(GamePad.GetState(PlayerOne).Buttons.A == ButtonState.Pressed)
            {
                if(firing1Tick == 0)
                {
                    firing1Tick = 11;
                    foreach (BulletObject bullies in theBullets)
                    {
                        if (bullies.isAlive == false)
                        {
                            bullies.fire(SpriteRect, new Vector2(2.0f, 0.0f), 10, 4);
                            break;


                        }


                    }
                }
                
            }
        }

        void testForButtonLT()
        {


            // Any trigger pressure above zero, or the V key, fires a volley of three bullets in
            // the current direction.
            if (GamePad.GetState(PlayerOne).Triggers.Left > 0.0f || Keyboard.GetState().IsKeyDown(Keys.V))
            {
                // More than two free bullets means at least three, so none of the three
                // findAvailableBullet calls below can return null.
                if(howManyAvailableBullets() > 2)
                {
                    if(firing1Tick == 0)
                    {
                        // Each case fans three shots at 45-degree steps around the chosen
                        // direction; for front the velocities are (2, -2), (2, 0) and (2, 2), and
                        // negative Y goes up the screen.
                        switch (currentFireDirection)
                        {
                            case fireDirection.front:

                                findAvailableBullet().fire(SpriteRect, new Vector2(2.0f, -2.0f), 10, 4);
                                findAvailableBullet().fire(SpriteRect, new Vector2(2.0f, 0), 10, 4);
                                findAvailableBullet().fire(SpriteRect, new Vector2(2.0f, 2.0f), 10, 4);


                                break;
                            case fireDirection.back:

                                findAvailableBullet().fire(SpriteRect, new Vector2(-2.0f, -2.0f), 10, 4);
                                findAvailableBullet().fire(SpriteRect, new Vector2(-2.0f, 0), 10, 4);
                                findAvailableBullet().fire(SpriteRect, new Vector2(-2.0f, 2.0f), 10, 4);


                                break;
                            case fireDirection.up:

                                findAvailableBullet().fire(SpriteRect, new Vector2(-2.0f, -2.0f), 10, 4);
                                findAvailableBullet().fire(SpriteRect, new Vector2(0.0f, -2.0f), 10, 4);
                                findAvailableBullet().fire(SpriteRect, new Vector2(2.0f, -2.0f), 10, 4);


                                break;
                            case fireDirection.down:

                                findAvailableBullet().fire(SpriteRect, new Vector2(-2.0f, 2.0f), 10, 4);
                                findAvailableBullet().fire(SpriteRect, new Vector2(0.0f, 2.0f), 10, 4);
                                findAvailableBullet().fire(SpriteRect, new Vector2(2.0f, 2.0f), 10, 4);

                                break;

                        }

                        // One sound per volley, a 33-update cooldown, and three shots added to the
                        // count.
                        soundEngine.playSoundEffect(bulletCue);
                        firing1Tick = 33;
                        totalShotsFired += 3;
                    }
                   
                   
                    



                }






            }
        }


        void testForButtonX()
        {
            // On an X press, the first free bullet is revived at the ship's left edge, halfway
            // down, with zero velocity and no rotation.
            if (ButtonHelper.WasButtonPressed(PlayerOne, Buttons.X))
            {
                foreach (BulletObject bullies in theBullets)
                {
                    if (bullies.isAlive == false)
                    {
                        bullies.isAlive = true;
                        bullies.Position = new Vector2(Position.X, Position.Y + SpriteRect.Height / 2);
                        bullies.Velocity = new Vector2(0.0f);
                        bullies.rotation = 0.0f;
                        break;


                    }


                }
            }
        }

        void testForButtonB()
        {
            // On a B press, the first free bullet is marked as a bomb and fired to the right.
            if (ButtonHelper.WasButtonPressed(PlayerOne, Buttons.B))
            {
                foreach (BulletObject bullies in theBullets)
                {
                    if (bullies.isAlive == false)
                    {

                        bullies.isAlive = true;
                        bullies.BulletisBomb = true;
                        bullies.fire(SpriteRect, new Vector2(2.0f, 0.0f), 10, 4);
                        break;


                    }


                }
            }
        }

        void testForButtonRT()
        {


            // The right trigger or Space fires one bullet in the current direction every 11
            // updates while held.
            if (GamePad.GetState(PlayerOne).Triggers.Right > 0.0f || Keyboard.GetState().IsKeyDown(Keys.Space))
            {
                switch (currentFireDirection)
                {
                    case fireDirection.front:

                        // A null result means every bullet is in flight, so nothing fires and the
                        // cooldown is left as it is. Nothing changes the pool between this check
                        // and the next call, so the second call returns the same bullet.
                        if (findAvailableBullet() != null)
                        {
                            if (firingTick == 0)
                            {

                                findAvailableBullet().fire(SpriteRect, new Vector2(2.0f, 0.0f), 10, 4);
                                soundEngine.playSoundEffect(bulletCue);
                                firingTick = 11;
                                totalShotsFired += 1;
                                // This break leaves the switch just as the break after the if
                                // block would.
                                break;


                            }

                        }


                        break;
                    // Up and down follow the screen's downward Y axis: up fires with Y -2 and down
                    // with Y +2.
                    case fireDirection.up:
                        if (findAvailableBullet() != null)
                        {
                            if (firingTick == 0)
                            {

                                findAvailableBullet().fire(SpriteRect, new Vector2(0.0f, -2.0f), 10, 4);
                                soundEngine.playSoundEffect(bulletCue);
                                firingTick = 11;
                                totalShotsFired += 1;
                                break;


                            }

                        }
                        break;
                    case fireDirection.back:

                        if (findAvailableBullet() != null)
                        {
                            if (firingTick == 0)
                            {

                                findAvailableBullet().fire(SpriteRect, new Vector2(-2.0f, 0.0f), 10, 4);
                                soundEngine.playSoundEffect(bulletCue);
                                firingTick = 11;
                                totalShotsFired += 1;
                                break;


                            }

                        }


                        break;
                    case fireDirection.down:
                        if (findAvailableBullet() != null)
                        {
                            if (firingTick == 0)
                            {

                                findAvailableBullet().fire(SpriteRect, new Vector2(0.0f, 2.0f), 10, 4);
                                soundEngine.playSoundEffect(bulletCue);

                                firingTick = 11;
                                totalShotsFired += 1;
                                break;


                            }

                        }
                        break;

                }




            }
        }

        void testForButtonRB()
        {
            // A right-shoulder or C press steps the direction forward, wrapping from back to up.
            if (ButtonHelper.WasButtonPressed(PlayerOne, Buttons.RightShoulder) || ButtonHelper.WasKeyPressed(Keys.C))
            {
                if(currentFireDirection == fireDirection.back)
                {
                    currentFireDirection = fireDirection.up;
                }
                else
                {
                    currentFireDirection += 1;
                }

                // The arrows are re-rotated and replayed at the sprite's corner; later in the same
                // Update they are moved back to the sprite centre.
                setFireArrowRotation();
                fireArrows.setAnimate();
                fireArrows.setDestVect(new Vector2(SpriteRect.X, SpriteRect.Y));
            }
        }

        void testForButtonLB()
        {
            if (ButtonHelper.WasButtonPressed(PlayerOne, Buttons.LeftShoulder) || ButtonHelper.WasKeyPressed(Keys.X))
            {

                // 0 is fireDirection.up, so stepping back from up wraps to back.
                if (currentFireDirection == 0)
                {
                    currentFireDirection = fireDirection.back;
                }
                else
                {
                    currentFireDirection -= 1;
                }
                setFireArrowRotation();
                fireArrows.setAnimate();
                fireArrows.setDestVect(new Vector2(SpriteRect.X, SpriteRect.Y));
            }
        }

        void setFireArrowRotation()
        {
            // Angles: front 0, down Pi/2, back Pi, up 3Pi/2. The origin X is minus half the sprite
            // width, so 90 / 2 gives -45, and 7.5 equals half the 15-pixel arrow frame height
            // given in the constructor.
            switch (currentFireDirection)
            {
                case fireDirection.back:

                    fireArrows.setRotation(MathHelper.Pi, new Vector2(-SpriteRect.Width / 2, 7.5f));
                    break;
                case fireDirection.down:
                    fireArrows.setRotation(MathHelper.PiOver2, new Vector2(-SpriteRect.Width / 2, 7.5f));
                    break;
                case fireDirection.front:
                    fireArrows.setRotation(0, new Vector2(-SpriteRect.Width / 2, 7.5f));
                    break;
                case fireDirection.up:
                    fireArrows.setRotation(MathHelper.Pi + MathHelper.PiOver2, new Vector2(-SpriteRect.Width / 2, 7.5f));
                    break;
            }
        }


        /// <summary>
        /// Moves by stick deflection times Speed each update, so full deflection moves Speed
        /// pixels; the keyboard does not move the ship here.
        /// </summary>
        public void movePlayer()
        {

            if (isAlive == true)
            {
                Position.X += GamePad.GetState(PlayerOne).ThumbSticks.Left.X * Speed;
                // Subtracted because stick up is positive while screen Y grows downward.
                Position.Y -= GamePad.GetState(PlayerOne).ThumbSticks.Left.Y * Speed;

                // The 0.1 dead zone only picks the animation; smaller deflections still move the
                // ship slightly above.
                if (GamePad.GetState(PlayerOne).ThumbSticks.Left.X > 0.1f || GamePad.GetState(PlayerOne).ThumbSticks.Left.X < -0.1f || GamePad.GetState(PlayerOne).ThumbSticks.Left.Y > 0.1f || GamePad.GetState(PlayerOne).ThumbSticks.Left.Y < -0.1f)
                {
                    currentShipState = ShipState.moving;
                }
                else
                {
                    currentShipState = ShipState.still;

                }




                // Clamps the ship 0.1 inside each edge, using SpriteRect from the last Update;
                // with a 1280-wide area and a 90-wide sprite, the right limit is 1189.9.
                if (Position.X < 0)
                {
                    Position.X = 0.1f;
                }
                if (Position.X > GraphicsWidth - SpriteRect.Width)
                {
                    Position.X = GraphicsWidth - SpriteRect.Width - 0.1f;
                }

                if (Position.Y < 0)
                {
                    Position.Y = 0.1f;
                }
                if (Position.Y > GraphicsHeight - SpriteRect.Height)
                {
                    Position.Y = GraphicsHeight - SpriteRect.Height - 0.1f;
                }


            }
        }


        /// <summary>
        /// Counts free bullets with a full scan; the result is 0 when every bullet is in flight.
        /// </summary>
        public int howManyAvailableBullets()
        {
            int availableBullets = 0;

            for (int i = 0; i < Max_Bullets; i++)
            {
                if (theBullets[i].isAlive == false)
                {
                    availableBullets += 1;


                }
            }
            return availableBullets;
        }


        /// <summary>
        /// Returns the free bullet with the lowest index, or null when all are alive, so callers
        /// must handle null.
        /// </summary>
        public BulletObject findAvailableBullet()
        {
            for (int i = 0; i < Max_Bullets; i++)
            {
                if (theBullets[i].isAlive == false)
                {
                    return theBullets[i];
                }
            }
            return null;
        }


        /// <summary>
        /// Calls RemoveBullet on every slot in the pool, whether in flight or not.
        /// </summary>
        public void removeBullets()
        {
            foreach (BulletObject boolies in theBullets)
            {
                boolies.RemoveBullet();
            }


        }

        /// <summary>
        /// The explosion takes the ship's current SpriteRect, so it must be set before Position
        /// moves. The ship is then parked at (1500, 1500) with SpriteRect synced, and the next
        /// Update puts the hitboxes there too.
        /// </summary>
        public void loseLife()
        {
            // Lives are only decremented here; resetLives restores maxLives.
            lives -= 1;
            isAlive = false;
            showExplosion = true;

            explosion.setAnimate();
            explosion.setDestRect(SpriteRect);
            Position = new Vector2(1500.0f);
            updateSpriteRect(Position);

            isPlayerRespawning = true;
            


        }

        public void resetLives()
        {
            lives = maxLives;

        }

        public void respawn(Song songToResume)
        {
            // Plays the given song through MediaPlayer; lives are left unchanged.
            MediaPlayer.Play(songToResume);
            // SpriteRect is already scaled, so a 90x67 rect puts the ship at (595, 327), centred
            // on 640x360.
            Position = new Vector2(640 - SpriteRect.Width / 2, 360 - SpriteRect.Height / 2);
            
            isAlive = true;
            isPlayerRespawning = false;
            // The death explosion is not drawn over the new ship.
            showExplosion = false;
            // Respawn always faces front, and the arrows turn to match.
            currentFireDirection = fireDirection.front;
            setFireArrowRotation();





        }

        public void setPlayerPad(PlayerIndex playersPad)
        {
            // Until this is called, PlayerOne holds the default PlayerIndex.One.
            PlayerOne = playersPad;
        }



        /// <summary>
        /// Copies Position's truncated coordinates into SpriteRect and keeps its size.
        /// </summary>
        void updateSpriteRect(Vector2 theVector)
        {
            SpriteRect.X = (int)Position.X;
            SpriteRect.Y = (int)Position.Y;

        }

        /// <summary>
        /// Uses integer halves of the sprite size, so for 90x67 the offset is (45, 33).
        /// </summary>
        public Vector2 getCentre()
        {
            return new Vector2(Position.X + SpriteRect.Width / 2, Position.Y + SpriteRect.Height / 2);
        }

        /// <summary>
        /// True when any of the four hitboxes overlaps the rectangle; the hitboxes hold their
        /// positions from the last Update.
        /// </summary>
        public bool checkForCollision(Rectangle rectangle)
        {
            for (int i = 0; i < 4; i++)
            {
                if (collisionRect[i].Intersects(rectangle))
                {

                    return true;

                }

            }


            return false;
        }

        /// <summary>
        /// The same test against a rotated rectangle, using its own Intersects with each hitbox.
        /// </summary>
        public bool checkForCollision(RotatedRectangle rectangle)
        {
            for (int i = 0; i < 4; i++)
            {

                if (rectangle.Intersects(collisionRect[i]))
                {
                    return true;

                }


            }

            return false;
        }
        /// <summary>
        /// Centres on (640, 360) like respawn and faces front, but does not re-rotate the arrows.
        /// </summary>
        public void resetPosition()
        {
            //set player Position
            Position = new Vector2(640 - SpriteRect.Width / 2, 360 - SpriteRect.Height / 2);
            currentFireDirection = fireDirection.front;
        }

    }
}
