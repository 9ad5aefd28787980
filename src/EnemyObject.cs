/*
 * Runs one reusable enemy ship: spawning it with a type, position, heading and velocity, moving it
 * each frame, switching its velocity after a set travel, drawing it, firing patterned volleys from
 * its own bullet pool and exploding it on removal. Each spawnEnemy overload sets the state and
 * then calls shipSelection, which picks the sheet rectangle, collision size, bullet speed and
 * on-screen bullet limit for the type. Update should run each frame before fire or facePlayer,
 * because it refreshes SpriteRect, the centre points and rotationInDegrees that they read.
 * removeEnemy clears isAlive and parks the ship at (-200,-200), while its bullets and explosion
 * keep updating until a later spawn revives it. The sheet rectangles sit in a static array shared
 * by all instances and rebuilt by each constructor.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    /// <summary>
    /// Position, Velocity, Speed, Scale, rotation, the rotated collision rectangle and the adjusted
    /// rectangles are not declared here and come from SpriteClass.
    /// </summary>
    public class EnemyObject : SpriteClass
    {
        Texture2D blueSquare;
        /// <summary>
        /// Length of the bullet pool, fixed by the constructor; every loop over the pool runs to
        /// this bound.
        /// </summary>
        int max_Bullets;
        /// <summary>
        /// Type chosen at spawn. Types 1 to 8 select sheet rectangles and fire patterns, 0 falls to
        /// the default sizes, and values above 8 throw in shipSelection because enemyRects has nine
        /// slots.
        /// </summary>
        int shipType;
        /// <summary>
        /// Rotation converted to whole degrees at the end of each Update. fire matches it against
        /// exact angles, so a heading missing from a type's case list gets no pattern set up for
        /// it.
        /// </summary>
        int rotationInDegrees;
        /// <summary>
        /// Points returned by removeEnemy; set to 10 by the constructor and not changed anywhere in
        /// this class.
        /// </summary>
        public int scoreToGive {get; private set;}
        /// <summary>
        /// Per-type limit set by shipSelection. howManyBulletsOnScreen inspects only this many
        /// leading pool slots, so it must not exceed the pool length.
        /// </summary>
        public int maxBulletsOnScreen {get; private set;}
        /// <summary>
        /// Index handed to BulletObject for the bullet's look. fire sets it for types 1 to 3, and
        /// shipSelection sets 15 for types 7 and 8. Types 4 and 5 use whatever value it already
        /// holds.
        /// </summary>
        int bulletType;
        /// <summary>
        /// Number of frames at an unchanged Velocity before Update swaps to changeVelocityTo; reset
        /// to 20 after each swap.
        /// </summary>
        public int changeVelocityAtFactor;

        /// <summary>
        /// Speed passed to each bullet on firing: 3 for every type except type 2, which uses 6.
        /// </summary>
        float bulletSpeed;
        /// <summary>
        /// Set by removeEnemy. While true, the explosion is updated and drawn even though the ship
        /// is dead.
        /// </summary>
        bool showExplosion;

        public bool fireEnabled {get; private set;}
        /// <summary>
        /// Becomes true once the ship has been fully on screen or has travelled far enough. Only
        /// then do the off-screen bounds in Update remove it, so a ship spawned outside the window
        /// can fly in without being removed at once.
        /// </summary>
        public bool canBeRemoved;
        /// <summary>
        /// Chooses between the single aimed shot and the fixed patterns in fire, and adds a half
        /// turn to the drawn rotation.
        /// </summary>
        public bool isToFacePlayer;
        /// <summary>
        /// Set only by the spawn overloads and cleared by setChangeVelocityTo; nothing in this
        /// class reads it.
        /// </summary>
        public bool toChargePlayer {get; private set;}
        
        /// <summary>
        /// Centre of the scaled sprite measured from Position, refreshed by Update; facePlayer
        /// rotates around this point.
        /// </summary>
        Vector2 currentCentrePoint;
        /// <summary>
        /// Last target given to facePlayer; the aimed shot in fire heads toward it.
        /// </summary>
        public Vector2 vectToFace;
        /// <summary>
        /// Sum of unscaled Velocity since the spawn or the last velocity change, not of the pixels
        /// actually moved. It drives both the removal threshold and the velocity switch.
        /// </summary>
        public Vector2 distanceTravelled;
        /// <summary>
        /// Velocity adopted after changeVelocityAtFactor frames. The third spawn overload leaves
        /// the previous value in place.
        /// </summary>
        public Vector2 changeVelocityTo {get; private set;}

        public RotationClass rotationObject;

        /// <summary>
        /// Fixed pool of bullets owned by this enemy. Slots are reused by checking isAlive rather
        /// than by allocating new bullets.
        /// </summary>
        public BulletObject[] enemyBullets;
        /// <summary>
        /// Static sheet rectangles indexed by ship type, shared by every instance and by
        /// enemyScaledRect. Each constructor replaces the array, and slot 0 stays an empty
        /// rectangle.
        /// </summary>
        private static Rectangle[] enemyRects;

        /// <summary>
        /// Animation placed and started by removeEnemy at the ship's last centre and rotation.
        /// </summary>
        public AnimatedObject explosion {get; private set;}

        public EnemyObject(Texture2D spritetexture, Texture2D explosion, Texture2D bulletSheet, int maxBullets)
        {
            // Starts dead and parked at (-200,-200), so a pooled enemy is neither moved nor drawn
            // until spawnEnemy revives it.
            isAlive = false;
            SpriteTexture = spritetexture;
            Position = new Vector2(-200f, -200f);
            canBeRemoved = false;
            scoreToGive = 10;
            // Half scale. enemyScaledRect hard-codes the same 0.5, so the two values have to
            // change together.
            Scale = 0.5f;
            max_Bullets = maxBullets;
            showExplosion = false;  
            this.explosion = new AnimatedObject(explosion, 1f, 50f, 15, 0, 90, 90, new Rectangle(0, 0, 90, 90), explosionColumn: 1);
            Speed= 2.5f;
            
            rotationObject = new RotationClass();

            // Every bullet is created up front from the same sheet. The pool size also sizes the
            // per-call arrays in fire, so types 4, 5, 7 and 8 need at least 3, 4, 4 and 8 slots.
            enemyBullets = new BulletObject[maxBullets];
            for(int b=0; b < maxBullets;b++)
            {
                enemyBullets[b] = new BulletObject(bulletSheet);
            }

            enemyRects = new Rectangle[9];

            for(int r = 0; r < 9; r++)
            {
                enemyRects[r] = new Rectangle(0, 0, 0, 0);
            }
            setEnemyRectangles();
        }
        /// <summary>
        /// Assigns nothing: the pool, explosion and rotation helper stay null, and this path does
        /// not build the static rectangles.
        /// </summary>
        public EnemyObject(){}

        public override void Update(GameTime gameTime)
        {
            // Provisional rectangle from Position and the scaled source size, used by the removal
            // checks below. It is replaced near the end of Update by the centre-based rectangle.
            SpriteRect = new Rectangle((int)Position.X, (int)Position.Y, (int)(sourceRect.Width * Scale), (int)(sourceRect.Height * Scale));
            if(isAlive)
            {
                // Example: Velocity (0,1) with Speed 2.5 moves Position 2.5 pixels a frame. The
                // collision rectangle moves by the truncated integer 2, and distanceTravelled
                // grows by only 1.
                Position += Velocity * Speed;
                rotatedCollisionRect.ChangePosition((int)(Velocity.X * Speed), (int)(Velocity.Y * Speed));
                distanceTravelled += Velocity;
            }    

            // The off-screen limits apply only once canBeRemoved is set. The top and left limits
            // sit 400 pixels beyond a full scaled sprite past the edge, while the bottom and right
            // limits are fixed at 1170 and 1730.
            if(canBeRemoved && isAlive)
            {
                if(SpriteRect.Y > 1170)
                {
                    // Off-screen removal goes through removeEnemy, so it also starts the explosion
                    // and, for types 7 and 8, a final volley. The returned score is discarded
                    // here.
                    removeEnemy();
                }
                if(SpriteRect.Y < -sourceRect.Height * Scale -400)
                {
                    removeEnemy();
                }
                if(SpriteRect.X > 1730)
                {
                    removeEnemy();
                }
                if(SpriteRect.X < -sourceRect.Width * Scale - 400)
                {
                    removeEnemy();
                }
            }
            else
            {
                // Reached while the ship is not yet removable, or is dead. It arms removal once
                // the whole scaled sprite lies strictly inside the window, or once
                // distanceTravelled passes 1500 horizontally or 1000 vertically, which covers
                // paths that never enter the screen.
                if(SpriteRect.Y > 0 && SpriteRect.Y < GraphicsHeight - sourceRect.Height * Scale && SpriteRect.X > 0 && SpriteRect.X < GraphicsWidth - sourceRect.Width * Scale)
                {
                    canBeRemoved = true;
                }
                else if(distanceTravelled.X > 1500 || distanceTravelled.X < -1500 || distanceTravelled.Y > 1000 || distanceTravelled.Y < -1000)
                {
                    canBeRemoved = true;
                }
            }

            // The switch needs exact equality, so it fires after changeVelocityAtFactor frames at
            // an unchanged Velocity. Example: with Velocity (0,1) and factor 40, after 40 frames
            // distanceTravelled is (0,40), which equals (0,1)*40. Velocity becomes
            // changeVelocityTo, the tally resets and the next switch waits 20 frames. With a zero
            // Velocity the test holds on every frame.
            if(isAlive && distanceTravelled == Velocity * changeVelocityAtFactor)
            {
                Velocity = changeVelocityTo;
                distanceTravelled = new Vector2(0f, 0f);
                changeVelocityAtFactor = 20;
            }

            if(showExplosion)
            {
                explosion.Update(gameTime);
            }

            // Bullets are updated whether or not the ship is alive, so shots fired before death
            // keep flying.
            for(int i=0; i < max_Bullets; i++)
            {
                enemyBullets[i].Update(gameTime);
            }

            // Types 7 and 8 cycle the bullet look: 17, 18 and 19 advance in a loop, and any other
            // value, such as the 15 that shipSelection gives these types, passes on unchanged.
            // Type 7 does this every frame. Type 8 does it only when an axis of distanceTravelled
            // is a multiple of 5, which on a purely horizontal or vertical path is every frame
            // because the other axis stays 0.
            if(shipType == 7 || (shipType == 8 && (distanceTravelled.X % 5 == 0 || distanceTravelled.Y %5 == 0)))
            {
                if(bulletType == 17)
                {
                    bulletType = 18;
                }
                else if(bulletType == 18)
                {
                    bulletType = 19;
                }
                else if(bulletType == 19)
                {
                    bulletType = 17;
                }

                foreach(BulletObject b in enemyBullets)
                {
                    b.chooseBullet(bulletType);
                }
            }
            // Built from Position and half the scaled source size, so it tracks the sprite's draw
            // position rather than the collision rectangle.
            currentCentrePoint = new Vector2(Position.X + sourceRect.Width * Scale / 2, Position.Y + (sourceRect.Height / 2) * Scale);

            // From here SpriteRect holds the collision rectangle shifted so that its X and Y are
            // that rectangle's centre. Draw and fire read this centre-based form, and removeEnemy
            // reads the same rectangle through aPositionAdjusted.
            SpriteRect = aPositionAdjusted = new Rectangle(rotatedCollisionRect.X + (rotatedCollisionRect.Width / 2), rotatedCollisionRect.Y + (rotatedCollisionRect.Height / 2), 
                                                            rotatedCollisionRect.Width, rotatedCollisionRect.Height);
            aVecPositionAdjusted = new Vector2(rotatedCollisionRect.X + rotatedCollisionRect.Width / 2, rotatedCollisionRect.Y + rotatedCollisionRect.Height/2);
            rotationInDegrees = rotationObject.toDegrees(rotation);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spritebatch)
        {

            // Live bullets are drawn before the ship.
            for(int i=0; i < max_Bullets; i++)
            {
                if(enemyBullets[i].isAlive)
                {
                    enemyBullets[i].Draw(gameTime, spritebatch);
                }
            }


            // Both branches draw at the collision rectangle's centre, with the origin at
            // (SpriteRect.Width, SpriteRect.Height) in source pixels. The facing branch adds pi to
            // the angle computed by facePlayer.
            if(isAlive && isToFacePlayer)
            {
                spritebatch.Draw(this.SpriteTexture,
                new Vector2(rotatedCollisionRect.X + (rotatedCollisionRect.Width / 2), rotatedCollisionRect.Y + (rotatedCollisionRect.Height / 2)),
                this.sourceRect,
                Color.White,
                (float)(rotation + Math.PI),
                new Vector2(SpriteRect.Width,SpriteRect.Height),
                Scale,
                SpriteEffects.None,
                0.1f);
            }
            else if(isAlive && !isToFacePlayer)
            {
                spritebatch.Draw(this.SpriteTexture,
                new Vector2(rotatedCollisionRect.X + (rotatedCollisionRect.Width / 2), rotatedCollisionRect.Y + (rotatedCollisionRect.Height / 2)),
                this.sourceRect,
                Color.White,
                rotation,
                new Vector2(SpriteRect.Width,SpriteRect.Height),
                Scale,
                SpriteEffects.None,
                0.1f);
            }

            if(showExplosion)
            {
                explosion.Draw(spritebatch);
            }

            base.Draw(gameTime, spritebatch);
        }
      
        /// <summary>
        /// Spawns with an explicit travel count and follow-on velocity. toChargePlayer keeps its
        /// earlier value, and shipSelection then sets the sizes and, for listed angles, the
        /// rotation.
        /// </summary>
        public void spawnEnemy(Vector2 position, Vector2 velocity, int shipType, int spawnRotation, bool facePlayer, 
                                int changeVelocityAtFactor, Vector2 changeVelocityTo, bool enableFire)
        {
            isToFacePlayer = facePlayer;
            isAlive = true;
            canBeRemoved = false;
            Position = position;
            Velocity = velocity;
            this.changeVelocityAtFactor = changeVelocityAtFactor;
            this.changeVelocityTo = changeVelocityTo;
            this.shipType = shipType;
            distanceTravelled = new Vector2(0f, 0f);
            fireEnabled = enableFire;

            shipSelection(shipType, spawnRotation);
        }
        /// <summary>
        /// Spawns with no course change: changeVelocityTo equals the starting velocity, so the
        /// periodic switch keeps the same heading. Here enableFire comes before facePlayer, the
        /// reverse of the other two overloads.
        /// </summary>
        public void spawnEnemy(Vector2 startPosition, Vector2 velocity, int shipType, int spawnRotation, bool enableFire, bool facePlayer)
        {
            isToFacePlayer = facePlayer;
            isAlive = true;
            canBeRemoved = false;
            Position = startPosition;
            Velocity = velocity;
            // Types above 6 wait 80 frames for the first switch; the others wait 40.
            if(shipType > 6){changeVelocityAtFactor=80;} else {changeVelocityAtFactor=40;}
            changeVelocityTo = velocity;
            this.shipType = shipType;
            distanceTravelled = new Vector2(0f, 0f);
            fireEnabled = enableFire;
            toChargePlayer = false;

            shipSelection(shipType, spawnRotation);
        }

        /// <summary>
        /// Spawns with a charge flag and keeps the previous changeVelocityTo; setChangeVelocityTo
        /// aims it at a target.
        /// </summary>
        public void spawnEnemy(Vector2 startPosition, Vector2 velocity, int shipType, int spawnRotation, bool facePlayer,
                                int changeVelocityAtFactor, bool chargePlayer, bool enableFire)
        {
            isAlive = true;
            canBeRemoved = false;
            distanceTravelled = new Vector2(0f, 0f);
            Position = startPosition;
            Velocity = velocity;
            this.shipType = shipType;
            // The raw degree number is stored as radians here. shipSelection replaces it only for
            // the eight listed angles, so any other angle keeps this value.
            rotation = spawnRotation;
            isToFacePlayer = facePlayer;
            this.changeVelocityAtFactor = changeVelocityAtFactor;
            toChargePlayer = chargePlayer;
            fireEnabled = enableFire;

            shipSelection(shipType, spawnRotation);
        }
        
        /// <summary>
        /// Order matters: the final volley of types 7 and 8 runs while isAlive is still true,
        /// because fire skips its patterns for a dead ship.
        /// </summary>
        public int removeEnemy() //this is when an enemy is killed, onto when it is removed
        {
            // The explosion is placed at the centre-based rectangle from the last Update.
            explosion.setDestRect(aPositionAdjusted);
            explosion.setRotation(rotation);
            
            if(shipType == 7 || shipType == 8)
            {
                fire();
            }
            Position = new Vector2(-200f);
            isAlive = false; 
            showExplosion = true;
            explosion.setAnimate(shipType, rotation);
            return scoreToGive;
        }

        /// <summary>
        /// Clears every pooled bullet, including ones still in flight.
        /// </summary>
        public void removeBullets()
        {
            foreach(BulletObject b in enemyBullets)
            {
                b.RemoveBullet();
            }
        }

        /// <summary>
        /// Uses currentCentrePoint from the last Update. The target is kept for the aimed shot in
        /// fire.
        /// </summary>
        public void facePlayer(Vector2 target)
        {
            rotation = (float)rotationObject.RotateTowards(target, currentCentrePoint, rotation);
            vectToFace = target;
        }
        /// <summary>
        /// Counts free slots across the whole pool. fire compares this count with its shot count
        /// before calling findAvailableBullet.
        /// </summary>
        public int howManyAvailableBullets()
        {
            int available = 0;
            for(int i = 0; i < max_Bullets; i++)
            {
                if(!enemyBullets[i].isAlive)
                {
                    available += 1;
                }
            }
            return available;
        }

        /// <summary>
        /// Counts live bullets only in slots 0 to maxBulletsOnScreen-1; findAvailableBullet hands
        /// out the lowest free slot first. Before any spawn, maxBulletsOnScreen is 0 and the result
        /// is 0.
        /// </summary>
        public int howManyBulletsOnScreen() //how many available bullets there are depends on how many can be on screen at once AND how many bullets are actually on the screen
        {
            int onScreen = 0;
            for(int i = 0; i < maxBulletsOnScreen; i++)
            {
                if(enemyBullets[i].isAlive)
                {
                    onScreen += 1;
                }
            }
            return onScreen;
        }

        /// <summary>
        /// Returns the lowest-index free bullet, or null when all are live. fire guards each use
        /// with howManyAvailableBullets.
        /// </summary>
        public BulletObject findAvailableBullet()
        {
            for(int i=0; i < max_Bullets; i++)
            {
                if(!enemyBullets[i].isAlive)
                {
                    return enemyBullets[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Reads enemyRects before the switches, so a type above 8 throws here. Type 0 takes the
        /// empty slot 0 and then gets the default sheet rectangle.
        /// </summary>
        private void shipSelection(int shipType, int spawnRotation)
        {
            sourceRect = enemyRects[shipType];
            // Only the eight multiples of 45 set rotation and the collision rectangle's rotation;
            // any other value leaves both as they were.
            switch (spawnRotation)
            {
                case 0:
                    rotation = 0;
                    rotatedCollisionRect.Rotation = 0;
                    break;
                case 45:
                    rotatedCollisionRect.Rotation = rotation = (float)(1 * Math.PI/4);
                    break;
                case 90:
                    rotatedCollisionRect.Rotation = rotation = (float)(Math.PI/2);
                    break;
                case 135:
                    rotatedCollisionRect.Rotation= rotation = (float)(3f*Math.PI /4);
                    break;
                case 180:
                    rotatedCollisionRect.Rotation = rotation = (float)(Math.PI);
                    break;
                case 225:
                    rotatedCollisionRect.Rotation = rotation = (float)(5f*Math.PI /4);
                    break;
                case 270:
                    rotatedCollisionRect.Rotation = rotation = (float)(3f*Math.PI / 2f);
                    break;
                case 315:
                    rotatedCollisionRect.Rotation = rotation = (float)(7f * Math.PI /4f);
                    break;
            }
            // Collision sizes are the listed sizes times Scale, so type 1 at Scale 0.5 gets 41 by
            // 39 from 83 by 79. The rectangle starts at the truncated Position.
            switch (shipType)
            {
                case 1:
                    
                    rotatedCollisionRect.CollisionRectangle = new Rectangle((int)Position.X, (int)Position.Y, (int)(83 * Scale), (int)(79 * Scale));
                    bulletSpeed = 3f;
                    maxBulletsOnScreen = 2;
                    break;
                case 2:
                    rotatedCollisionRect.CollisionRectangle = new Rectangle((int)Position.X, (int)Position.Y, (int)(91 * Scale), (int)(74 * Scale));
                    bulletSpeed = 6f;
                    maxBulletsOnScreen = 3;
                    break;
                case 3:
                    rotatedCollisionRect.CollisionRectangle = new Rectangle((int)Position.X, (int)Position.Y, (int)(104 * Scale), (int)(86 * Scale));
                    bulletSpeed = 3f;
                    maxBulletsOnScreen = 2;
                    break;
                case 4:
                    rotatedCollisionRect.CollisionRectangle = new Rectangle((int)Position.X, (int)Position.Y, (int)(106 * Scale), (int)(92 * Scale));
                    bulletSpeed = 3f;
                    maxBulletsOnScreen = 3;
                    break;
                case 5:
                    rotatedCollisionRect.CollisionRectangle = new Rectangle((int)Position.X, (int)Position.Y, (int)(111 * Scale), (int)(88 * Scale));
                    bulletSpeed = 3f;
                    maxBulletsOnScreen = 3;
                    break;
                case 6:
                    rotatedCollisionRect.CollisionRectangle = new Rectangle((int)Position.X, (int)Position.Y, (int)(77 * Scale), (int)(102 * Scale));
                    bulletSpeed = 3f;
                    maxBulletsOnScreen = 3; 
                    break;
                case 7:
                    rotatedCollisionRect.CollisionRectangle = new Rectangle((int)Position.X, (int)Position.Y, (int)(83 * Scale), (int)(85 * Scale));
                    bulletSpeed = 3f;
                    maxBulletsOnScreen = 7;
                    bulletType = 15;
                    break;
                case 8:
                    rotatedCollisionRect.CollisionRectangle = new Rectangle((int)Position.X, (int)Position.Y, (int)(86 * Scale), (int)(84 * Scale));
                    bulletSpeed = 3f;
                    bulletType = 15;
                    maxBulletsOnScreen = 3;
                    break;
                // Reached only by type 0, since other values either match a case or throw earlier.
                // It sets no collision rectangle or bullet type, so the previous ones stay.
                default:
                    sourceRect = new Rectangle(6, 13, 99, 93);
                    bulletSpeed = 3f;
                    maxBulletsOnScreen = 3;
                    break;
            }
        }

        /// <summary>
        /// Builds the volley for the current type and heading from the centre-based SpriteRect.
        /// Patterns run only for a live, non-facing ship with firing enabled, while a facing ship
        /// instead sends one aimed bullet. Each pattern checks the free count once before its
        /// shots.
        /// </summary>
        public void fire()
        {
            // Sized by the pool, so a pattern that fills more entries than the pool holds throws
            // here. Unfilled entries stay zero vectors.
            Vector2[] directionVectors = new Vector2[max_Bullets];
            Vector2[] positionVectors = new Vector2[max_Bullets];
            if(!isToFacePlayer && isAlive && fireEnabled)
            {
                switch (shipType)
                {
                    // Type 1 fires one bullet in the heading's direction, but only when at least
                    // two slots are free.
                    case 1:
                        bulletType = 0;
                        switch (rotationInDegrees)
                        {
                            case 0:
                                if(howManyAvailableBullets() > 1)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(0, 1), bulletType, bulletSpeed);
                                }
                                break;
                            case 45:
                                if(howManyAvailableBullets() > 1)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(-1, 1), bulletType, bulletSpeed);
                                }
                                break;
                            case 90:
                                if(howManyAvailableBullets() > 1)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(-5.5f, 0), bulletType, bulletSpeed);
                                }
                                break;
                            case 135:
                                if(howManyAvailableBullets() > 1)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(-1, -1), bulletType, bulletSpeed);
                                }
                                break;
                            case 180:
                                if(howManyAvailableBullets() > 1)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(0, -1), bulletType, bulletSpeed);
                                }
                                break;
                            case 225:
                                if(howManyAvailableBullets() > 1)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(1, -1), bulletType, bulletSpeed);
                                }
                                break;
                            case 270:
                                if(howManyAvailableBullets() > 1)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(1, 0), bulletType, bulletSpeed);
                                }
                                break;
                            case 315:
                                if(howManyAvailableBullets() > 1)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(1, 1), bulletType, bulletSpeed);
                                }
                                break;
                        }
                        break;
                    // Type 2 fires one bullet from an offset inside the sprite and needs three
                    // free slots; only the four right angles are handled. The 90-degree offset is
                    // multiplied by Scale, while the others are not.
                    case 2:
                        bulletType = 0;
                        switch (rotationInDegrees)
                        {
                            case 0:
                                if(howManyAvailableBullets() > 2)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2((SpriteRect.Width/2) - BulletObject.bulletSourceRect[bulletType].Width / 2, SpriteRect.Height/2), new Vector2(0f, 1f),bulletType, bulletSpeed);
                                }
                                
                                break;
                            case 90:
                                if(howManyAvailableBullets() > 2)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(SpriteRect.Width * Scale / 2 - BulletObject.bulletSourceRect[bulletType].Width, SpriteRect.Height* Scale / 2 - (BulletObject.bulletSourceRect[bulletType].Height + 3)), new Vector2(-1f, 0f),bulletType, bulletSpeed);
                                }
                                
                                break;
                            case 180:
                                if(howManyAvailableBullets() > 2)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(SpriteRect.Width/2 - 13 - BulletObject.bulletSourceRect[bulletType].Width / 2, SpriteRect.Height/2 - 12), new Vector2(0f, -1f),bulletType, bulletSpeed);
                                }
                                
                                break;
                            case 270:
                                if(howManyAvailableBullets() > 2)
                                {
                                    findAvailableBullet().fire(SpriteRect, new Vector2(SpriteRect.Width  / 2, SpriteRect.Height/2 - BulletObject.bulletSourceRect[bulletType].Height/2 - 12), new Vector2(1f, 0f),bulletType, bulletSpeed);
                                }
                                
                                break;
                        }
                        break;
                    // Type 3 fires a two-bullet fan at the four right angles. At any other heading
                    // the direction entries stay zero, yet the two shots still go out when two
                    // slots are free.
                    case 3:
                        bulletType = 3;
                        switch (rotationInDegrees)
                        {
                            case 0:
                                directionVectors[0] = new Vector2(0.5f, 1f);
                                directionVectors[1] = new Vector2(-0.5f, 1f);
                                break;
                            case 90:
                                directionVectors[0] = new Vector2(-1f, 0.5f);
                                directionVectors[1] = new Vector2(-1f, -0.5f);
                                break;
                            case 180:
                                directionVectors[0] = new Vector2(-0.5f, -1f);
                                directionVectors[1] = new Vector2(0.5f, -1f);
                                break;
                            case 270:
                                directionVectors[0] = new Vector2(1f, 0.5f);
                                directionVectors[1] = new Vector2(1f, -0.5f);
                                break;
                        }
                        if(howManyAvailableBullets() > 1)
                        {
                            findAvailableBullet().fire(SpriteRect, directionVectors[0], bulletType, bulletSpeed);
                            findAvailableBullet().fire(SpriteRect, directionVectors[1], bulletType, bulletSpeed);
                        }
                        break;
                    // Type 4 fires a three-way spread from one shared offset and needs three free
                    // slots. bulletType is not set here, so the bullets use its last value.
                    case 4:
                        switch (rotationInDegrees)
                        {
                            case 0:
                                positionVectors[0] = new Vector2((SpriteRect.Width / 2 - BulletObject.bulletSourceRect[bulletType].Width / 2) + 8, (SpriteRect.Height - BulletObject.bulletSourceRect[bulletType].Height));
                                directionVectors[0] = new Vector2(1f, 1f);
                                directionVectors[1] = new Vector2(0f, 1f);
                                directionVectors[2] = new Vector2(-1f, 1f);
                                break;
                            case 90:
                                positionVectors[0] = new Vector2(SpriteRect.Width / 2 - BulletObject.bulletSourceRect[bulletType].Width / 2 - 20, SpriteRect.Height - BulletObject.bulletSourceRect[bulletType].Height - 20);
                                directionVectors[0] = new Vector2(-1f, -1f);
                                directionVectors[1] = new Vector2(-1f, 0f);
                                directionVectors[2] = new Vector2(-1f, 1f);
                                break;
                            case 180:
                                positionVectors[0] = new Vector2((SpriteRect.Width / 2 - BulletObject.bulletSourceRect[bulletType].Width / 2) - 5, 0);
                                directionVectors[0] = new Vector2(1f, -1f);
                                directionVectors[1] = new Vector2(0f, -1f);
                                directionVectors[2] = new Vector2(-1f, -1f);
                                break;
                            case 270:
                                positionVectors[0] = new Vector2(SpriteRect.Width / 2 - BulletObject.bulletSourceRect[bulletType].Width / 2 + 20, SpriteRect.Height - BulletObject.bulletSourceRect[bulletType].Height - 30);
                                directionVectors[0] = new Vector2(1f, -1f);
                                directionVectors[1] = new Vector2(1f, 0f);
                                directionVectors[2] = new Vector2(1f, 1f);
                                break;
                        }
                        if(howManyAvailableBullets() > 2)
                        {
                            findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[0], bulletType, bulletSpeed);
                            findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[1], bulletType, bulletSpeed);
                            findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[2], bulletType, bulletSpeed);
                        }
                        break;
                    // Type 5 fires four bullets from one offset and needs four free slots. The
                    // outer directions such as (-1.5,0.5) are longer vectors than the inner ones
                    // such as (-0.75,0.75).
                    case 5:
                        switch (rotationInDegrees)
                        {
                            case 0:
                                positionVectors[0] = new Vector2((SpriteRect.Width / 2 - BulletObject.bulletSourceRect[bulletType].Width / 2) + 8, (SpriteRect.Height - BulletObject.bulletSourceRect[bulletType].Height));
                                directionVectors[0] = new Vector2(-1.5f, 0.5f);
                                directionVectors[1] = new Vector2(-0.75f, 0.75f);
                                directionVectors[2] = new Vector2(0.75f, 0.75f);
                                directionVectors[3] = new Vector2(1.5f, 0.5f);
                                break;
                            case 90:
                                positionVectors[0] = new Vector2(SpriteRect.Width / 2 - BulletObject.bulletSourceRect[bulletType].Width / 2 - 20, SpriteRect.Height - BulletObject.bulletSourceRect[bulletType].Height - 20);
                                directionVectors[0] = new Vector2(-0.5f, -1.5f);
                                directionVectors[1] = new Vector2(-0.75f, -0.75f);
                                directionVectors[2] = new Vector2(-0.75f, 0.75f);
                                directionVectors[3] = new Vector2(-0.5f, 1.5f);
                                break;
                            case 180:
                                positionVectors[0] = new Vector2((SpriteRect.Width / 2 - BulletObject.bulletSourceRect[bulletType].Width / 2) - 5, 0);
                                directionVectors[0] = new Vector2(-1.5f, -0.5f);
                                directionVectors[1] = new Vector2(-0.75f, -0.75f);
                                directionVectors[2] = new Vector2(0.75f, -0.75f);
                                directionVectors[3] = new Vector2(1.5f, -0.5f);
                                break;
                            case 270:
                                positionVectors[0] = new Vector2((SpriteRect.Width / 2 - BulletObject.bulletSourceRect[bulletType].Width / 2) + 20, SpriteRect.Height - BulletObject.bulletSourceRect[bulletType].Height - 30);
                                directionVectors[0] = new Vector2(0.5f, -1.5f);
                                directionVectors[1] = new Vector2(0.75f, -0.75f);
                                directionVectors[2] = new Vector2(0.75f, 0.75f);
                                directionVectors[3] = new Vector2(0.5f, 1.5f);
                                break;
                        }
                        if(howManyAvailableBullets() > 3)
                        {
                            findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[0], bulletType, bulletSpeed);
                            findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[1], bulletType, bulletSpeed);
                            findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[2], bulletType, bulletSpeed);
                            findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[3], bulletType, bulletSpeed);

                        }
                        break;
                    // Type 7 fires a cross of four bullets, left, up, right and down, whatever the
                    // heading. Only the start offset depends on the heading, with Height used for
                    // X and Width for Y at 90 and 270.
                    case 7:
                        switch (rotationInDegrees)
                        {
                            case 0:
                                positionVectors[0] = new Vector2(SpriteRect.Width* Scale / 2 - 14, SpriteRect.Height* Scale / 2 - 12);
                                break;
                            case 90:
                                positionVectors[0] = new Vector2(SpriteRect.Height* Scale / 2 - 20, SpriteRect.Width * Scale / 2 - 12); 
                                break;
                            case 180:
                                positionVectors[0] = new Vector2(SpriteRect.Width* Scale / 2 - 16, SpriteRect.Height* Scale / 2 - 20); 
                                break;
                            case 270:
                                positionVectors[0] = new Vector2(SpriteRect.Height* Scale / 2 - 8, SpriteRect.Width* Scale / 2 - 16); 
                                break;
                        }
                        //positions done, this is always the same for this one
                        directionVectors[0] = new Vector2(-1f, 0f);
                        directionVectors[1] = new Vector2(0f, -1f);
                        directionVectors[2] = new Vector2(1f, 0f);
                        directionVectors[3] = new Vector2(0f, 1f);
                        if(howManyAvailableBullets() > 3)
                        {
                            for(int b = 0; b < 4;b++)
                            {
                                findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[b], bulletType, bulletSpeed);
                            }
                        }
                        break;
                    // Type 8 fires eight bullets, four to each side mirrored across the vertical
                    // axis and none straight up or down. It needs all eight free, so its pool must
                    // hold at least eight.
                    case 8:
                        switch (rotationInDegrees)
                        {
                            case 0:
                                positionVectors[0] = new Vector2(SpriteRect.Width* Scale / 2 - 16, SpriteRect.Height* Scale / 2 - 16);
                                break;
                            case 90:
                                positionVectors[0] = new Vector2(SpriteRect.Height* Scale / 2 - 16, SpriteRect.Width* Scale / 2 - 16);
                                break;
                            case 180:
                                positionVectors[0] = new Vector2(SpriteRect.Width* Scale / 2 - 16, SpriteRect.Height* Scale / 2 - 16);
                                break;
                            case 270:
                                positionVectors[0] = new Vector2(SpriteRect.Height* Scale / 2 - 16, SpriteRect.Width* Scale / 2 - 16);
                                break;
                        }
                        //positions done, this is always the same for this on
                        directionVectors[0] = new Vector2(0.5f, -0.8f);
                        directionVectors[1] = new Vector2(0.8f, -0.2f);
                        directionVectors[2] = new Vector2(0.8f, 0.2f);
                        directionVectors[3] = new Vector2(0.5f, 0.8f);
                        directionVectors[4] = new Vector2(-0.5f, -0.8f);
                        directionVectors[5] = new Vector2(-0.8f, -0.2f);
                        directionVectors[6] = new Vector2(-0.8f, 0.2f);
                        directionVectors[7] = new Vector2(-0.5f, 0.8f);
                        if(howManyAvailableBullets() > 7)
                        {
                            for(int b = 0; b < 8;b++)
                            {
                                findAvailableBullet().fire(SpriteRect, positionVectors[0], directionVectors[b], bulletType, bulletSpeed);
                            }
                        }
                        break;
                }
            }
            // The aimed shot does not check fireEnabled and needs only one free slot; it heads for
            // the target last stored by facePlayer.
            if(isToFacePlayer && isAlive && howManyAvailableBullets() > 0)
            {
                findAvailableBullet().fireAtVector(vectToFace, SpriteRect, 3);
            }
        }
        /// <summary>
        /// Aims the follow-on velocity from the ship's centre toward the target at length 5; Update
        /// applies it at the next switch. Example: centre (100,100) and target (400,500) give
        /// (300,400), which normalizes to (0.6,0.8) and scales to (3,4).
        /// </summary>
        public void setChangeVelocityTo(Vector2 target)
        {
            changeVelocityTo = new Vector2(target.X - aVecPositionAdjusted.X , target.Y - aVecPositionAdjusted.Y);
            changeVelocityTo = Vector2.Normalize(changeVelocityTo);
            changeVelocityTo *= 5;
            toChargePlayer = false; //already changed velocity
        }
        
        public void giveBlueSquare(Texture2D thetexture)
        {
            blueSquare = thetexture;
        }
            
        /// <summary>
        /// Sheet rectangles for types 1 to 8; slot 0 keeps the empty rectangle set by the
        /// constructor.
        /// </summary>
        public void setEnemyRectangles()
        {
            enemyRects[1] = new Rectangle(32, 34, 83, 79);
            enemyRects[2] = new Rectangle(132, 34, 91, 74);
            enemyRects[3] = new Rectangle(242, 26, 104, 86);
            enemyRects[4] = new Rectangle(359, 18, 106, 92);
            enemyRects[5] = new Rectangle(20, 151, 111, 88);
            enemyRects[6] = new Rectangle(144, 150, 77, 102);
            enemyRects[7] = new Rectangle(257, 145, 84, 85);
            enemyRects[8] = new Rectangle(366, 150, 86, 84);
        }

        /// <summary>
        /// Static lookup of a type's sheet position at half size, matching the Scale of 0.5. For
        /// example, type 1 gives (32,34,41,39). An instance must have been constructed first, or
        /// enemyRects is null.
        /// </summary>
        public static Rectangle enemyScaledRect(int type)
        {
            return new Rectangle(enemyRects[type].X, enemyRects[type].Y, (int)(enemyRects[type].Width * 0.5f), (int)(enemyRects[type].Height * 0.5f));
        }
    }
}
