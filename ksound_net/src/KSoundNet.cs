/*
 * Wraps a single natively allocated KSound object in a disposable managed class and keeps its
 * address in m_sound, where zero means nothing is held. LoadSound releases any held object,
 * allocates a new one and keeps it only if Load succeeds. PlaySoundA plays the held object.
 * Unload, ClassFinalize and Dispose(true) each call KSound_Uninitialize, close and delete the
 * object, then reset m_sound, so a second release finds zero and does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace ksound_net
{
    public partial class KSoundNet : System.IDisposable
    {
        private System.IntPtr m_sound;

        public KSoundNet()
        {
            m_sound = System.IntPtr.Zero;
        }

        unsafe public int LoadSound(System.String path)
        {
            KSound* sound;
            System.Int32 result = 0;

            // The old object is closed and deleted before the new allocation. If the new load then
            // fails, no sound is held at all.
            if (m_sound != System.IntPtr.Zero)
            {
                sound = (KSound*)m_sound.ToPointer();

                sound->close();
                Function_KSound_Delete((char*)m_sound.ToPointer());
                m_sound = System.IntPtr.Zero;
            }

            sound = (KSound*)Function_KSound_New(264);

            if (sound != null)
            {
                // The ANSI copy of the path is unmanaged memory. It is freed after Load on both
                // the success and failure paths.
                IntPtr ptrStr = Marshal.StringToHGlobalAnsi(path);
                // Returns 1 only when allocation and Load both succeed. On failure the new object
                // is closed and deleted, and m_sound stays zero.
                if (sound->Load((sbyte*)ptrStr.ToPointer(), 100, false, 6))
                {
                    m_sound = (IntPtr)sound;
                    result = 1;
                }
                else
                {
                    sound->close();
                    Function_KSound_Delete((char*)sound);
                    result = 0;
                }
                Marshal.FreeHGlobal(ptrStr);
            }

            return result;
        }

        unsafe public void PlaySoundA()
        {
            // With nothing loaded, m_sound is zero, so the pointer is null and no call is made.
            KSound* sound = (KSound*)this.m_sound.ToPointer();

            if (sound != null)
            {
                sound->play();
            }
        }

        unsafe public void Unload()
        {
            if (m_sound != IntPtr.Zero)
            {
                KSound_Uninitialize();

                KSound* sound = (KSound*)m_sound.ToPointer();
                if (sound != null)
                {
                    sound->close();
                    Function_KSound_Delete((char*)sound);
                }
                m_sound = IntPtr.Zero;
            }
        }

        unsafe private void ClassFinalize()
        {
            if (m_sound != IntPtr.Zero)
            {
                KSound_Uninitialize();

                KSound* sound = (KSound*)m_sound.ToPointer();
                if (sound != null)
                {
                    sound->close();
                    Function_KSound_Delete((char*)sound);
                }
                m_sound = IntPtr.Zero;
            }
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When disposing is false, this method releases nothing.
            if (disposing)
            {
                if (m_sound != IntPtr.Zero)
                {
                    KSound_Uninitialize();

                    KSound* sound = (KSound*)m_sound.ToPointer();
                    if (sound != null)
                    {
                        sound->close();
                        Function_KSound_Delete((char*)sound);
                    }
                    m_sound = IntPtr.Zero;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
