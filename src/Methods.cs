/*
 * Starts or stops the given AudioSource; a null one throws NullReferenceException.
 */
using UnityEngine;

public static class Methods {
    public static void playMusic(AudioSource music) {
        music.Play();
    }

    public static void stopMusic(AudioSource music) {
        music.Stop();
    }
}
