/*
 * Plays the game from power-on through every screen by holding a GameDriver that wraps a live
 * Game1. Each test moves the driver to the title or into play, then advances it with Frames and
 * Until, presses pad buttons or sets stick and trigger axes, and checks the state name, cues,
 * MediaPlayer and sprite objects after each step. Guide.SimulateTrialMode and MediaPlayer are
 * static, so a test that turns trial mode off leaves it off for whatever runs next in the same
 * process. ThroughTheStats builds on BeatTheBoss, and several tests build on ThroughTheStats.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using OVERKILL2;
using Xunit;

namespace Shooter.Tests
{
    /// <summary>
    /// One test a job, each through a new Game1 driven by pad one.
    /// </summary>
    public class GameFlowTests
    {
        [Fact]
        public void SplashPlaysItsCueThenTheTitleFollows()
        {
            // Started from another folder, as the README's dotnet run does.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            // The driver is built after the working directory is moved, so the checks below also
            // show that the game loads when not started from its own folder.
            GameDriver driver = new GameDriver();
            Assert.Equal(1280, driver.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, driver.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            // State is compared as a string, so each assertion on it names the screen the game is
            // on.
            Assert.Equal("splashScreen", driver.State);
            Assert.True(driver.Sound.splashCue.IsPlaying);

            driver.ToTitle();
            Assert.True(driver.Sound.splashCue.IsStopped);
            // One more frame passes before the title cue is checked, so the cue need not start on
            // the same call that stops the splash cue.
            driver.Frames(1);
            Assert.True(driver.Sound.titleCue.IsPlaying);
        }

        [Fact]
        public void TitleBlinksAndStartBeginsANewGame()
        {
            GameDriver driver = new GameDriver();
            driver.ToTitle();
            // Counting starts only once the start text is up, so the 40 frames always begin at the
            // same point in the blink.
            driver.Until(() => (bool)driver.Get("startFlashUp"));
            int shown = 0;
            for (int i = 0; i < 40; i++)
            {
                driver.Frames(1);
                shown += (bool)driver.Get("startFlashUp") ? 1 : 0;
            }
            // The text must be up on about half of the 40 frames, from 19 to 21, which allows one
            // frame either way.
            Assert.InRange(shown, 19, 21);

            SpriteManager sprites = driver.Sprites;
            // A life is taken before Start, so the later check of 10 lives proves that a new game
            // restores them.
            sprites.thePlayer.loseLife();
            driver.Press(GameDriver.Start);

            Assert.Equal("instructionScreen", driver.State);
            // The pad that pressed Start becomes player one for both the game and the player
            // object.
            Assert.Equal(PlayerIndex.One, (PlayerIndex)driver.Get("playerOne"));
            Assert.Equal(PlayerIndex.One, sprites.thePlayer.PlayerOne);
            Assert.False(driver.Sound.titleCue.IsPlaying);
            Assert.Equal(10, sprites.thePlayer.lives);
            // The cut scene object starts out not done, so the cut scene for the new game will
            // play from its beginning.
            Assert.False(((CutSceneDisplayObject)driver.Get("cutSceneDisplayObject")).isDone);
        }

        [Fact]
        public void InstructionsGoOnToTheCutSceneOnStart()
        {
            GameDriver driver = new GameDriver();
            driver.ToTitle();
            driver.Press(GameDriver.Start);
            // Five idle frames must not move the game on, because only Start leaves the
            // instructions.
            driver.Frames(5);
            Assert.Equal("instructionScreen", driver.State);

            driver.Press(GameDriver.Start);
            Assert.Equal("showCutScene", driver.State);
        }

        [Fact]
        public void StartAfterTheCutSceneBeginsLevelOne()
        {
            GameDriver driver = new GameDriver();
            driver.ToTitle();
            driver.Press(GameDriver.Start);
            driver.Press(GameDriver.Start);
            CutSceneDisplayObject cutScene = (CutSceneDisplayObject)driver.Get("cutSceneDisplayObject");
            // Start pressed while the cut scene is still running is ignored: the scene is not
            // marked done and the state does not change.
            driver.Press(GameDriver.Start);
            Assert.False(cutScene.isDone);
            Assert.Equal("showCutScene", driver.State);

            driver.Until(() => cutScene.isDone);
            driver.Press(GameDriver.Start);

            SpriteManager sprites = driver.Sprites;
            Assert.Equal("gamePlay", driver.State);
            Assert.True(sprites.Enabled && sprites.Visible);
            Assert.Equal(SpriteManager.GameLevel.level1, sprites.currentLevel);
            Assert.Equal(SpriteManager.CheckPoint.one, sprites.currentCheckpoint);
            // Level 1 plays BGM[1], and the same index is checked again after a respawn.
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Same(driver.Sound.BGM[1], MediaPlayer.Queue.ActiveSong);
        }

        [Fact]
        public void StickMovesTheShipAndTriggersFireInTheChosenDirection()
        {
            GameDriver driver = new GameDriver();
            driver.ToPlay();
            PlayerObject player = driver.Sprites.thePlayer;

            float startX = player.Position.X;
            // Full left stick for 10 frames must move the ship more than 30 pixels, so it moves
            // more than 3 pixels a frame.
            driver.Axis(GameDriver.LeftX, short.MinValue);
            driver.Frames(10);
            Assert.True(player.Position.X < startX - 30);
            // After 150 more frames the ship is still right of 0, so it is held inside the screen.
            driver.Frames(150);
            Assert.True(player.Position.X > 0);
            driver.Axis(GameDriver.LeftX, 0);

            // The first shot goes off on the frame the trigger is pulled. Holding it for 11 more
            // frames adds exactly one shot, to 2.
            driver.Axis(GameDriver.RightTrigger, short.MaxValue);
            driver.Frames(1);
            Assert.Equal(1, player.totalShotsFired);
            driver.Frames(11);
            driver.Axis(GameDriver.RightTrigger, short.MinValue);
            Assert.Equal(2, player.totalShotsFired);

            // The left trigger also fires. Thirty held frames add three shots, taking the total to
            // 5.
            driver.Axis(GameDriver.LeftTrigger, short.MaxValue);
            driver.Frames(30);
            driver.Axis(GameDriver.LeftTrigger, short.MinValue);
            Assert.Equal(5, player.totalShotsFired);

            // All bullets are cleared first, so the one fired after the direction change is the
            // only live one.
            driver.Sprites.removeAllBullets();
            driver.Press(GameDriver.RightShoulder);
            driver.Axis(GameDriver.RightTrigger, short.MaxValue);
            driver.Frames(1);
            driver.Axis(GameDriver.RightTrigger, short.MinValue);
            // The fired bullet is whichever of the first two is not the next free one. For
            // example, if findAvailableBullet now returns theBullets[0], the shot is
            // theBullets[1].
            BulletObject shot = player.findAvailableBullet() == player.theBullets[0] ? player.theBullets[1] : player.theBullets[0];
            Assert.True(shot.isAlive);
            Assert.Equal(0f, shot.Velocity.X);
            // With the right shoulder pressed once, the shot has no sideways speed and a positive
            // Y speed, so it travels down the screen.
            Assert.True(shot.Velocity.Y > 0);
            // All 10 lives remain, so nothing hit the ship during these steps.
            Assert.Equal(10, player.lives);
        }

        [Fact]
        public void WavesSpawnOnScheduleAndAShotDestroysAnEnemyForItsPoints()
        {
            GameDriver driver = new GameDriver();
            driver.ToPlay();
            SpriteManager sprites = driver.Sprites;
            EnemyObject enemy = sprites.theEnemyHandler.theEnemies[1];

            driver.Until(() => sprites.theEnemyHandler.enemiesOnScreen() >= 3);
            Assert.True(enemy.isAlive);
            EnemyObject fromTheTop = sprites.theEnemyHandler.theEnemies[0];
            // Enemy 0 enters at (1.25, .75) and within 100 frames changes to three times that
            // speed, (3.75, 2.25).
            Assert.Equal(new Vector2(1.25f, .75f), fromTheTop.Velocity);
            driver.Until(() => fromTheTop.Velocity != new Vector2(1.25f, .75f), 100);
            Assert.Equal(new Vector2(3.75f, 2.25f), fromTheTop.Velocity);

            // Up by 40 pixels, so the shots fly along the row that enemy 1 comes in on.
            driver.Axis(GameDriver.LeftY, short.MinValue);
            driver.Frames(8);
            driver.Axis(GameDriver.LeftY, 0);
            driver.Axis(GameDriver.RightTrigger, short.MaxValue);
            // The trigger is held until enemy 1 dies, failing after 200 frames.
            driver.Until(() => !enemy.isAlive, 200);
            driver.Axis(GameDriver.RightTrigger, short.MinValue);

            // Its explosion is still playing when the kill is counted.
            Assert.False(enemy.explosion.isDone);
            Assert.Equal(1, sprites.enemiesDestroyed);
            Assert.Equal(1, sprites.playerShotsHit);
            // One kill scores 10 points and counts as one shot hit.
            Assert.Equal(10, Score(sprites));
            Assert.Equal(10, sprites.thePlayer.lives);
        }

        [Fact]
        public void TouchingAnEnemyCostsALifeAndTheLastOneEndsTheGame()
        {
            GameDriver driver = new GameDriver();
            driver.ToPlay();
            SpriteManager sprites = driver.Sprites;
            PlayerObject player = sprites.thePlayer;

            // With no input the ship is left to collide. Within 1000 frames it is respawning and
            // has lost one life, going from 10 to 9.
            driver.Until(() => player.isPlayerRespawning, 1000);
            Assert.Equal(9, player.lives);
            driver.Frames(100);
            // One hundred frames after the hit the black overlay is part-way faded, with alpha
            // from 100 to 200. It then returns to 0 within 300 frames.
            Assert.InRange((byte)driver.Get("blackAlpha"), 100, 200);
            driver.Until(() => (byte)driver.Get("blackAlpha") == 0, 300);
            driver.Frames(1);
            // One frame after the fade ends, enemy 0 is no longer alive.
            Assert.False(sprites.theEnemyHandler.theEnemies[0].isAlive);
            driver.Until(() => player.isAlive, 200);
            Assert.Equal(9, player.lives);
            // showExplosion is private, so it is read by reflection. It must be false once the
            // ship is back.
            Assert.False((bool)typeof(PlayerObject).GetField("showExplosion", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(player));
            // The level song keeps playing through the respawn.
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Same(driver.Sound.BGM[1], MediaPlayer.Queue.ActiveSong);

            // Lives are removed directly rather than through collisions, and one frame later the
            // game notices the count of 0.
            while (player.lives > 0)
            {
                player.loseLife();
            }
            driver.Frames(1);
            Assert.Equal("gameOver", driver.State);
            // Game over turns the sprite manager off.
            Assert.False(sprites.Enabled);

            driver.Press(GameDriver.Start);
            Assert.Equal("titleScreen", driver.State);
            Assert.True(driver.Sound.titleCue.IsPlaying);
        }

        [Fact]
        public void TheBossEntersWithItsIntroAndFallsToThe201stHit()
        {
            GameDriver driver = new GameDriver();
            driver.ToPlay();
            SpriteManager sprites = driver.Sprites;
            BossClass boss = sprites.theEnemyHandler.theBoss;

            // Setting the checkpoint to boss is enough: one frame later the boss is alive and its
            // intro cue is playing.
            sprites.currentCheckpoint = SpriteManager.CheckPoint.boss;
            driver.Frames(1);
            Assert.True(boss.isAlive);
            Assert.True(driver.Sound.bossintro1.IsPlaying);
            float entering = boss.Position.X;
            // The boss enters from the right, so its X drops over the next 10 frames.
            driver.Frames(10);
            Assert.True(boss.Position.X < entering);

            // Two hundred direct hits are not enough to defeat the boss. The 201st comes from a
            // real player shot.
            for (int i = 0; i < 200; i++)
            {
                boss.handleCollision();
            }
            Assert.False(boss.isDefeated);
            driver.Axis(GameDriver.RightTrigger, short.MaxValue);
            driver.Until(() => boss.isDefeated, 300);
            driver.Axis(GameDriver.RightTrigger, short.MinValue);
            // Hits through handleCollision are not counted as player hits, so playerShotsHit is 1,
            // from that single shot.
            Assert.Equal(1, sprites.playerShotsHit);

            Vector2 defeatedAt = boss.Position;
            driver.Frames(10);
            // After defeat the boss moves right and down. Within 1000 frames the game reaches the
            // stats screen with the boss gone.
            Assert.True(boss.Position.X > defeatedAt.X && boss.Position.Y > defeatedAt.Y);
            driver.Until(() => driver.State == "statsScreen", 1000);
            Assert.False(boss.isAlive);
        }

        [Fact]
        public void StatsScrollUpThenStartLeadsToTheEndOfTrialUntilTrialModeEnds()
        {
            GameDriver driver = new GameDriver();
            driver.ToPlay();
            // At least one shot is fired on level 1, so the count of 0 on level 2 shows the stats
            // were reset.
            driver.Axis(GameDriver.RightTrigger, short.MaxValue);
            driver.Until(() => driver.Sprites.thePlayer.totalShotsFired > 0, 20);
            driver.Axis(GameDriver.RightTrigger, short.MinValue);
            BeatTheBoss(driver);
            GameStatsScreenComponent stats = (GameStatsScreenComponent)driver.Get("gameStatsScreenComponent");
            Assert.True(stats.Visible);

            // Start is ignored while the stats are still scrolling. It is accepted only once
            // stats.isDone is true.
            driver.Press(GameDriver.Start);
            Assert.Equal("statsScreen", driver.State);
            driver.Until(() => stats.isDone, 400);
            driver.Press(GameDriver.Start);
            Assert.Equal("endOfTrial", driver.State);
            Assert.False(stats.Visible);
            // In trial mode, 10 more frames still leave the game on endOfTrial.
            driver.Frames(10);
            Assert.Equal("endOfTrial", driver.State);

            // Turning trial mode off is enough, with no button press, for the next frame to start
            // cut scene 2.
            Guide.SimulateTrialMode = false;
            driver.Frames(1);
            Assert.Equal("showCutScene", driver.State);
            Assert.Equal(2, (int)driver.Get("currentCutScene"));

            // Level 2's stats count none of level 1's shots.
            driver.Until(() => ((CutSceneDisplayObject)driver.Get("cutSceneDisplayObject")).isDone);
            driver.Press(GameDriver.Start);
            Assert.Equal(SpriteManager.GameLevel.level2, driver.Sprites.currentLevel);
            Assert.Equal(0, driver.Sprites.thePlayer.totalShotsFired);
        }

        [Fact]
        public void StartPausesAndResumesPlay()
        {
            GameDriver driver = new GameDriver();
            driver.ToPlay();
            SpriteManager sprites = driver.Sprites;

            // Pausing also pauses the music and freezes spawnTimeCount for 10 frames. On resume
            // the count moves on again.
            driver.Press(GameDriver.Start);
            Assert.Equal("pause", driver.State);
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            int spawnTime = sprites.spawnTimeCount;
            driver.Frames(10);
            Assert.Equal(spawnTime, sprites.spawnTimeCount);

            driver.Press(GameDriver.Start);
            Assert.Equal("gamePlay", driver.State);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(sprites.spawnTimeCount > spawnTime);
        }

        [Fact]
        public void EndOfTrialRefusesThePurchaseOnAAndReturnsToTheTitleOnB()
        {
            GameDriver driver = new GameDriver();
            driver.ToPlay();
            ThroughTheStats(driver);
            Assert.Equal("endOfTrial", driver.State);

            // Console output is captured around the A press. The finally block puts the original
            // writer back, even if the press throws.
            TextWriter console = Console.Out;
            StringWriter written = new StringWriter();
            Console.SetOut(written);
            try
            {
                driver.Press(GameDriver.A);
            }
            finally
            {
                Console.SetOut(console);
            }
            // In trial mode the purchase attempt only writes this message and leaves the state
            // unchanged.
            Assert.Contains("Cannot Purchase Game", written.ToString());
            Assert.Equal("endOfTrial", driver.State);

            driver.Press(GameDriver.B);
            Assert.Equal("titleScreen", driver.State);
            // Going back to the title with B resets currentCutScene to 1.
            Assert.Equal(1, (int)driver.Get("currentCutScene"));
        }

        [Fact]
        public void AfterTheLastLevelTheFinalScreenLeadsToTheCreditsAndTheTitle()
        {
            GameDriver driver = new GameDriver();
            driver.ToTitle();
            // With currentCutScene set to 3 at the title and trial mode off, ToPlay arrives at
            // level 3 with its song BGM[3].
            driver.Set("currentCutScene", 3);
            Guide.SimulateTrialMode = false;
            driver.ToPlay();
            Assert.Equal(SpriteManager.GameLevel.level3, driver.Sprites.currentLevel);
            Assert.Same(driver.Sound.BGM[3], MediaPlayer.Queue.ActiveSong);

            ThroughTheStats(driver);
            // After the last level's stats, Start leads to finalScreen rather than endOfTrial.
            Assert.Equal("finalScreen", driver.State);

            driver.Press(GameDriver.A);
            Assert.Equal("credits", driver.State);
            driver.Press(GameDriver.Start);
            Assert.Equal("titleScreen", driver.State);
        }

        /// <summary>
        /// Jumps to the level's boss and defeats it with the test's own hits.
        /// </summary>
        static void BeatTheBoss(GameDriver driver)
        {
            BossClass boss = driver.Sprites.theEnemyHandler.theBoss;
            driver.Sprites.currentCheckpoint = SpriteManager.CheckPoint.boss;
            // The boss must appear within 2 frames of the checkpoint change.
            driver.Until(() => boss.isAlive, 2);
            // 201 hits, one more than the 200 that the boss test shows are not enough.
            for (int i = 0; i < 201; i++)
            {
                boss.handleCollision();
            }
            driver.Until(() => driver.State == "statsScreen", 1000);
        }

        /// <summary>
        /// Beats the boss, waits up to 400 frames for the stats to finish scrolling, then presses
        /// Start. Where the game goes next depends on trial mode and the level.
        /// </summary>
        static void ThroughTheStats(GameDriver driver)
        {
            BeatTheBoss(driver);
            driver.Until(() => ((GameStatsScreenComponent)driver.Get("gameStatsScreenComponent")).isDone, 400);
            driver.Press(GameDriver.Start);
        }

        /// <summary>
        /// Reads the score from the private theScore field by reflection.
        /// </summary>
        static int Score(SpriteManager sprites)
        {
            return ((ScoreClass)typeof(SpriteManager).GetField("theScore", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(sprites)).score;
        }
    }
}
