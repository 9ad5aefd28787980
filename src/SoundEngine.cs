using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace OVERKILL2
{
    /// <summary>
    /// Owns the XACT audio (engine, wave bank, sound bank) and the level music. The screen cues
    /// are kept as fields so the game can ask whether they are prepared or stopped; sound effects
    /// are fired and forgotten by cue name.
    /// </summary>
    public class SoundEngine : GameComponent
    {
        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;

        public Cue splashCue;
        public Cue titleCue;
        public Cue bossintro1;
        public Cue bossintro2;
        public Cue bossintro3;

        /// <summary>
        /// Level music, indexed by level 1 to 3; slot 0 is unused.
        /// </summary>
        public Song[] BGM;

        public SoundEngine(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            // Paths go through TitleContainer, so they are relative to the game's folder.
            audioEngine = new AudioEngine("Content/Audio/Sounds.xgs");
            // The wave bank is kept in memory and must exist before any cue plays.
            waveBank = new WaveBank(audioEngine, "Content/Audio/Sounds.xwb");
            soundBank = new SoundBank(audioEngine, "Content/Audio/Sounds.xsb");

            // Songs are read straight from the file, so their path is taken from the game's own
            // folder rather than from wherever it was started.
            BGM = new Song[4];
            for (int level = 1; level < BGM.Length; level++)
            {
                BGM[level] = Song.FromUri("level" + level, new Uri(Path.Combine(AppContext.BaseDirectory, "Content/Music/level" + level + ".ogg")));
            }

            ResetCues();
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            audioEngine.Update();
            base.Update(gameTime);
        }

        public void playSoundEffect(string cueName)
        {
            soundBank.PlayCue(cueName);
        }

        /// <summary>
        /// Stops the screen and boss intro cues that are still playing, so only the level music
        /// is heard.
        /// </summary>
        public void stopAudio()
        {
            foreach (Cue cue in new Cue[] { splashCue, titleCue, bossintro1, bossintro2, bossintro3 })
            {
                if (cue.IsPlaying)
                {
                    cue.Stop(AudioStopOptions.Immediate);
                }
            }
        }

        /// <summary>
        /// A cue plays once, so fresh ones are taken for a new game; they start out prepared.
        /// </summary>
        public void ResetCues()
        {
            splashCue = soundBank.GetCue("splash");
            titleCue = soundBank.GetCue("title");
            bossintro1 = soundBank.GetCue("bossintro1");
            bossintro2 = soundBank.GetCue("bossintro2");
            bossintro3 = soundBank.GetCue("bossintro3");
        }
    }
}
