/*
 * Checks rule classes outside a running game: rotated-rectangle hit tests, AnimatedObject frame
 * timing, and how EnemeyHandler fills, clears and fires from its fixed pool of enemies. Each test
 * builds its object directly, passing null for the object arguments, and steps it with a fixed
 * GameTime. The animation tests use 50 ms frames and the handler tests use 16 ms frames.
 */
using System;
using Microsoft.Xna.Framework;
using OVERKILL2;
using Xunit;

namespace Shooter.Tests
{
    public class RotatedRectangleTests
    {
        [Fact]
        public void AnUnturnedRectangleHitsWhatOverlapsItOnly()
        {
            RotatedRectangle box = new RotatedRectangle(new Rectangle(0, 0, 100, 100), 0f);
            Assert.True(box.Intersects(new Rectangle(95, 95, 10, 10)));
            // A box that only touches the right edge at x = 100 is not a hit, while one reaching
            // in to 95 is.
            Assert.False(box.Intersects(new Rectangle(100, 0, 10, 10)));
        }

        [Fact]
        public void ATurnedRectangleIsHitWhereItIsDrawn()
        {
            RotatedRectangle box = new RotatedRectangle(new Rectangle(0, 0, 100, 100), MathHelper.PiOver4);
            // The corner of the unturned box is empty once it is turned by 45 degrees...
            Assert.False(box.Intersects(new Rectangle(0, 0, 10, 10)));
            // ...and a turned corner reaches 70 pixels left of the centre.
            Assert.True(box.Intersects(new Rectangle(-15, 45, 10, 10)));
        }

        [Fact]
        public void ChangePositionMovesByTheAmounts()
        {
            RotatedRectangle box = new RotatedRectangle(new Rectangle(10, 20, 5, 5), 0f);
            box.ChangePosition(-3, 4);
            box.ChangePosition(-3, 4);
            // Two moves of (-3, 4) take the corner from (10, 20) to (4, 28). The size stays 5 by
            // 5.
            Assert.Equal(new Rectangle(4, 28, 5, 5), box.CollisionRectangle);
        }
    }

    public class AnimatedObjectTests
    {
        static readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(50));

        /// <summary>
        /// Counts 50 ms updates until the animation is done. It never returns if the animation does
        /// not finish.
        /// </summary>
        static int framesUntilDone(AnimatedObject animation)
        {
            int frames = 0;
            while (!animation.isDone)
            {
                animation.Update(frame);
                frames++;
            }
            return frames;
        }

        [Fact]
        public void AnAnimationPlaysItsFramesOnceAndIsThenDone()
        {
            AnimatedObject explosion = new AnimatedObject(null, 1f, 100f, 3, 0, 90, 90, new Rectangle(0, 0, 90, 90), explosionColumn: 1);
            // The animation is done before setAnimate, so a new one draws nothing until started.
            Assert.True(explosion.isDone);

            explosion.setAnimate();
            Assert.False(explosion.isDone);
            // Six updates finish it. The further update shows that a finished animation does not
            // start again by itself.
            Assert.Equal(6, framesUntilDone(explosion));
            explosion.Update(frame);
            Assert.True(explosion.isDone);
        }

