/*
 * Runs KSoundNet once on the WAV path given as the only argument: load, play, unload, printing
 * after each call, in that order.
 */
using System;
using ksound_net;

namespace ksound_example
{
    /// <summary>Loads, plays and unloads the sound file named on the command line.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: ksoundnet-example <file.wav>");
                return 2;
            }
            using (KSoundNet sound = new KSoundNet())
            {
                int loaded = sound.LoadSound(args[0]);
                Console.WriteLine("LoadSound(\"{0}\") returned {1}", args[0], loaded);
                sound.PlaySoundA();
                Console.WriteLine("PlaySoundA returned");
                sound.Unload();
                Console.WriteLine("Unload returned");
                // Exit code is 0 only when LoadSound returned 1; play and unload run whatever it
                // returned.
                return loaded == 1 ? 0 : 1;
            }
        }
    }
}
