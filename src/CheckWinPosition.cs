using UnityEngine;

/// <summary>
/// Sits on a level's win position: the skull landing here wins the level and records progress in
/// "cLevel", the highest level reached.
/// </summary>
public class CheckWinPosition : MonoBehaviour
{
    /// <summary>
    /// Taken on every activation, so it is the shown level's.
    /// </summary>
    public static CheckWinPosition instance;
    public bool isFirstTimeCollide;

    void OnEnable()
    {
        instance = this;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name.ToLower().StartsWith("skull") && !isFirstTimeCollide)
        {
            // Stops the countdown and blocks reset and back until the level is shown again.
            isFirstTimeCollide = true;
            LevelTransaction.instance.isWin2 = true;
            // Level panels start at 5, so panel 5 is grid slot 0; only a win on the highest level
            // reached unlocks the next, and panel 19 is the last level.
            int level = PlayerPrefs.GetInt("CurrentLevel");
            if (level - 5 == PlayerPrefs.GetInt("cLevel") && level < 19)
            {
                PlayerPrefs.SetInt("cLevel", level - 4);
            }
        }
    }
}