        [Fact]
        public void StartingARunningAnimationDoesNotRestartIt()
        {
            AnimatedObject ship = new AnimatedObject(null, 0.5f, 100f, 5, 2, 180, 135, Rectangle.Empty, 0);
            ship.setAnimate();
            for (int i = 0; i < 6; i++)
            {
                ship.Update(frame);
                // setAnimate is called on every frame, yet only 4 updates remain after 6, so
                // calling it while the animation runs does not restart it.
                ship.setAnimate();
            }
            Assert.Equal(4, framesUntilDone(ship));

            ship.setAnimate();
            // stopAnimate ends it at once.
            ship.stopAnimate();
            Assert.True(ship.isDone);
        }
    }

    public class EnemeyHandlerTests
    {
        static readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

        [Fact]
        public void AWaveTakesOnlySlotsWhoseEnemyIsGoneAndWhoseExplosionHasEnded()
        {
            // The second argument, 8, is what each enemy's howManyAvailableBullets reports with
            // none in flight.
            EnemeyHandler handler = new EnemeyHandler(12, 8, null, null, null, null, null, null);
            handler.theEnemies[0].spawnEnemy(new Vector2(600, 300), Vector2.Zero, 1, 90, false, false);
            handler.theEnemies[1].spawnEnemy(new Vector2(600, 400), Vector2.Zero, 1, 90, false, false);
            handler.Update(frame);
            handler.theEnemies[1].removeEnemy();
            // Slot 1 is not free right after removeEnemy, so 10 of the 12 slots are available and
            // the first free one is slot 2.
            Assert.Equal(10, handler.howManyAvailableEnemies());
            Assert.Same(handler.theEnemies[2], handler.findAvailableEnemy());

            handler.spawnLessThan(true, new Vector2(-1, 0), 2, 270, true, 50, new Vector2(-1.5f, 0), true);

            // The wave skips slot 1 and fills slots 2 to 10. Together with enemy 0 that makes 10
            // on screen, and slot 11 is next.
            Assert.False(handler.theEnemies[1].isAlive);
            Assert.Equal(10, handler.enemiesOnScreen());
            Assert.Same(handler.theEnemies[11], handler.findAvailableEnemy());
            // Tip first: the ship in the first free slot leads the '<' from the right edge.
            Assert.Equal(1300f, handler.theEnemies[2].Position.X);
            for (int i = 3; i <= 10; i++)
            {
                Assert.True(handler.theEnemies[i].Position.X > 1300f);
            }
        }

        [Fact]
        public void RemovingAllEnemiesLeavesNoExplosionToWaitFor()
        {
            EnemeyHandler handler = new EnemeyHandler(3, 8, null, null, null, null, null, null);
            handler.spawnALine(3, new Vector2(600, 100), new Vector2(0, 100), Vector2.Zero, 1, 0, false, 40, Vector2.Zero, true);
            // After 61 updates enemy 1 has one shot in flight, 7 of 8.
            for (int i = 0; i < 61; i++)
            {
                handler.Update(frame);
            }
            Assert.Equal(7, handler.theEnemies[1].howManyAvailableBullets());
            handler.theEnemies[0].removeEnemy();
            // Enemy 0 removed normally still blocks its slot, so none of the 3 are available.
            Assert.Equal(0, handler.howManyAvailableEnemies());

            // removeAllEnemies frees all three slots and returns the shots in flight.
            handler.removeAllEnemies();

            Assert.Equal(3, handler.howManyAvailableEnemies());
            Assert.Equal(0, handler.enemiesOnScreen());
            Assert.Equal(8, handler.theEnemies[1].howManyAvailableBullets());
        }

        [Fact]
        public void AnEnemyThatDoesNotFaceThePlayerFiresOnlyWhileUnderItsLimit()
        {
            EnemeyHandler handler = new EnemeyHandler(1, 8, null, null, null, null, null, null);
            EnemyObject enemy = handler.theEnemies[0];
            // Type 1 turned to 0 fires slowly downwards, so its shots stay on screen for long.
            enemy.spawnEnemy(new Vector2(600, 10), Vector2.Zero, 1, 0, false, 40, Vector2.Zero, true);

            int mostInFlight = 0;
            for (int i = 0; i < 300; i++)
            {
                handler.Update(frame);
                // Tracks the peak number of shots in flight over 300 frames.
                mostInFlight = Math.Max(mostInFlight, 8 - enemy.howManyAvailableBullets());
            }
            // The peak equals maxBulletsOnScreen, so firing reaches the limit and never passes it.
            Assert.Equal(enemy.maxBulletsOnScreen, mostInFlight);

            EnemeyHandler silent = new EnemeyHandler(1, 8, null, null, null, null, null, null);
            // With the last argument false, the enemy fires nothing in 100 frames.
            silent.theEnemies[0].spawnEnemy(new Vector2(600, 10), Vector2.Zero, 1, 0, false, 40, Vector2.Zero, false);
            for (int i = 0; i < 100; i++)
            {
                silent.Update(frame);
            }
            Assert.Equal(8, silent.theEnemies[0].howManyAvailableBullets());
        }
    }
}
