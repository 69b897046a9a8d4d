/*
 * Loads the scene named Tournament when the tournament button is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ElbeRix
{
    public class HomeManager : MonoBehaviour
    {
        public void OnTournamentClick()
        {
            SceneManager.LoadScene("Tournament");
        }
    }
}
