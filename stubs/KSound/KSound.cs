// Stand-in for the native sound engine that KSoundNet wraps. These machines have no sound device,
// so nothing is sent to one: New/Delete allocate and free the block, Load checks and measures a
// RIFF/WAVE file, and play reports the loaded sound on the console instead of playing it.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ksound_net
{
    public partial class KSoundNet
    {
        /// <summary>The engine's sound object: 264 bytes, the size KSoundNet asks Function_KSound_New for.</summary>
        [StructLayout(LayoutKind.Sequential)]
        internal unsafe struct KSound
        {
            private fixed byte m_name[256];
            private int m_lengthMs;
            private int m_loaded;

            public bool Load(sbyte* path, int volume, bool loop, int flags)
            {
                close();
                string file = new string(path);
                byte[] data;
                try { data = File.ReadAllBytes(file); }
                catch (Exception) { return false; }
                if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
                    return false;

                int byteRate = 0;
                long dataSize = -1;
                for (int pos = 12; pos + 8 <= data.Length; )
                {
                    string id = Encoding.ASCII.GetString(data, pos, 4);
                    int size = BitConverter.ToInt32(data, pos + 4);
                    if (size < 0) break;
                    if (id == "fmt " && size >= 16 && pos + 20 <= data.Length) byteRate = BitConverter.ToInt32(data, pos + 16);
                    else if (id == "data") dataSize = Math.Min(size, data.Length - pos - 8);
                    pos += 8 + size + (size & 1);
                }
                if (byteRate <= 0 || dataSize < 0)
                    return false;

                byte[] name = Encoding.UTF8.GetBytes(Path.GetFileName(file));
                int n = Math.Min(name.Length, 255);
                fixed (byte* dest = m_name)
                {
                    for (int i = 0; i < n; i++) dest[i] = name[i];
                    dest[n] = 0;
                }
                m_lengthMs = (int)(dataSize * 1000 / byteRate);
                m_loaded = 1;
                return true;
            }

            public void play()
            {
                if (m_loaded == 0) return;
                fixed (byte* name = m_name)
                    Console.WriteLine("played {0} ({1} ms)", new string((sbyte*)name), m_lengthMs);
            }

            public void close()
            {
                m_loaded = 0;
                m_lengthMs = 0;
                m_name[0] = 0;
            }
        }

        private static bool s_engineStarted;

        internal static unsafe void* Function_KSound_New(int size)
        {
            IntPtr block = Marshal.AllocHGlobal(size);
            byte* p = (byte*)block;
            for (int i = 0; i < size; i++) p[i] = 0;
            s_engineStarted = true;
            return p;
        }

        internal static unsafe void Function_KSound_Delete(char* block)
        {
            if (block == null) return;
            Marshal.FreeHGlobal((IntPtr)block);
        }

        /// <summary>Shuts the engine down; the stand-in holds no device, only the flag that it was started.</summary>
        internal static void KSound_Uninitialize()
        {
            s_engineStarted = false;
        }
    }
}
