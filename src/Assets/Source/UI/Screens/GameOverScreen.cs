using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Screens
{
    /// <summary>
    /// This class holds the game over screen stuff.
    /// </summary>
    public class GameOverScreen : MonoBehaviour
    {
        //score
        public GameObject gameOverPanel;

        public int score;
        public int closeOvertakes;
        public int oppositeDirection;
        public int cashAmountEarned;

        public Button mainMenuButton;
        public Button garageButton;
        public Button restartButton;
        public Button doubleCashButton;

        // Use this for initialization
        public void Awake ()
        {
            if (gameOverPanel == null)
            {
                Debug.LogError("Game over panel is null");
            }
        }
	
    }
}
