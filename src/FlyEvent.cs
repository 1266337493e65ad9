/*
 * Holds an integer score as the data passed with a fly event.
 */
using UnityEngine;

   public class FlyEvent
    {
        public int Score;

        public FlyEvent(int score)
        {
            Score = score;
        }
    }
