using UnityEngine;

/// <summary>
/// Saves and loads the current level's best star count under "Level"+GetLevelNumber(), offset by
/// one so -1 (no stars) is stored as 0, the same encoding SelectLevel reads.
/// </summary>
public class StrasSave : MonoBehaviour {
    [System.Serializable]
    public class Stars
    {
        public int inedxLevel;
        public int amountStars = -1;
    }
    public Stars stars;

    public void Save()
    {
        PlayerPrefs.SetInt("Level" + System.Convert.ToString(lvl.GetLevelNumber()), stars.amountStars+1);
    }

    public void Load()
    {
        stars.amountStars = PlayerPrefs.GetInt("Level" + System.Convert.ToString(lvl.GetLevelNumber()))-1;
    }
}
