/*
 * Runs a match screen that counts a score up on a timer toward a random target, then shows the end
 * button. It listens for tournament events while enabled. An end-of-tournament event also shows
 * the button and stops the counting. The send click submits the score and loads the tournament
 * scene when done.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace ElbeRix
{
    public class GameManager : MonoBehaviour
    {
        public Text score;
        public Text tournamentEvent;
        public GameObject endButton;
        
        private int scoreInt;
        private int maxScoreInt = 10;
        private Coroutine scoreRoutine;

        private void OnEnable()
        {
            TSingleton<TournamentHandler>.Instance.OnTournamentEvent += OnTournamentEvent;
        }

        private void OnDisable()
        {
            TSingleton<TournamentHandler>.Instance.OnTournamentEvent -= OnTournamentEvent;
        }

        private void Start()
        {
            // Integer Random.Range excludes the maximum, so the target is 10 to 29.
            maxScoreInt = Random.Range(10, 30);
            scoreRoutine = StartCoroutine(IOnScoreChange());
        }

        IEnumerator IOnScoreChange()
        {
            while (true)
            {
                scoreInt++;
                score.text = $"{scoreInt}";

                // Equality suffices because the score rises by one from zero and the target is at
                // least 10.
                if (scoreInt == maxScoreInt)
                {
                    endButton.SetActive(true);
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }
        }

        private void OnTournamentEvent(EventFireState state)
        {
            tournamentEvent.text = state.ToString();
            if (state == EventFireState.EndTournament)
            {
                endButton.SetActive(true);
                if (scoreRoutine != null)
                {
                    // Stopping freezes scoreInt at its current value, which OnSendClick later
                    // submits.
                    StopCoroutine(scoreRoutine);
                }
            }
        }

        public void OnSendClick()
        {
            TSingleton<TournamentHandler>.Instance.SendUserMatchInfo(scoreInt, "10:02"
                , () => { SceneManager.LoadScene("Tournament"); });
        }
    }
}
