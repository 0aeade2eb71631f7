using System;
using System.Collections;
using UnityEngine;

namespace Battle_Royale
{
    /// <summary>
    /// The game's start: wakes first in the scene and sets up what every script reads through it.
    /// </summary>
    public class Boot : MonoBehaviour
    {
        [SerializeField] private UIRoot uiRoot;
        [SerializeField] private Weapons weapons;

        private static Boot instance;

        public static Data Data { get; private set; }
        public static UIRoot UIRoot { get; private set; }
        public static Localization Localization { get; private set; }
        public static NetGame NetGame { get; private set; }

        private void Awake()
        {
            instance = this;
            Data = new Data(weapons);
            Localization = new Localization();
            NetGame = new NetGame();
            UIRoot = uiRoot;
        }

        /// <summary>
        /// Runs the action that many frames from now, as a coroutine on Boot.
        /// </summary>
        public static void WaitFrames(int frames, Action action)
        {
            instance.StartCoroutine(DoWaitFrames(frames, action));
        }

        private static IEnumerator DoWaitFrames(int frames, Action action)
        {
            for (int i = 0; i < frames; i++)
            {
                yield return null;
            }

            action();
        }
    }
}
