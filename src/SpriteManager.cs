/*
 * Runs one game component that owns the player, the enemy handler with its boss, the score and a
 * debug display. Each frame it moves them, resolves hits between them, and spawns enemies from a
 * fixed timetable chosen by level and checkpoint. Update adds one to spawnTimeCount, updates the
 * player and then the enemies, and tests player bullets against enemies and the boss. It then
 * tests enemies, enemy bullets, boss bullets and the boss body against the player, and only then
 * runs the spawn schedule. The schedule compares spawnTimeCount with fixed frame numbers;
 * checkpoint changes and deathCollision set that counter back to zero. Draw renders the same
 * objects inside one Begin/End pair, and LoadContent must have built the player and enemy handler
 * before Update, Draw, removeAllBullets or resetVariables touch them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using OVERKILL2;

namespace OVERKILL2
{
    /// <summary>
    /// Game component that holds every gameplay object of the current run and the counters the
    /// stats screen reads. Pool sizes come from the constants below. The collision loops in Update
    /// walk those whole pools by index instead of keeping a list of live objects, so every slot is
    /// visited every frame whether it is in use or not.
    /// </summary>
    public class SpriteManager : DrawableGameComponent
    {
        /// <summary>
        /// Selects which block of the spawn schedule in Update runs. Initialize sets level1, and
        /// nothing else in this class assigns it; the field is public, so it can be changed from
        /// outside.
        /// </summary>
        public enum GameLevel
        {
            level1,
            level2,
            level3
        };

        /// <summary>
        /// Stage within a level. The values one and two run timed enemy waves and end by assigning
        /// the next value; boss spawns the level's boss and stays put. test is handled only under
        /// level3, where its case does nothing; under level1 or level2 no case matches it, so
        /// nothing spawns there either.
        /// </summary>
        public enum CheckPoint
        {
            one,
            two,
            boss,
            test
        };
        /// <summary>
        /// Life cap handed both to ScoreClass and to PlayerObject in LoadContent, so both are built
        /// with the same limit.
        /// </summary>
        const int max_player_lives = 10;
        /// <summary>
        /// Size of the player's bullet pool. The hit loops in Update index thePlayer.theBullets
        /// from 0 up to this value, and the player is built with this same number, so the two stay
        /// in step as long as both keep using this constant.
        /// </summary>
        const int Max_Player_Bullets = 20;
        /// <summary>
        /// Per-enemy bullet pool size. It is given to the enemy handler's constructor and bounds
        /// the enemy-bullet loop in Update, which reads enemyBullets[0..7] on every slot.
        /// </summary>
        const int Max_Enemy_Bullets = 8;
        /// <summary>
        /// Number of enemy slots. The collision loops, isEnemyAvailable and the hard-coded slot
        /// numbers in the schedule, up to slot 20, all index theEnemies assuming it holds this many
        /// entries.
        /// </summary>
        const int Max_Enemies = 35;

        /// <summary>
        /// Batch shared by every Draw call. The constructor stores the batch it is given, but
        /// LoadContent replaces it with a new AlignedSpriteBatch built on the game's graphics
        /// device, and that new batch is the one Draw uses.
        /// </summary>
        AlignedSpriteBatch spritebatch;


        //player
        public PlayerObject thePlayer;
        /// <summary>
        /// Stat for the stats screen. The setter is protected, so only this class or a subclass can
        /// write it; here the only write sets it to zero.
        /// </summary>
        public int playerShotsFired { get; protected set; }
        /// <summary>
        /// Raised once for every player bullet that hits an ordinary enemy or the boss in Update. A
        /// shot that destroys an enemy and a shot that only strikes the boss count the same.
        /// </summary>
        public int playerShotsHit { get; protected set; }

        //Points!!
        ScoreClass theScore;

        //Enemies
        public EnemeyHandler theEnemyHandler;
        /// <summary>
        /// Counts ordinary enemies removed by player bullets. Boss hits do not add to it, and an
        /// enemy that touches the player does not change it, since that path calls deathCollision
        /// and leaves the enemy alone.
        /// </summary>
        public int enemiesDestroyed { get; protected set; }

        //Debugger
        DebuggerDisplay theDebuggerDisplay;

        //SoundController
        SoundEngine soundEngine;

        //Level stuff
        public GameLevel currentLevel;
        /// <summary>
        /// Current stage within currentLevel. The schedule in Update moves it forward when
        /// spawnTimeCount reaches each stage's last frame.
        /// </summary>
        public CheckPoint currentCheckpoint;
        private int enemiesOnScreen;
        /// <summary>
        /// Frames since the current checkpoint began or since the player last died. Update adds one
        /// before the collision checks. If a death during those checks sets it to 0, the schedule
        /// then runs on that same frame with 0; otherwise the first frame of a stage sees 1. It is
        /// public, so outside code can also set it.
        /// </summary>
        public int spawnTimeCount;
        Texture2D coloredSpriteSquare;

        /// <summary>
        /// Stores the shared sound engine and the batch; no content is loaded here, because XNA's
        /// DrawableGameComponent calls LoadContent later from Initialize.
        /// </summary>
        public SpriteManager(Game game, ref SoundEngine soundEngine, AlignedSpriteBatch spriteBatch)
            : base(game)
        {
            // The ref modifier only matters for this call. The field keeps the object the caller's
            // variable pointed to right now, and reassigning that variable later does not reach
            // this field.
            this.soundEngine = soundEngine;
            this.spritebatch = spriteBatch;
        }

        /// <summary>
        /// Starts every new component at level 1, checkpoint one, with zeroed stats. The level and
        /// checkpoint are assigned before base.Initialize, and XNA's DrawableGameComponent calls
        /// LoadContent from there, so they are already set when content loads.
        /// </summary>
        public override void Initialize()
        {
            currentLevel = GameLevel.level1;
            currentCheckpoint = CheckPoint.one;
            resetGameStatsScreenComponentVariables();
            base.Initialize();
        }

        /// <summary>
        /// Builds every gameplay object from content. Assets come through Game.Content, whose
        /// ContentManager caches by name, so names loaded more than once, such as the bullet sprite
        /// sheet and blueSquare, return the same loaded texture. The sound engine is handed out
        /// only at the end, once the player and the boss both exist.
        /// </summary>
        protected override void LoadContent()
        {
            //Combine all sprite batches into one object
            spritebatch = new AlignedSpriteBatch(Game.GraphicsDevice);
            //enemy controller that handles collision detections and spawning of enemies
            theEnemyHandler = new EnemeyHandler(Max_Enemies, Max_Enemy_Bullets, Game.Content.Load<Texture2D>("Images/EnemySpriteSheet"),
                Game.Content.Load<Texture2D>("Explosions/MegaSpriteBoom"), Game.Content.Load<Texture2D>("Explosions/BossBoomSheet"),
                Game.Content.Load<Texture2D>("Images/bulletSpriteSheet"), Game.Content.Load<Texture2D>("Images/FinalBossSheet"),
                Game.Content.Load<Texture2D>("Images/blueSquare"));

            //scorekeeping
            theScore = new ScoreClass(Game.Content.Load<SpriteFont>("Fonts/Score"),
                new Vector2(80, 50), Game.Content.Load<Texture2D>("Images/playerSprite"), max_player_lives);

            // The player gets its own bullet pool of Max_Player_Bullets and the shared life cap.
            // Update, deathCollision and removeAllBullets later reach into thePlayer and its
            // theBullets array directly.
            thePlayer = new PlayerObject(Game.Content.Load<Texture2D>("Images/playerSprite2test2"), 5, Max_Player_Bullets,
                Game.Content.Load<Texture2D>("Images/bulletSpriteSheet"), Game.Content.Load<Texture2D>("Explosions/explosion1"),
                Game.Content.Load<Texture2D>("Images/ArrowSprite2"), max_player_lives);

            // The debug display receives only its font. This class never passes it any values; it
            // is just drawn last in Draw.
            theDebuggerDisplay = new DebuggerDisplay(Game.Content.Load<SpriteFont>("Fonts/Debug"));
            coloredSpriteSquare = Game.Content.Load<Texture2D>("Images/blueSquare");

            // Both calls need the objects built above. theBoss is read straight off the handler,
            // so the handler's constructor has to have created it before this line runs, or this
            // line throws.
            thePlayer.setSoundEngine(this.soundEngine);
            theEnemyHandler.theBoss.setSoundEngine(this.soundEngine);

            base.LoadContent();
        }

        /// <summary>
        /// Per-frame order: count the frame, move the player, aim and move the enemies, resolve
        /// hits, then spawn. Spawning comes last, so an enemy created this frame is first moved and
        /// tested for collisions on the next frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            ////Add to spawn counter
            spawnTimeCount++;

            //update objects
            thePlayer.Update(gameTime);

            //let enemies know where they must focus
            theEnemyHandler.setVectorToFace(new Vector2(thePlayer.SpriteRect.X + thePlayer.SpriteRect.Width / 2, thePlayer.SpriteRect.Y + thePlayer.SpriteRect.Height / 2));
            // The aim point is set just before this call from the centre of the player's
            // rectangle: half its width and height added to its top-left corner. For example, a 64
            // by 48 rectangle at (100, 200) gives (132, 224). Enemies therefore update against
            // where the player is after the player's own Update this frame.
            theEnemyHandler.Update(gameTime);

            //Collision Detection!
            //detect how many enemies are left on screen
            enemiesOnScreen = theEnemyHandler.enemiesOnScreen();

            /////Update Debbugger display and score counter
            theScore.livesToDraw(thePlayer.lives);

            //CHECK FOR COLLISIONS
            //loop through all active objects and compare every possible collision HIGHLY INEFFICIENT BUT WORKS FOR NOW
            for (int pos = 0; pos < Max_Enemies; pos++)
            {
                //redirect charging enemies toward the player
                if (theEnemyHandler.theEnemies[pos].isAlive &&
                    theEnemyHandler.theEnemies[pos].toChargePlayer &&
                    theEnemyHandler.theEnemies[pos].distanceTravelled == theEnemyHandler.theEnemies[pos].Velocity * (theEnemyHandler.theEnemies[pos].changeVelocityAtFactor - 1))
                {
                    // This redirect fires on the frame where distanceTravelled equals Velocity
                    // times (changeVelocityAtFactor − 1), one step before the change point. For
                    // velocity (-1, 0) and factor 250, the product is Velocity times 249. The new
                    // target is the player's centre at that moment, not a predicted position. All
                    // three conditions are rechecked for every slot each frame.
                    theEnemyHandler.theEnemies[pos].setChangeVelocityTo(thePlayer.getCentre());
                }

                //check for bullets collision if enemies
                for (int pos2 = 0; pos2 < Max_Player_Bullets; pos2++)
                {

                    //check for collision with player bullets and enemies
                    if (theEnemyHandler.theEnemies[pos].isAlive &&
                                 thePlayer.theBullets[pos2].isAlive &&
                                            theEnemyHandler.theEnemies[pos].rotatedCollisionRect.Intersects(thePlayer.theBullets[pos2].SpriteRect))
                    {
                        // The bullet is removed before anything else, so the same bullet cannot
                        // register against a later enemy in the outer loop. The score receives
                        // whatever removeEnemy returns, so the points for a kill are decided by
                        // the enemy object, not here.
                        thePlayer.theBullets[pos2].RemoveBullet();
                        theScore.addToScore(theEnemyHandler.theEnemies[pos].removeEnemy());
                        // One explosion sound per hit, so several kills in one frame play several
                        // sounds.
                        soundEngine.playSoundEffect("explosion");
                        // Both counters rise together here, so for ordinary enemies hits and kills
                        // stay equal. They differ only through the boss hits counted further down.
                        enemiesDestroyed++;
                        playerShotsHit++;
                    }

                }
            }

            // Boss hits are tested only while the boss is alive and not yet defeated. Each
            // overlapping live bullet calls handleCollision once and is removed, so several
            // bullets arriving together all count. No score is added here for hitting the boss.
            if (theEnemyHandler.theBoss.isAlive && !theEnemyHandler.theBoss.isDefeated)
            {
                for (int i = 0; i < Max_Player_Bullets; i++)
                {
                    // Unlike ordinary enemies, which use rotatedCollisionRect, the boss is tested
                    // with its plain SpriteRect.
                    if (thePlayer.theBullets[i].isAlive && thePlayer.theBullets[i].SpriteRect.Intersects(theEnemyHandler.theBoss.SpriteRect))
                    {
                        theEnemyHandler.theBoss.handleCollision();
                        thePlayer.theBullets[i].RemoveBullet();
                        playerShotsHit++;
                    }
                }
            }

            // Second pass over the same slots, now with the player as the target. The inner
            // enemy-bullet check looks only at the bullet's own isAlive, not its owner's. Bullets
            // fired by an enemy that is no longer alive can therefore still hit the player.
            for (int pos = 0; pos < Max_Enemies; pos++)
            {
                //Check enemies for player collision
                if (theEnemyHandler.theEnemies[pos].isAlive && thePlayer.checkForCollision(theEnemyHandler.theEnemies[pos].rotatedCollisionRect))
                {
                    // Touching a live enemy calls deathCollision but leaves the enemy in place.
                    // Every collision found makes its own call, so two overlaps in one frame make
                    // two calls.
                    deathCollision();
                }

                //Check enemy bullets for player collisions
                for (int bulletCount = 0; bulletCount < Max_Enemy_Bullets; bulletCount++)
                {
                    // Every live bullet of every slot is asked, which is Max_Enemies times
                    // Max_Enemy_Bullets, 35 × 8 = 280 checks a frame.
                    if (theEnemyHandler.theEnemies[pos].enemyBullets[bulletCount].isAlive && thePlayer.checkForCollision(theEnemyHandler.theEnemies[pos].enemyBullets[bulletCount].SpriteRect))
                    {
                        deathCollision();
                    }
                }
            }
            
            //Check boss bullets for player collisions
            if(theEnemyHandler.theBoss.isAlive)
            {
                // Neither loop checks whether a bullet is alive before testing it against the
                // player.
                for (int i = 0; i < BossClass.maxBullets1; i++)
                {
                    // Bounds come from the static BossClass.maxBullets1 and maxBullets2, so these
                    // two arrays are sized by the boss class rather than by constants in this
                    // file.
                    if (thePlayer.checkForCollision(theEnemyHandler.theBoss.theBullets1[i].SpriteRect))
                    {
                        deathCollision();
                    }
                }
                // The boss's second bullet array, tested the same way as the first.
                for (int i = 0; i < BossClass.maxBullets2; i++)
                {
                    if (thePlayer.checkForCollision(theEnemyHandler.theBoss.theBullets2[i].SpriteRect))
                    {
                        deathCollision();
                    }
                }
                // The boss body only counts as a hit while it is not defeated. Its bullets above
                // are still tested after defeat for as long as isAlive holds.
                if(!theEnemyHandler.theBoss.isDefeated && thePlayer.checkForCollision(theEnemyHandler.theBoss.SpriteRect))
                {
                    deathCollision();
                }
            }

            #region Scenery
            // Spawn schedule. Each case compares spawnTimeCount with frame numbers, so equality
            // tests fire on a single frame and range tests fire on every frame in the range.
            // Because deathCollision zeroes the counter, dying partway through a checkpoint
            // restarts that checkpoint's timetable from frame 0 instead of moving on.
            switch (currentLevel)
            {
                // Level 1 runs checkpoint one until frame 1050, checkpoint two until frame 650,
                // then the boss stage.
                case GameLevel.level1:
                    switch (currentCheckpoint)
                    {
                        case CheckPoint.one:
                            
                            // Slot 1 is refilled on any frame from 101 to 499, and on frames 600
                            // and 700, whenever isEnemyAvailable reports it free. This one enemy
                            // therefore keeps coming back throughout that window. It uses the
                            // eight-argument overload: it starts at (-2, 0) and switches to (-4,
                            // 0), double the speed, once its change factor of 100 is reached.
                            if (isEnemyAvailable(1))
                            {
                                if (spawnTimeCount > 100 && (spawnTimeCount < 500 || spawnTimeCount == 600 || spawnTimeCount == 700))
                                {
                                    // Starts at x 1300, and its y is 360 minus half the scaled
                                    // width of a type-1 enemy.
                                    theEnemyHandler.theEnemies[1].spawnEnemy(
                                        new Vector2(1300, 360 - EnemyObject.enemyScaledRect(1).Width / 2),
                                        new Vector2(-2, 0),                                            //Vector2 newVelocity
                                        1,                                              //int type
                                        90,                                               //float rotation
                                        false,                                          //bool toRotate
                                        100,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-4, 0),                                            //Vector2 newChangeVelocityTo
                                        false);                                         //bool isOneShot
                                }

                            }
                            // Slots 2 and 3 spawn only when both are free, on frames 500 and 600.
                            // They sit at y 180 and 540, mirrored about 360, and each is centred
                            // by subtracting half the scaled height. This seven-argument overload
                            // sets no velocity change, so they keep (-1.5, 0).
                            if (isEnemyAvailable(2) && isEnemyAvailable(3))
                            {
                                if (spawnTimeCount == 500 || spawnTimeCount == 600)
                                {
                                    theEnemyHandler.theEnemies[2].spawnEnemy(
                                        new Vector2(1380, 180 - (EnemyObject.enemyScaledRect(1).Height / 2)),
                                        new Vector2(-1.5f, 0),                                            //Vector2 newVelocity
                                        1,                                              //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[3].spawnEnemy(
                                        new Vector2(1380, 540 - (EnemyObject.enemyScaledRect(1).Height / 2)),
                                        new Vector2(-1.5f, 0),                                            //Vector2 newVelocity
                                        1,                                              //int type
                                        90,                                               //float rotation
                                        true,                                                //bool toRotate
                                        false);                                         //bool isOneShot
                                }
                            }
                            // The test asks for at least two free slots, although only one enemy
                            // is taken per frame. Five enemies enter at x 640, one every 20 frames
                            // from 100 to 180, each starting one sprite height above y 0.
                            if (theEnemyHandler.howManyAvailableEnemies() > 1)
                            {
                               if(spawnTimeCount == 100 || spawnTimeCount == 120 || spawnTimeCount == 140 || spawnTimeCount == 160 || spawnTimeCount == 180)
                                {
                                    // After the change factor of 80 the velocity becomes (3.75,
                                    // 2.25), three times the starting (1.25, 0.75). The enemy
                                    // keeps its heading and triples its speed. The next three
                                    // groups reuse these numbers with the signs flipped for their
                                    // side.
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(640, -EnemyObject.enemyScaledRect(1).Height),
                                        new Vector2(1.25f, .75f),                             //Vector2 newVelocity
                                        1,                                        //int type
                                        315,                                       //float rotation
                                        false,                                      //bool toRotate
                                        80,                                  //int newChangeVelocityAtFactor
                                        new Vector2(3.75f, 2.25f),                 //Vector2 newChangeVelocityTo
                                        false);                                   //bool isOneShot
                                }
                            }
                            // Second group, frames 260 to 340. Enemies enter at x 1280 with y
                            // equal to 360 + 55 plus one sprite height, heading left and down at
                            // rotation 45.
                            if (theEnemyHandler.howManyAvailableEnemies() > 1)
                            {
                                if (spawnTimeCount == 260 || spawnTimeCount == 280 || spawnTimeCount == 300 || spawnTimeCount == 320 || spawnTimeCount == 340)
                                {
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(1280, 360 + 55 + EnemyObject.enemyScaledRect(1).Height),
                                        new Vector2(-1.25f, .75f),                             //Vector2 newVelocity
                                        1,                                        //int type
                                        45,                                       //float rotation
                                        false,                                      //bool toRotate
                                        80,                                  //int newChangeVelocityAtFactor
                                        new Vector2(-3.75f, 2.25f),                 //Vector2 newChangeVelocityTo
                                        false);                                   //bool isOneShot
                                }
                            }
                            // Third group, frames 420 to 500. Enemies start one sprite height
                            // below y 720 at x 640, heading left and up. Frame 500 is also a slot
                            // 2 and 3 frame, so up to three spawns can land on it.
                            if (theEnemyHandler.howManyAvailableEnemies() > 1)
                            {
                                if (spawnTimeCount == 420 || spawnTimeCount == 440 || spawnTimeCount == 460 || spawnTimeCount == 480 || spawnTimeCount == 500)
                                {
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(640, 720 + EnemyObject.enemyScaledRect(1).Height),
                                        new Vector2(-1.25f, -.75f),                             //Vector2 newVelocity
                                        1,                                        //int type
                                        135,                                       //float rotation
                                        false,                                      //bool toRotate
                                        80,                                  //int newChangeVelocityAtFactor
                                        new Vector2(-3.75f, -2.25f),                 //Vector2 newChangeVelocityTo
                                        false);                                   //bool isOneShot
                                }
                            }
                            // Fourth group, frames 580 to 660. Enemies enter from x minus one
                            // sprite width at y 305, heading right and up. Frame 600 is shared
                            // with the slot 1 and slot 2/3 spawns above.
                            if (theEnemyHandler.howManyAvailableEnemies() > 1)
                            {
                                if (spawnTimeCount == 580 || spawnTimeCount == 600 || spawnTimeCount == 620 || spawnTimeCount == 640 || spawnTimeCount == 660)
                                {
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(-EnemyObject.enemyScaledRect(1).Width, 305),
                                        new Vector2(1.25f, -.75f),                             //Vector2 newVelocity
                                        1,                                        //int type
                                        225,                                       //float rotation
                                        false,                                      //bool toRotate
                                        80,                                  //int newChangeVelocityAtFactor
                                        new Vector2(3.75f, -2.25f),                 //Vector2 newChangeVelocityTo
                                        false);                                   //bool isOneShot
                                }
                            }
                            // This wave waits for more than 10 free slots and passes type 2 with
                            // the one-shot flag. The leading true picks spawnLessThan's own
                            // positioning mode, so where these enemies appear is decided inside
                            // the handler.
                            if (theEnemyHandler.howManyAvailableEnemies() > 10)
                            {
                                if (spawnTimeCount == 700 || spawnTimeCount == 730 || spawnTimeCount == 800 || spawnTimeCount == 830)
                                {
                                    theEnemyHandler.spawnLessThan(true, //by position
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        2,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        50,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-1.5f, 0),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                }
                            }
                            // At 1050 the stage moves on and the counter restarts, so checkpoint
                            // two's frame numbers count from this point. Enemies still alive stay
                            // in play.
                            if (spawnTimeCount == 1050)
                            {
                                currentCheckpoint = CheckPoint.two;
                                spawnTimeCount = 0;
                            }

                            break;
                        // Level 1, checkpoint two: two six-enemy columns of type 3 at frames 60
                        // and 150, two three-enemy lines at 500 and 600, and the boss stage at
                        // 650.
                        case CheckPoint.two:
                            // More than 5 means at least six free slots, matching the six
                            // findAvailableEnemy spawns made on frame 60 or on frame 150.
                            if (theEnemyHandler.howManyAvailableEnemies() > 5)
                            {
                                if (spawnTimeCount == 60)
                                {
                                    // The six right-hand enemies start 100 apart in x, from 1300
                                    // to 1800, all centred on y 360 and moving at (-1.5, 0). Their
                                    // change targets alternate between y −1 and +1, so after
                                    // factor 160 neighbours split upward and downward while
                                    // speeding up to 2.5 leftward.
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(1300, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(-1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-2.5f, -1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(1400, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(-1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-2.5f, 1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(1500, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(-1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-2.5f, -1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(1600, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(-1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-2.5f, 1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(1700, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(-1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-2.5f, -1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(1800, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(-1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-2.5f, 1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                }
                                if (spawnTimeCount == 150)
                                {
                                    // Mirror of the frame-60 column: x runs from −150 to −650 on
                                    // the left, moving right at 1.5 with rotation 90 instead of
                                    // 270, and with the same alternating vertical split after
                                    // factor 160.
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(-150, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(2.5f, -1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(-250, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(2.5f, 1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(-350, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(2.5f, -1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(-450, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(2.5f, 1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(-550, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(2.5f, -1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(-650, 360 - EnemyObject.enemyScaledRect(3).Height / 2),
                                        new Vector2(1.5f, 0),                                            //Vector2 newVelocity
                                        3,                                              //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        160,                                              //int newChangeVelocityAtFactor
                                        new Vector2(2.5f, 1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                }
                            }
                            // Again at least six free slots, for two spawnALine calls of three
                            // enemies each.
                            if (theEnemyHandler.howManyAvailableEnemies() > 5)
                            {
                                if (spawnTimeCount == 500 || spawnTimeCount == 600)
                                {
                                    // Two three-enemy rows at y 200 and 500, each starting at x
                                    // 1300 with a spacing vector of (60, 0). After factor 250 the
                                    // upper row turns to (-1, -1) and the lower row to (-1, 1), so
                                    // the rows spread apart vertically.
                                    theEnemyHandler.spawnALine(3,
                                        new Vector2(1300, 200),                                            //Position of the first 
                                        new Vector2(60f, 0),                                               //The distance between spawns
                                        new Vector2(-1, 0),                                               //Vector2 newVelocity
                                        3,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        250,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-1, -1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.spawnALine(3,
                                        new Vector2(1300, 500),                                            //Position of the first 
                                        new Vector2(60f, 0),                                               //The distance between spawns
                                        new Vector2(-1, 0),                                               //Vector2 newVelocity
                                        3,                                              //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        250,                                              //int newChangeVelocityAtFactor
                                        new Vector2(-1, 1),                                            //Vector2 newChangeVelocityTo
                                        true);                                         //bool isOneShot
                                }
                            }

                            // The boss stage starts at 650 with the counter reset, so frames 500
                            // and 600 above are the last spawns of this stage.
                            if (spawnTimeCount == 650)
                            {
                                currentCheckpoint = CheckPoint.boss;
                                spawnTimeCount = 0;
                            }
                            break;
                        // Runs every frame of the boss stage. Level 1 never calls setPlayerPos
                        // here, unlike levels 2 and 3.
                        case CheckPoint.boss:
                            // The boss spawns only while it is neither alive nor defeated. That
                            // keeps it from being spawned again while alive, and once isDefeated
                            // is set this branch no longer runs.
                            if (!theEnemyHandler.theBoss.isAlive && !theEnemyHandler.theBoss.isDefeated)
                            {
                                theEnemyHandler.theBoss.spawnBoss(1);
                                // The intro plays only if the sound reports IsPrepared, and this
                                // check happens only on a frame where the spawn branch runs;
                                // otherwise the boss appears silently.
                                if (this.soundEngine.bossintro1.IsPrepared) this.soundEngine.bossintro1.Play();
                            }
                            break;
                    }
                    break;
                // Level 2 runs checkpoint one past frame 800, checkpoint two until 730, then the
                // boss stage. Unlike level 1, the move to the boss stage does not reset the
                // counter.
                case GameLevel.level2:
                    switch (currentCheckpoint)
                    {
                        case CheckPoint.one:
                            // The check runs every frame while spawnTimeCount is under 300, so
                            // this type 4 enemy respawns whenever slot 20 is dead in that window.
                            // It does not ask isEnemyAvailable, so it can respawn while its
                            // explosion is still playing.
                            if (spawnTimeCount < 300 && !theEnemyHandler.theEnemies[20].isAlive)
                            {
                                theEnemyHandler.theEnemies[20].spawnEnemy(
                                    new Vector2(-100, 40),
                                    new Vector2(1, 0),                                            //Vector2 newVelocity
                                    4,                                                   //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false);                                         //bool isOneShot
                            }
                            // Frames 60, 180, 300 and 420 each place a pair of one-shot type-3
                            // enemies in fixed slots 0 to 7, entering from the right, bottom, left
                            // and top in turn. Each slot is checked on its own, so one half of a
                            // pair can appear without the other.
                            if (spawnTimeCount == 60)
                            {
                                if (isEnemyAvailable(0))
                                {
                                    theEnemyHandler.theEnemies[0].spawnEnemy(
                                        new Vector2(1300, 100),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        3,                                                  //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        true);                                         //bool isOneShot
                                }
                                if (isEnemyAvailable(1))
                                {
                                    theEnemyHandler.theEnemies[1].spawnEnemy(
                                        new Vector2(1300, 200),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        3,                                                  //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        true);                                         //bool isOneShot
                                }
                            }
                            if (spawnTimeCount == 180)
                            {
                                if (isEnemyAvailable(2))
                                {
                                    // These two start at y 750 and move straight up, with rotation
                                    // 0.
                                    theEnemyHandler.theEnemies[2].spawnEnemy(
                                        new Vector2(1150f, 750),
                                        new Vector2(0, -1),                                            //Vector2 newVelocity
                                        3,                                                   //int type
                                        0,                                               //float rotation
                                        true,                                          //bool toRotate
                                        true);                                         //bool isOneShot
                                }
                                if (isEnemyAvailable(3))
                                {
                                    theEnemyHandler.theEnemies[3].spawnEnemy(
                                        new Vector2(1050, 750),
                                        new Vector2(0, -1),                                            //Vector2 newVelocity
                                        3,                                                   //int type
                                        0,                                               //float rotation
                                        true,                                          //bool toRotate
                                        true);                                         //bool isOneShot
                                }
                            }
                            if (spawnTimeCount == 300)
                            {
                                if (isEnemyAvailable(4))
                                {
                                    // Slots 4 and 5 come in from x −100 at y 650 and 550, moving
                                    // right with rotation 90.
                                    theEnemyHandler.theEnemies[4].spawnEnemy(
                                        new Vector2(-100, 650),
                                        new Vector2(1, 0),                                            //Vector2 newVelocity
                                        3,                                                   //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        true);                                         //bool isOneShot
                                }
                                if (isEnemyAvailable(5))
                                {
                                    theEnemyHandler.theEnemies[5].spawnEnemy(
                                        new Vector2(-100, 550),
                                        new Vector2(1, 0),                                            //Vector2 newVelocity
                                        3,                                                   //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        true);                                         //bool isOneShot
                                }
                            }
                            if (spawnTimeCount == 420)
                            {
                                if (isEnemyAvailable(6))
                                {
                                    // Slots 6 and 7 drop in from y −100 at x 100 and 200, moving
                                    // down with rotation 180.
                                    theEnemyHandler.theEnemies[6].spawnEnemy(
                                        new Vector2(100, -100),
                                        new Vector2(0, 1),                                            //Vector2 newVelocity
                                        3,                                                   //int type
                                        180,                                               //float rotation
                                        true,                                          //bool toRotate
                                        true);                                         //bool isOneShot
                                }
                                if (isEnemyAvailable(7))
                                {
                                    theEnemyHandler.theEnemies[7].spawnEnemy(
                                        new Vector2(200, -100),
                                        new Vector2(0, 1),                                            //Vector2 newVelocity
                                        3,                                                   //int type
                                        180,                                               //float rotation
                                        true,                                          //bool toRotate
                                        true);                                         //bool isOneShot
                                }
                            }
                            if (spawnTimeCount == 500)
                            {
                                // Both slots must be free. Both use the overload with a change
                                // factor of 200 and the toBeCharging flag set. They start near the
                                // two bottom corners, x −100 and 1282 at y 730, moving diagonally
                                // inward and up.
                                if (isEnemyAvailable(8) && isEnemyAvailable(9))
                                {
                                    theEnemyHandler.theEnemies[8].spawnEnemy(
                                        new Vector2(-100, 730),
                                        new Vector2(1, -1),                                            //Vector2 newVelocity
                                        3,                                                   //int type
                                        225,                                               //float rotation
                                        true,                                          //bool toRotate
                                        200,                                              //int newChangeVelocityAtFactor
                                        true,                                         //bool toBeCharging
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[9].spawnEnemy(
                                        new Vector2(1282, 730),
                                        new Vector2(-1, -1),                                            //Vector2 newVelocity
                                        3,                                                   //int type
                                        135,                                               //float rotation
                                        true,                                          //bool toRotate
                                        200,                                              //int newChangeVelocityAtFactor
                                        true,                                         //bool toBeCharging
                                        true);                                         //bool isOneShot

                                }
                            }
                            if (spawnTimeCount == 600)
                            {
                                // All nine slots 10 to 18 must be free or none of this formation
                                // appears. The positions form a V: x 1300 at y 320, then each step
                                // 50 further right adds a pair 50 higher and 50 lower, so 1350
                                // gets y 270 and 370, and 1500 gets y 120 and 520.
                                if (isEnemyAvailable(10) && isEnemyAvailable(11) && isEnemyAvailable(12) && isEnemyAvailable(13) && isEnemyAvailable(14) && isEnemyAvailable(15) && isEnemyAvailable(16) && isEnemyAvailable(17) && isEnemyAvailable(18))
                                {


                                    theEnemyHandler.theEnemies[10].spawnEnemy(
                                        new Vector2(1300, 320),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[11].spawnEnemy(
                                        new Vector2(1350, 270),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[12].spawnEnemy(
                                        new Vector2(1350, 370),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[13].spawnEnemy(
                                        new Vector2(1400, 220),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[14].spawnEnemy(
                                        new Vector2(1400, 420),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[15].spawnEnemy(
                                        new Vector2(1450, 170),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[16].spawnEnemy(
                                        new Vector2(1450, 470),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false);                                         //bool isOneShot
                                    // The two outermost wing enemies do not rotate and use the
                                    // charging overload with factor 250. The seven others rotate
                                    // and get no velocity change.
                                    theEnemyHandler.theEnemies[17].spawnEnemy(
                                        new Vector2(1500, 120),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        false,                                          //bool toRotate
                                        250,
                                        true,                                         //bool toBeCharging
                                        true);                                         //bool isOneShot
                                    theEnemyHandler.theEnemies[18].spawnEnemy(
                                        new Vector2(1500, 520),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        4,                                                  //int type
                                        90,                                               //float rotation
                                        false,                                          //bool toRotate
                                        250,
                                        true,                                         //bool toBeCharging
                                        true);                                         //bool isOneShot
                                }
                            }
                            // The test is greater than 800 rather than equal to it, so the switch
                            // also happens if the counter is already past 800 when this case runs.
                            if (spawnTimeCount > 800)
                            {
                                spawnTimeCount = 0;
                                currentCheckpoint = CheckPoint.two;
                            }
                            break;
                        case CheckPoint.two:
                            // Two lanes of type-4 enemies, one spawn per listed frame. The top
                            // lane starts at x 1300, y 30 on frames 10 to 170 and 400 to 560; the
                            // bottom lane below starts at x −100, y 600. After factor 150 the top
                            // one turns to (-0.75, 1), moving down and left. No free-slot count is
                            // checked before findAvailableEnemy in this stage.
                            if (spawnTimeCount == 10 || spawnTimeCount == 50 || spawnTimeCount == 90 || spawnTimeCount == 130 || spawnTimeCount == 170
                                || spawnTimeCount == 400 || spawnTimeCount == 440 || spawnTimeCount == 480 || spawnTimeCount == 520 || spawnTimeCount == 560)
                            {
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(1300, 30),
                                    new Vector2(-1, 0),                                            //Vector2 newVelocity
                                    4,                                                  //int type
                                    90,                                               //float rotation
                                    true,                                          //bool toRotate
                                    150,
                                    new Vector2(-.75f, 1),                                         //Vector2 newChangeVelocityTo
                                    true);                                         //bool isOneShot 
                            }
                            if (spawnTimeCount == 210 || spawnTimeCount == 250 || spawnTimeCount == 290 || spawnTimeCount == 330
                                 || spawnTimeCount == 370 || spawnTimeCount == 550 || spawnTimeCount == 590 || spawnTimeCount == 630
                                 || spawnTimeCount == 670 || spawnTimeCount == 710)
                            {
                                // Bottom lane, every 40 frames from 210 to 370 and from 550 to
                                // 710. After factor 150 it turns to (0.75, -1), moving up and
                                // right, mirroring the top lane.
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(-100, 600),
                                    new Vector2(1, 0),                                            //Vector2 newVelocity
                                    4,                                                  //int type
                                    270,                                               //float rotation
                                    true,                                          //bool toRotate
                                    150,
                                    new Vector2(.75f, -1),                                         //Vector2 newChangeVelocityTo
                                    true);                                         //bool isOneShot 
                            }
                            // At 730 the stage becomes boss without zeroing spawnTimeCount, so the
                            // counter keeps rising from 730 through the boss fight. The level-2
                            // boss case does not read it.
                            if (spawnTimeCount == 730)
                            {
                                currentCheckpoint = CheckPoint.boss;

                            }
                            break;
                        case CheckPoint.boss:
                            // Runs every frame of the boss stage, before the spawn check. It hands
                            // the boss the top-left corner of the player's rectangle, not the
                            // centre used for enemy aiming.
                            theEnemyHandler.theBoss.setPlayerPos(new Vector2(thePlayer.SpriteRect.X, thePlayer.SpriteRect.Y));
                            if (!theEnemyHandler.theBoss.isAlive && !theEnemyHandler.theBoss.isDefeated)
                            {
                                // Same spawn rule as level 1, with level number 2 and the
                                // bossintro2 sound, which is also the one stopBossIntro can stop.
                                theEnemyHandler.theBoss.spawnBoss(2);
                                if (this.soundEngine.bossintro2.IsPrepared) this.soundEngine.bossintro2.Play();
                            }
                            break;
                    }
                    break;
                // Level 3 runs checkpoint one until 550, checkpoint two until 680, then the boss
                // stage. The test checkpoint is a stage with no spawns and no way out inside this
                // switch.
                case GameLevel.level3:
                    switch (currentCheckpoint)
                    {
                        case CheckPoint.test:
                            break;
                        case CheckPoint.one:
                            // The guard looks at slots 0 and 1, but the spawns go through
                            // findAvailableEnemy and may land in other slots. At 10, 210 and 410,
                            // two type-8 enemies start at the player's current x. One starts at y
                            // −200 moving down, the other at y 800 moving up. The player's
                            // position is read only once, at spawn.
                            if (isEnemyAvailable(0) && isEnemyAvailable(1))
                            {
                                if (spawnTimeCount == 10 || spawnTimeCount == 210 || spawnTimeCount == 410)
                                {
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(thePlayer.SpriteRect.X, -200),
                                        new Vector2(0, 1),                                            //Vector2 newVelocity
                                        8,                                                  //int type
                                        0,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false); //bool isOneShot 
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(thePlayer.SpriteRect.X, 800),
                                        new Vector2(0, -1),                                            //Vector2 newVelocity
                                        8,                                                  //int type
                                        180,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false); //bool isOneShot
                                }
                            }
                            if (isEnemyAvailable(2) && isEnemyAvailable(3))
                            {
                                // Same pattern on the player's current y at 110, 310 and 510: one
                                // enemy from x −150 moving right, one from x 1390 moving left.
                                // Here the guard checks slots 2 and 3.
                                if (spawnTimeCount == 110 || spawnTimeCount == 310 || spawnTimeCount == 510)
                                {
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(-150, thePlayer.SpriteRect.Y),
                                        new Vector2(1, 0),                                            //Vector2 newVelocity
                                        8,                                                  //int type
                                        270,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false); //bool isOneShot 
                                    theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                        new Vector2(1390, thePlayer.SpriteRect.Y),
                                        new Vector2(-1, 0),                                            //Vector2 newVelocity
                                        8,                                                  //int type
                                        90,                                               //float rotation
                                        true,                                          //bool toRotate
                                        false); //bool isOneShot
                                }
                            }
                            // After 550 the stage moves on and the counter restarts. The last
                            // horizontal pair spawned at 510 may still be crossing.
                            if (spawnTimeCount == 550)
                            {
                                currentCheckpoint = CheckPoint.two;
                                spawnTimeCount = 0;
                            }
                            break;
                        case CheckPoint.two:
                            // The wave spawns at frame 20 if slots 4 to 9 are all free.
                            if (isEnemyAvailable(4) && isEnemyAvailable(5) && isEnemyAvailable(6) && isEnemyAvailable(7) &&
                                isEnemyAvailable(8) && isEnemyAvailable(9) && spawnTimeCount == 20)
                            {
                                // The top three start at y −100 and x 60, 160 and 260, with
                                // downward speeds 0.5, 1 and 1.5, so they spread out vertically as
                                // they fall.
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(60, -100),
                                    new Vector2(0, .5f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(160, -100),
                                    new Vector2(0, 1),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(260, -100),
                                    new Vector2(0, 1.5f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                // The bottom three mirror the top ones. x = 1280 − (160 + width)
                                // puts the enemy's right edge at 1120, 160 left of 1280, just as a
                                // top enemy at x 160 starts 160 right of 0. y = 720 + (100 −
                                // height) puts its bottom edge at 820; with a scaled height of 60,
                                // y would be 760.
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(1280 - (160 + EnemyObject.enemyScaledRect(8).Width), 720 + (100 - EnemyObject.enemyScaledRect(8).Height)),
                                    new Vector2(0, -.5f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    180,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(1280 - (260 + EnemyObject.enemyScaledRect(8).Width), 720 + (100 - EnemyObject.enemyScaledRect(8).Height)),
                                    new Vector2(0, -1f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    180,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(1280 - (360 + EnemyObject.enemyScaledRect(8).Width), 720 + (100 - EnemyObject.enemyScaledRect(8).Height)),
                                    new Vector2(0, -1.5f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    180,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                            }
                            // The second wave at 200 uses fixed slots 10 to 15 after checking each
                            // one. It continues the pattern 300 further in: x 360, 460 and 560 at
                            // the top, and right edges at 820, 720 and 620 at the bottom.
                            if (isEnemyAvailable(10) && isEnemyAvailable(11) && isEnemyAvailable(12) && isEnemyAvailable(13) &&
                            isEnemyAvailable(14) && isEnemyAvailable(15) && spawnTimeCount == 200)
                            {
                                theEnemyHandler.theEnemies[10].spawnEnemy(
                                    new Vector2(360, -100),
                                    new Vector2(0, .5f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.theEnemies[11].spawnEnemy(
                                    new Vector2(460, -100),
                                    new Vector2(0, 1),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.theEnemies[12].spawnEnemy(
                                    new Vector2(560, -100),
                                    new Vector2(0, 1.5f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.theEnemies[13].spawnEnemy(
                                    new Vector2(1280 - (460 + EnemyObject.enemyScaledRect(8).Width), 720 + (100 - EnemyObject.enemyScaledRect(8).Height)),
                                    new Vector2(0, -.5f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    180,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.theEnemies[14].spawnEnemy(
                                    new Vector2(1280 - (560 + EnemyObject.enemyScaledRect(8).Width), 720 + (100 - EnemyObject.enemyScaledRect(8).Height)),
                                    new Vector2(0, -1f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    180,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                                theEnemyHandler.theEnemies[15].spawnEnemy(
                                    new Vector2(1280 - (660 + EnemyObject.enemyScaledRect(8).Width), 720 + (100 - EnemyObject.enemyScaledRect(8).Height)),
                                    new Vector2(0, -1.5f),                                            //Vector2 newVelocity
                                    8,                                                  //int type
                                    180,                                               //float rotation
                                    true,                                          //bool toRotate
                                    false); //bool isOneShot 
                            }
                            // Type-5 chargers from opposite corners at 280. One starts below and
                            // left of the area moving up-right; the other starts above the right
                            // side at x 1380 moving down-left. Each is offset by 100 plus its
                            // scaled size on the outer axis. The overload takes change factor 240
                            // and true for the charging flag.
                            if (spawnTimeCount == 280 && theEnemyHandler.howManyAvailableEnemies() > 1)
                            {
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(-(100 + EnemyObject.enemyScaledRect(5).Width), 820),
                                    new Vector2(1, -1),                                            //Vector2 newVelocity
                                    5,                                                  //int type
                                    180,                                               //float rotation
                                    true,                                          //bool toRotate
                                    240,
                                    true,
                                    true); //bool isOneShot
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                   new Vector2(1380, -(100 + EnemyObject.enemyScaledRect(5).Height)),
                                   new Vector2(-1, 1),                                            //Vector2 newVelocity
                                   5,                                                  //int type
                                   0,                                               //float rotation
                                   true,                                          //bool toRotate
                                   240,
                                   true,
                                   true); //bool isOneShot
                            }
                            // At 480 the other two corners are used: top-left moving down-right,
                            // and (1380, 820) moving up-left, each again needing two free slots.
                            if (spawnTimeCount == 480 && theEnemyHandler.howManyAvailableEnemies() > 1)
                            {
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(-(100 + EnemyObject.enemyScaledRect(5).Width), -(100 + EnemyObject.enemyScaledRect(5).Height)),
                                    new Vector2(1, 1),                                            //Vector2 newVelocity
                                    5,                                                  //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    240,
                                    true,
                                    true); //bool isOneShot
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                   new Vector2(1380, 820),
                                   new Vector2(-1, -1),                                            //Vector2 newVelocity
                                   5,                                                  //int type
                                   180,                                               //float rotation
                                   true,                                          //bool toRotate
                                   240,
                                   true,
                                   true); //bool isOneShot
                            }

                            // At 600 all four corner chargers spawn at once, guarded by more than
                            // three free slots, one per spawn.
                            if (spawnTimeCount == 600 && theEnemyHandler.howManyAvailableEnemies() > 3)
                            {
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(-(100 + EnemyObject.enemyScaledRect(5).Width), 820),
                                    new Vector2(1, -1),                                            //Vector2 newVelocity
                                    5,                                                  //int type
                                    180,                                               //float rotation
                                    true,                                          //bool toRotate
                                    240,
                                    true,
                                    true); //bool isOneShot
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                   new Vector2(1380, -(100 + EnemyObject.enemyScaledRect(5).Height)),
                                   new Vector2(-1, 1),                                            //Vector2 newVelocity
                                   5,                                                  //int type
                                   0,                                               //float rotation
                                   true,                                          //bool toRotate
                                   240,
                                   true,
                                   true); //bool isOneShot
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                    new Vector2(-(100 + EnemyObject.enemyScaledRect(5).Width), -(100 + EnemyObject.enemyScaledRect(5).Height)),
                                    new Vector2(1, 1),                                            //Vector2 newVelocity
                                    5,                                                  //int type
                                    0,                                               //float rotation
                                    true,                                          //bool toRotate
                                    240,
                                    true,
                                    true); //bool isOneShot
                                theEnemyHandler.findAvailableEnemy().spawnEnemy(
                                   new Vector2(1380, 820),
                                   new Vector2(-1, -1),                                            //Vector2 newVelocity
                                   5,                                                  //int type
                                   180,                                               //float rotation
                                   true,                                          //bool toRotate
                                   240,
                                   true,
                                   true); //bool isOneShot

                            }
                            // After 680 the boss stage begins with the counter reset. Chargers
                            // spawned at 600 may still be flying.
                            if (spawnTimeCount == 680)
                            {
                                currentCheckpoint = CheckPoint.boss;
                                spawnTimeCount = 0;
                            }
                            break;
                        case CheckPoint.boss:
                            // As in level 2, the boss gets the player's top-left corner every
                            // frame before the spawn check.
                            theEnemyHandler.theBoss.setPlayerPos(new Vector2(thePlayer.SpriteRect.X, thePlayer.SpriteRect.Y));
                            if (!theEnemyHandler.theBoss.isAlive && !theEnemyHandler.theBoss.isDefeated)
                            {
                                // Boss number 3 with the bossintro3 sound, under the same rule of
                                // spawning only while neither alive nor defeated.
                                theEnemyHandler.theBoss.spawnBoss(3);
                                if (this.soundEngine.bossintro3.IsPrepared) this.soundEngine.bossintro3.Play();
                            }
                            break;
                    }
                    break;
            }
            #endregion
            base.Update(gameTime);
        }

        /// <summary>
        /// Everything is drawn in one batch pass between Begin and End, in this order: player,
        /// enemy handler, score, debug display. The batch is the one LoadContent created.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Begin must come before any Draw call that takes spritebatch, and End must follow
            // them all; the calls between pass the open batch on.
            spritebatch.Begin();
            thePlayer.Draw(gameTime, spritebatch);
            theEnemyHandler.Draw(gameTime, spritebatch);

            theScore.Draw(spritebatch);

            theDebuggerDisplay.Draw(spritebatch);
         

            spritebatch.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Reduce a player's lives reset the play area wait, and start
        /// </summary>
        private void deathCollision()
        {
            // Update calls this once for each collision it finds, so several overlaps in one frame
            // make several calls. Each call asks the player to lose a life and plays its own
            // sound.
            thePlayer.loseLife();
            // Stops the boss from firing. This class only ever sets fireEnabled to false.
            theEnemyHandler.theBoss.fireEnabled = false;
            // Zeroing the counter replays the current checkpoint's schedule from the start, on
            // this same frame, because the schedule runs after the collision checks. In a boss
            // stage none of the cases read the counter.
            spawnTimeCount = 0;
            // Every slot is visited, alive or not. Enemies flagged isToFacePlayer get vectToFace
            // set to the fixed point (640, 360) instead of the player.
            foreach (EnemyObject enemie in theEnemyHandler.theEnemies) 
            {
                if(enemie.isToFacePlayer)
                    enemie.vectToFace = new Vector2(640, 360);
            }
        
            soundEngine.playSoundEffect("longexplosion");

        }

        /// <summary>
        /// Resets lives, score, stat counters and the spawn counter. currentLevel,
        /// currentCheckpoint, live enemies and bullets are left as they are.
        /// </summary>
        public void resetVariables()
        {
            thePlayer.resetLives();
            theScore.resetScore();
            // Shares the counter reset with Initialize. By now LoadContent has run, so the
            // player's own shot count is zeroed too.
            resetGameStatsScreenComponentVariables();
            spawnTimeCount = 0;
        }

        /// <summary>
        /// These counters feed the stats screen. Shots fired are counted by the player, whose
        /// count is reset here too; playerShotsFired is never increased in this class.
        /// </summary>
        public void resetGameStatsScreenComponentVariables()
        {
            playerShotsFired = 0;
            // Initialize runs this before LoadContent has made the player.
            if (thePlayer != null)
            {
                thePlayer.totalShotsFired = 0;
            }
            playerShotsHit = 0;
            enemiesDestroyed = 0; 
        }
        /// <summary>
        /// Method for detecting enemy availability for spawning
        /// </summary>
        /// <param name="index">Position in the array</param>
        /// <returns></returns>
        public bool isEnemyAvailable(int index)
        {
            // Indexes of Max_Enemies, 35, or more return false without touching theEnemies. For
            // example, isEnemyAvailable(35) is false, while isEnemyAvailable(20) asks
            // EnemeyHandler.isFree about slot 20.
            if (index >= Max_Enemies)
                return false;
            return EnemeyHandler.isFree(theEnemyHandler.theEnemies[index]);
        }

        /// <summary>
        /// Clears bullets from the player, from every enemy slot whether alive or not, and from the
        /// boss. Enemies and the boss themselves stay where they are.
        /// </summary>
        public void removeAllBullets()
        {
            thePlayer.removeBullets();
            foreach (EnemyObject enemy in theEnemyHandler.theEnemies)
                enemy.removeBullets();
            theEnemyHandler.theBoss.removeBullets();
        }

        public void stopBossIntro()
        {
            // Stops only bossintro2, the sound played when the level-2 boss spawns.
            // AudioStopOptions.Immediate cuts it off instead of letting it play out as authored.
            // The level 1 and 3 intros started in Update are not touched here.
            soundEngine.bossintro2.Stop(AudioStopOptions.Immediate);
        }
    }
}
