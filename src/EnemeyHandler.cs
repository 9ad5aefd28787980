using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OVERKILL2
{
    /// <summary>
    /// Holds the enemy pool and the boss: updates and draws them, turns the enemies that face the
    /// player, decides when each enemy fires, and spawns the formations that take several slots.
    /// </summary>
    public class EnemeyHandler
    {
        /// <summary>
        /// Fewest updates between two volleys of one enemy, one second at 60 updates per second.
        /// </summary>
        const int fireInterval = 60;

        int[] framesSinceFired;
        Vector2 vectorToFace;

        public EnemyObject[] theEnemies;
        public BossClass theBoss;

        public EnemeyHandler(int maxEnemies, int maxEnemyBullets, Texture2D enemySheet, Texture2D enemyExplosionSheet,
                             Texture2D bossExplosionSheet, Texture2D bulletSheet, Texture2D bossSheet, Texture2D blueSquare)
        {
            this.framesSinceFired = new int[maxEnemies];
            this.theEnemies = new EnemyObject[maxEnemies];
            for (int i = 0; i < maxEnemies; i++)
            {
                this.theEnemies[i] = new EnemyObject(enemySheet, enemyExplosionSheet, bulletSheet, maxEnemyBullets);
                this.theEnemies[i].giveBlueSquare(blueSquare);
            }
            this.theBoss = new BossClass(bossSheet, bulletSheet, bossExplosionSheet);
        }

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < theEnemies.Length; i++)
            {
                EnemyObject enemy = theEnemies[i];
                if (enemy.isAlive && enemy.isToFacePlayer)
                {
                    enemy.facePlayer(vectorToFace);
                }
                enemy.Update(gameTime);

                if (framesSinceFired[i] < fireInterval)
                {
                    framesSinceFired[i]++;
                }
                // Aimed fire waits until the ship is turned far enough; patterned fire needs it
                // switched on at spawn. Either way no more than the ship's own limit is in flight.
                bool readyToFire = enemy.isToFacePlayer ? enemy.rotationObject.shouldFire() : enemy.fireEnabled;
                if (enemy.isAlive && readyToFire && framesSinceFired[i] >= fireInterval &&
                    enemy.howManyBulletsOnScreen() < enemy.maxBulletsOnScreen)
                {
                    enemy.fire();
                    framesSinceFired[i] = 0;
                }
            }
            theBoss.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spritebatch)
        {
            foreach (EnemyObject enemy in theEnemies)
            {
                enemy.Draw(gameTime, spritebatch);
            }
            theBoss.Draw(gameTime, spritebatch);
        }

        /// <summary>
        /// The point that enemies facing the player turn toward on the next Update.
        /// </summary>
        public void setVectorToFace(Vector2 target)
        {
            vectorToFace = target;
        }

        public int enemiesOnScreen()
        {
            int alive = 0;
            foreach (EnemyObject enemy in theEnemies)
            {
                if (enemy.isAlive)
                {
                    alive++;
                }
            }
            return alive;
        }

        /// <summary>
        /// A slot is free once its enemy is dead and its explosion has finished.
        /// </summary>
        public static bool isFree(EnemyObject enemy)
        {
            return !enemy.isAlive && enemy.explosion.isDone;
        }

        public int howManyAvailableEnemies()
        {
            int available = 0;
            foreach (EnemyObject enemy in theEnemies)
            {
                if (isFree(enemy))
                {
                    available++;
                }
            }
            return available;
        }

        /// <summary>
        /// The first free slot, or null when none is.
        /// </summary>
        public EnemyObject findAvailableEnemy()
        {
            foreach (EnemyObject enemy in theEnemies)
            {
                if (isFree(enemy))
                {
                    return enemy;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the field at once: no explosion, no points and no dying volley.
        /// </summary>
        public void removeAllEnemies()
        {
            foreach (EnemyObject enemy in theEnemies)
            {
                enemy.isAlive = false;
                enemy.Position = new Vector2(-200f);
                enemy.explosion.stopAnimate();
                enemy.removeBullets();
            }
        }

        /// <summary>
        /// Spawns count enemies in a row: the first at first, each next one spacing further on. The
        /// caller makes sure that count slots are free.
        /// </summary>
        public void spawnALine(int count, Vector2 first, Vector2 spacing, Vector2 velocity, int shipType, int spawnRotation,
                               bool facePlayer, int changeVelocityAtFactor, Vector2 changeVelocityTo, bool enableFire)
        {
            for (int i = 0; i < count; i++)
            {
                findAvailableEnemy().spawnEnemy(first + spacing * i, velocity, shipType, spawnRotation, facePlayer,
                                                 changeVelocityAtFactor, changeVelocityTo, enableFire);
            }
        }

        /// <summary>
        /// Spawns nine enemies in a '&lt;' just past the right edge, tip first, arms 50 pixels a
        /// step behind it. byPosition true centres the shape on the screen's middle row; false
        /// centres it on the row of the point last given to setVectorToFace, the player. The caller
        /// makes sure that more than nine slots are free.
        /// </summary>
        public void spawnLessThan(bool byPosition, Vector2 velocity, int shipType, int spawnRotation, bool facePlayer,
                                  int changeVelocityAtFactor, Vector2 changeVelocityTo, bool enableFire)
        {
            const int armLength = 4;
            const float step = 50f;
            float centreRow = byPosition ? 360 : vectorToFace.Y;
            Vector2 tip = new Vector2(1300, centreRow - EnemyObject.enemyScaledRect(shipType).Height / 2);

            for (int i = 0; i <= armLength; i++)
            {
                // The tip has no partner; every other step adds one ship above and one below.
                for (int side = (i == 0 ? 1 : -1); side <= 1; side += 2)
                {
                    findAvailableEnemy().spawnEnemy(tip + new Vector2(i * step, side * i * step), velocity, shipType, spawnRotation, facePlayer,
                                                     changeVelocityAtFactor, changeVelocityTo, enableFire);
                }
            }
        }
    }
}
