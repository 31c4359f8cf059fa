/*
 * Checks that KSoundNet loads, plays and unloads WAVE files that are written into a temp folder of
 * each test's own, which Dispose deletes. Play captures what PlaySoundA prints to standard output,
 * and the tests judge what is held by that text: a file name with its length in milliseconds, or
 * nothing when no sound is held. LoadSound is expected to return 1 on success and 0 on failure.
 */
using System;
using System.IO;
using ksound_net;
using Xunit;

namespace StoryBox.Tests
{
    public class KSoundNetTests : IDisposable
    {
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ksound-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>Writes a mono 8 kHz 8-bit PCM WAVE file of the given length.</summary>
        private string MakeWave(string name, int milliseconds)
        {
            // At 8000 one-byte samples a second, each millisecond is 8 bytes, so 250 ms gives 2000
            // bytes of silence.
            int dataSize = 8 * milliseconds;
            string path = Path.Combine(m_dir, name);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // 36 counts 'WAVE', the 24-byte fmt chunk and the 8-byte data header, which
                // together with the data follow the RIFF size field.
                w.Write("RIFF".ToCharArray()); w.Write(36 + dataSize); w.Write("WAVE".ToCharArray());
                // Format 1 with one channel. A byte rate of 8000 and a block align of 1 follow
                // from a single 8-bit channel.
                w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(dataSize); w.Write(new byte[dataSize]);
            }
            return path;
        }

        private static string Play(KSoundNet sound)
        {
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            // The finally block restores Console.Out even if PlaySoundA throws.
            try { sound.PlaySoundA(); }
            finally { Console.SetOut(old); }
            return output.ToString();
        }

        [Fact]
        public void LoadPlayUnload()
        {
            using (KSoundNet sound = new KSoundNet())
            {
                Assert.Equal(1, sound.LoadSound(MakeWave("bell.wav", 250)));
                Assert.Contains("bell.wav (250 ms)", Play(sound));
                sound.Unload();
                Assert.Equal("", Play(sound));
            }
        }

        [Fact]
        public void FailedLoadReturnsZeroAndLeavesNothingLoaded()
        {
            string text = Path.Combine(m_dir, "notes.txt");
            File.WriteAllText(text, "not a sound at all");
            using (KSoundNet sound = new KSoundNet())
            {
                // A missing path and a file that is not a sound must both return 0.
                Assert.Equal(0, sound.LoadSound(Path.Combine(m_dir, "missing.wav")));
                Assert.Equal(0, sound.LoadSound(text));
                Assert.Equal("", Play(sound));
            }
        }

        [Fact]
        public void LoadingAgainReplacesTheHeldSound()
        {
            using (KSoundNet sound = new KSoundNet())
            {
                sound.LoadSound(MakeWave("first.wav", 100));
                sound.LoadSound(MakeWave("second.wav", 500));
                string played = Play(sound);
                Assert.Contains("second.wav (500 ms)", played);
                Assert.DoesNotContain("first.wav", played);
            }
        }

        [Fact]
        public void UnloadTwiceIsHarmless()
        {
            KSoundNet sound = new KSoundNet();
            sound.LoadSound(MakeWave("tick.wav", 10));
            sound.Unload();
            sound.Unload();
            sound.Dispose();
            // Playing after Dispose is expected to print nothing.
            Assert.Equal("", Play(sound));
        }
    }
}
