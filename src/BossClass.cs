/*
 * Runs a boss enemy that flies in from the right, settles into one of three movement and firing
 * patterns chosen by spawnBoss, and drifts away in explosions once its health is spent. spawnBoss
 * sets the type, sprite region, health and entry velocity. Update then moves the boss, switches to
 * the type's pattern once the boss is fully on screen, fires from two fixed pools of reusable
 * bullets and advances the explosions after defeat. handleCollision lowers health and starts the
 * defeat sequence, and removeBoss parks the boss off screen once it leaves the view. The isAlive,
 * isDefeated, canBeRemoved and fireEnabled flags together decide which of these steps run each
 * frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    /// <summary>
    /// Bullets and explosions are fixed arrays created once in the constructor, so each respawn
    /// reuses the same objects instead of allocating new ones.
    /// </summary>
    public class BossClass : SpriteClass
    {
        /// <summary>
        /// Sizes of the two bullet pools; the firing checks in Update compare the free counts in
        /// each pool against these limits.
        /// </summary>
        public const int maxBullets1 = 10;
        public const int maxBullets2 = 18;
        public int healthPoints { get; private set; }
        private Color bossTintColour;
        private int bossType;
        private Vector2 playerPos;
        /// <summary>
        /// False from spawn until the boss is entirely inside the screen, and set true again on
        /// defeat. While it is false, the boss keeps its entry velocity and the bounce or tracking
        /// logic is skipped.
        /// </summary>
        private bool canBeRemoved;
        public bool isDefeated;
        public bool fireEnabled;
        public BulletObject[] theBullets1;
        public BulletObject[] theBullets2;
        /// <summary>
        /// Frame counters for the two pools, raised by one per Update and capped at 1000; types 2
        /// and 3 reset them after each volley.
        /// </summary>
        private int fireTimer1;
        private int fireTimer2;
        /// <summary>
        /// Only read, never assigned here; Update derives thresholds and bullet arguments from it,
        /// e.g. 18 - 15 = 3, 18 + 32 = 50 and (18 - 3) * 10 = 150.
        /// </summary>
        private int bulletType2 = 18;
        private AnimatedObject[] explosion;
        /// <summary>
        /// Must stay at least eight, because Update indexes explosion[0] to explosion[7] directly.
        /// </summary>
        private int numberOfExplosions = 8;
        private int startOnFrameNum = 0;
        public BossClass(Texture2D spritetexture, Texture2D bulletSpriteSheet, Texture2D explosionTex)
        {
            this.SpriteTexture = spritetexture;
            // Starts parked at (1300, 1300), the same spot removeBoss returns it to.
            this.Position = new Vector2(1300);
            this.theBullets1 = new BulletObject[maxBullets1];
            this.theBullets2 = new BulletObject[maxBullets2];
            this.fireEnabled = false;
            this.fireTimer1 = 0;
            this.fireTimer2 = 0;

            this.explosion = new AnimatedObject[numberOfExplosions];
            for (int j = 0; j < this.numberOfExplosions; j++)
            {                          
                explosion[j] = new AnimatedObject(explosionTex, 1.5f,200f, 15, 0,120 ,120, new Rectangle(0,0,120,120),0);
                this.startOnFrameNum += 1;
                if (this.startOnFrameNum > 4)
                {
                    this.startOnFrameNum = 0;
                }
            }

            // Every slot is filled here so the pools never hold null, and the loops in Update,
            // Draw and removeBullets can index them without checks.
            for (int i = 0; i < BossClass.maxBullets1; i++)
            {
                this.theBullets1[i] = new BulletObject(bulletSpriteSheet);
            }
            for (int i = 0; i < BossClass.maxBullets2; i++)
            {
                this.theBullets2[i] = new BulletObject(bulletSpriteSheet);
            }
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (this.isAlive)
            {
                // Capping at 1000 stops the counters growing without bound while every firing
                // threshold (50, 75, 150) stays reachable.
                if (this.fireTimer1 < 1000)
                {
                    this.fireTimer1 += 1;
                }
                if (this.fireTimer2 < 1000)
                {
                    this.fireTimer2 += 1;
                }
                // Resetting to white here means the red set by handleCollision lasts only until
                // the next Update.
                this.bossTintColour = Color.White;
                this.Position += this.Velocity;
                switch (this.bossType)
                {
                    case 1:
                        // Entry ends when X is exactly 980: from the spawn X of 1300 at -1 per
                        // frame that takes 320 frames, so the float comparison matches exactly.
                        // Stepping X one further keeps this test from matching again, and the
                        // velocity turns to straight up.
                        if (this.Position.X == 980)
                        {
                            this.Position.X -= 1;
                            this.Velocity = new Vector2(0, -1);
                        }
                        // Once the boss is fully on screen and not defeated, crossing any edge
                        // reverses the whole velocity, so it bounces up and down between the top
                        // and bottom.
                        if (this.canBeRemoved && this.isAlive && !this.isDefeated)
                        {
                            if (this.Position.Y > GraphicsHeight - this.sourceRect.Height * this.Scale)
                            {
                                this.Velocity *= -1;
                            }
                            if (this.Position.Y < 0)
                            {
                                this.Velocity *= -1;
                            }
                            if (this.Position.X > GraphicsWidth - this.sourceRect.Width * this.Scale)
                            {
                                this.Velocity *= -1;
                            }
                            if (this.Position.X < 0)
                            {
                                this.Velocity *= -1;
                            }
                        }
                        else if (!this.canBeRemoved)
                        {
                            // Still entering: canBeRemoved flips only when all four edges are
                            // inside the screen, so the bounce checks cannot fire while the boss
                            // is partly off screen.
                            if (this.Position.Y > 0 && this.Position.Y < GraphicsHeight - this.sourceRect.Height * this.Scale && this.Position.X > 0 && this.Position.X < GraphicsWidth - this.sourceRect.Width * this.Scale)
                            {
                                this.canBeRemoved = true;
                            }
                        }
                        break;

                    case 2:
                        // Same entry stop as type 1 but at X 950, reached after 350 frames.
                        if (this.Position.X == 950)
                        {
                            this.Position.X -= 1;
                            this.Velocity = new Vector2(0, -1);
                        }
                        if (this.canBeRemoved && this.isAlive && !this.isDefeated)
                        {
                            // Tracks the player vertically at one pixel per frame by comparing the
                            // boss centre, using the unscaled source height, with playerPos.Y;
                            // when they are equal the previous velocity is kept.
                            if (this.Position.Y + this.sourceRect.Height/2 > playerPos.Y)
                            {
                                this.Velocity = new Vector2(0, -1);
                                
                            }
                            else if (this.Position.Y + this.sourceRect.Height/2 < playerPos.Y)
                            {
                                this.Velocity = new Vector2(0, 1);
                            }
                        }
                        else if (!this.canBeRemoved)
                        {
                            if (this.Position.Y > 0 && this.Position.Y < GraphicsHeight - this.sourceRect.Height * this.Scale && this.Position.X > 0 && this.Position.X < GraphicsWidth - this.sourceRect.Width * this.Scale)
                            {
                                this.canBeRemoved = true;
                            }
                        }
                        break;

                    case 3:
                        if (this.Position.X == 950)
                        {
                            this.Position.X -= 1;
                            this.Velocity = new Vector2(0, -1);
                        }
                        if (this.canBeRemoved && this.isAlive && !this.isDefeated)
                        {
                            // Same tracking as type 2, but at 1.5 pixels per frame.
                            if (this.Position.Y + this.sourceRect.Height/2 > playerPos.Y)
                            {
                                this.Velocity = new Vector2(0, -1.5f);

                            }
                            else if (this.Position.Y + this.sourceRect.Height/2 < playerPos.Y)
                            {
                                this.Velocity = new Vector2(0, 1.5f);
                            }
                        }
                        else if (!this.canBeRemoved)
                        {
                            if (this.Position.Y > 0 && this.Position.Y < GraphicsHeight - this.sourceRect.Height * this.Scale && this.Position.X > 0 && this.Position.X < GraphicsWidth - this.sourceRect.Width * this.Scale)
                            {
                                this.canBeRemoved = true;
                            }
                        }
                        break;
                }
                // Only the right and bottom edges are tested, which is where the defeated boss
                // drifts with its (1.5, 1.5) velocity; passing either one removes the boss and all
                // its bullets.
                if (this.Position.Y > GraphicsHeight + this.sourceRect.Height * this.Scale || this.Position.X > GraphicsWidth + this.sourceRect.Width * this.Scale)
                {
                    removeBoss();
                }

                if (this.fireEnabled)
                {
                    switch (this.bossType)
                    {
                        case 1:
                            // Type 1 has no timer: every frame it fires two straight shots
                            // whenever at least two pool-1 bullets are free, so the pool size
                            // alone sets its rate of fire.
                            if (this.howManyAvailableBullets(1) > 1)
                            {
                                this.findAvailableBullet(1).fire(this.SpriteRect, new Vector2(89, 60), new Vector2(-1, 0), 1, 3);
                                this.findAvailableBullet(1).fire(this.SpriteRect, new Vector2(89, 189), new Vector2(-1, 0), 1, 3);
                            }
                            // 18 - 15 = 3, so at least four free pool-2 bullets are needed before
                            // the four-way spread is fired.
                            if (this.howManyAvailableBullets(2) > this.bulletType2 - 15)
                            {
                                this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(16, 125), new Vector2(-1, -0.5f),11 , 2);
                                this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(16, 125), new Vector2(-0.5f, -1), 11, 2);
                                this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(16, 125), new Vector2(-1, 0.5f), 11, 2);
                                this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(16, 125), new Vector2(-0.5f, 1), 11, 2);

                            }
                            break;

                        case 2:
                            // Requires two free bullets though only one is fired, and fires once
                            // fireTimer1 exceeds 18 + 32 = 50 frames.
                            if (this.howManyAvailableBullets(1) > 1)
                            {
                                if (this.fireTimer1 > this.bulletType2 +32)
                                {
                                    this.findAvailableBullet(1).fire(this.SpriteRect, new Vector2(59, 106), new Vector2(-1.5f, 0), 5, 2);
                                    this.fireTimer1 = 0;
                                }
                                
                            }
                            // More than five free means at least six, matching the six shots fired
                            // once fireTimer2 passes 75 frames.
                            if (this.howManyAvailableBullets(2) > 5)
                            {
                                if (this.fireTimer2 > 75)
                                {
                                    this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(1, 17), new Vector2(-1, 1), this.bulletType2, 2);
                                    this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(1, 34), new Vector2(-1, 0.3f), this.bulletType2, 2);
                                    this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(1, 54), new Vector2(-1, 0.5f), this.bulletType2, 2);
                                    this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(1, 163), new Vector2(-1, -0.5f), this.bulletType2, 2);
                                    this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(1, 179), new Vector2(-1, -0.3f), this.bulletType2, 2);
                                    this.findAvailableBullet(2).fire(this.SpriteRect, new Vector2(1, 194), new Vector2(-1, -1), this.bulletType2, 2);
                                    this.fireTimer2 = 0;
                                }
                                
                            }
                            break;

                        case 3:
                            // Three straight shots need at least three free bullets and fire once
                            // fireTimer1 exceeds (18 - 3) * 10 = 150 frames.
                            if (this.howManyAvailableBullets(1) > 2)
                            {
                                if (this.fireTimer1 > (this.bulletType2 - 3) * 10)
                                {
                                    this.findAvailableBullet(1).fire(this.SpriteRect, new Vector2(163, 137), new Vector2(-1, 0), 8, 3);
                                    this.findAvailableBullet(1).fire(this.SpriteRect, new Vector2(75, 212), new Vector2(-1, 0), 8, 3);
                                    this.findAvailableBullet(1).fire(this.SpriteRect, new Vector2(163, 291), new Vector2(-1, 0), 8, 3);
                                    this.fireTimer1 = 0;
                                }
                                
                            }
                            if (this.howManyAvailableBullets(2) > 5)
                            {
                                if (this.fireTimer2 > 75)
                                {
                                    // Six shots aimed at the last position passed to setPlayerPos;
                                    // the first and last pass 18 - 4 = 14, and the second and
                                    // fifth pass 18 - 7 = 11.
                                    this.findAvailableBullet(2).fireAtVector(this.playerPos, this.SpriteRect, new Vector2(25, 28), this.bulletType2 - 4, 2);
                                    this.findAvailableBullet(2).fireAtVector(this.playerPos, this.SpriteRect, new Vector2(33, 121), this.bulletType2 - 7, 4);
                                    this.findAvailableBullet(2).fireAtVector(this.playerPos, this.SpriteRect, new Vector2(5, 180), 16, 5);
                                    this.findAvailableBullet(2).fireAtVector(this.playerPos, this.SpriteRect, new Vector2(5, 248), 16, 5);
                                    this.findAvailableBullet(2).fireAtVector(this.playerPos, this.SpriteRect, new Vector2(33, 304), this.bulletType2 - 7, 4);
                                    this.findAvailableBullet(2).fireAtVector(this.playerPos, this.SpriteRect, new Vector2(25, 395), this.bulletType2 - 4, 2);
                                    this.fireTimer2 = 0;
                                }
                                
                            }
                            break;
                    }
                }
                // Bullets advance only while the boss is alive; this includes the defeat drift,
                // because isAlive stays true until removeBoss.
                for (int i = 0; i < BossClass.maxBullets1; i++)
                {
                   this.theBullets1[i].Update(gameTime);
                }
                for (int i = 0; i < BossClass.maxBullets2; i++)
                {
                    this.theBullets2[i].Update(gameTime);
                }
                
            }
            if (this.isDefeated)
            {
                // Explosion targets are recomputed every frame from SpriteRect, so the blasts
                // follow the boss as it drifts away.
                this.explosion[0].setDestVect(new Vector2(this.SpriteRect.X  + 30, this.SpriteRect.Y + 40));
                this.explosion[1].setDestVect(new Vector2(this.SpriteRect.X + 10, this.SpriteRect.Y + 20));
                this.explosion[2].setDestVect(new Vector2(this.SpriteRect.X + 80, this.SpriteRect.Y + 120));
                this.explosion[3].setDestVect(new Vector2(this.SpriteRect.X + 10, this.SpriteRect.Y + 120));
                this.explosion[4].setDestVect(new Vector2(this.SpriteRect.X + 50, this.SpriteRect.Y + 100));
                this.explosion[5].setDestVect(new Vector2(this.SpriteRect.X + 110, this.SpriteRect.Y + 10));
                this.explosion[6].setDestVect(new Vector2(this.SpriteRect.X + 80, this.SpriteRect.Y + 20));
                this.explosion[7].setDestVect(new Vector2(this.SpriteRect.X + 180, this.SpriteRect.Y + 60));
                for (int i = 0; i < this.numberOfExplosions; i++)
                {
                    explosion[i].Update(gameTime);
                }
            }
        }
        public override void Draw(GameTime gameTime, SpriteBatch spritebatch)
        {
            // Type 3 draws the boss before its bullets so the bullets show over the sprite; the
            // other types draw bullets first so the boss covers them, given SpriteBatch's default
            // deferred ordering.
            if (this.bossType != 3)
            {
                for (int i = 0; i < BossClass.maxBullets1; i++)
                {
                    this.theBullets1[i].Draw(gameTime, spritebatch);
                }
                for (int i = 0; i < BossClass.maxBullets2; i++)
                {
                    this.theBullets2[i].Draw(gameTime, spritebatch);
                }
                if (this.isAlive)
                {
                    spritebatch.Draw(this.SpriteTexture, this.SpriteRect, this.sourceRect, this.bossTintColour);
                }
            }
            else
            {
                if (this.isAlive)
                {
                    spritebatch.Draw(this.SpriteTexture, this.SpriteRect, this.sourceRect, this.bossTintColour);
                }
                for (int i = 0; i < BossClass.maxBullets1; i++)
                {
                    this.theBullets1[i].Draw(gameTime, spritebatch);
                }
                for (int i = 0; i < BossClass.maxBullets2; i++)
                {
                    this.theBullets2[i].Draw(gameTime, spritebatch);
                }
            }
            // Explosions are drawn last, over the boss and bullets, on every frame whether or not
            // a defeat is in progress.
            for (int i = 0; i < this.numberOfExplosions; i++)
            {
                explosion[i].Draw(spritebatch);
            }
        }
        /// <summary>
        /// Called for each hit: tints the boss red until the next Update, plays the hit sound and
        /// removes 10 health. Defeat needs health below zero, so starting from 2000 the 201st hit
        /// triggers it, not the 200th.
        /// </summary>
        public void handleCollision()
        {
            this.bossTintColour = Color.Red;
            this.soundEngine.playSoundEffect("hit2");

            this.healthPoints -= 10;
            if (this.healthPoints < 0)
            {
                this.isDefeated = true;
                this.canBeRemoved = true;
                // Starts a diagonal drift down and to the right, which the off-screen test in
                // Update later ends with removeBoss.
                this.Velocity = new Vector2(1.5f);
                this.fireEnabled = false;
                // Only one explosion is started, chosen by boss type and given a different
                // argument for each type.
                switch (this.bossType)
                {
                    case 1:
                        this.explosion[0].setAnimate(0);
                        break;
                    case 2:
                        this.explosion[1].setAnimate(120);
                        break;
                    case 3:
                        this.explosion[2].setAnimate(240);
                        break;
                }
            }
        }
        /// <summary>
        /// Resets the flags for a new fight and stops any explosions left from a previous defeat. A
        /// bossNumber other than 1 to 3 leaves sourceRect and healthPoints as they were.
        /// </summary>
        public void spawnBoss(int bossNumber)
        {
            this.isAlive = true;
            this.isDefeated = false;
            this.canBeRemoved = false;
            this.fireEnabled = true;
            this.bossType = bossNumber;
            for (int i = 0; i < this.numberOfExplosions; i++)
            {
                this.explosion[i].stopAnimate();
            }
            switch (bossNumber)
            {
                case 1:
                    this.sourceRect = new Rectangle(328, 21, 206, 247);
                    healthPoints = 2000;
                    break;
                case 2:
                    this.sourceRect = new Rectangle(341, 318, 173, 224);
                    healthPoints = 2000;

                    break;
                case 3:
                    this.sourceRect = new Rectangle(13, 91, 271, 438);
                    healthPoints = 2000;

                    break;
            }
            // Centres the boss on y = 360: for type 1, 247 / 2 = 123 in integer division, so Y is
            // 237. It starts at x 1300 and moves left one pixel per frame until the stop in
            // Update.
            this.Position = new Vector2(1300, 360 - this.sourceRect.Height/2);
            this.Velocity = new Vector2(-1, 0);
        }
        /// <summary>
        /// Returns the first pooled bullet that is not alive, or null when every bullet is in use
        /// or arrayNumber is neither 1 nor 2; Update checks howManyAvailableBullets first so each
        /// fire call gets a bullet.
        /// </summary>
        public BulletObject findAvailableBullet(int arrayNumber)
        {
            switch (arrayNumber)
            {
                case 1:
                    for (int i = 0; i < BossClass.maxBullets1; i++)
                    {
                        if (!this.theBullets1[i].isAlive)
                        {
                            return this.theBullets1[i];
                        }
                    }
                    break;
                case 2:
                    for (int i = 0; i < BossClass.maxBullets2; i++)
                    {
                        if (!this.theBullets2[i].isAlive)
                        {
                            return this.theBullets2[i];
                        }
                    }
                    break;
            }
            return null;
        }
        /// <summary>
        /// Counts the bullets that are not alive in pool 1 or pool 2; any other arrayNumber yields
        /// 0.
        /// </summary>
        public int howManyAvailableBullets(int arrayNumber)
        {
            int availableCounter = 0;
            switch (arrayNumber)
            {
                case 1:
                    for (int i = 0; i < BossClass.maxBullets1; i++)
                    {
                        if (!this.theBullets1[i].isAlive)
                        {
                            availableCounter++;
                        }
                    }
                    break;
                case 2:
                    for (int i = 0; i < BossClass.maxBullets2; i++)
                    {
                        if (!this.theBullets2[i].isAlive)
                        {
                            availableCounter++;
                        }
                    }
                    break;
            }
            return availableCounter;
        }
        /// <summary>
        /// Clears isAlive, so the sprite is no longer drawn and movement and firing stop, returns
        /// the boss to the constructor's parking spot and clears every bullet.
        /// </summary>
        public void removeBoss()
        {
            this.isAlive = false;
            this.Position = new Vector2(1300);
            this.removeBullets();
        }
        /// <summary>
        /// Stores the target that types 2 and 3 track and that type 3's aimed shots use; the boss
        /// sees player movement only when this is called again.
        /// </summary>
        public void setPlayerPos(Vector2 playerPos)
        {
            this.playerPos = playerPos;
        }
        /// <summary>
        /// Calls RemoveBullet on every pooled bullet in both arrays.
        /// </summary>
        public void removeBullets()
        {
            foreach (BulletObject b in this.theBullets1)
            {
                b.RemoveBullet();
            }
            foreach (BulletObject b in this.theBullets2)
            {
                b.RemoveBullet();
            }
        }
    }
}
