/*
 * Holds the game's saved settings and progress in one lazily created instance backed by
 * PlayerPrefs. The private constructor loads every key once, and the getters return the cached
 * fields. Each setter stores its value, then writes all ten keys and flushes them to storage.
 * Other scripts go through Instance, so a change is persisted as soon as it is set.
 */
using UnityEngine;

public class Preferences
{
    private static Preferences _instance;

    private int _player = 1;
    private int _level;
    private int _unlockPlayer;
    private int _unlockLevel = 1;
    private int _score;
    private int _rateUs = 1;
    private int _player1;
    private int _player2;
    private int _player3;
    private int _player4;

    private Preferences()
    {
        Load();
    }

    public static Preferences Instance
    {
        // The first access builds the instance and loads it, and later accesses reuse it.
        get { return _instance ?? (_instance = new Preferences()); }
    }

    /// <summary>
    /// Missing keys fall back to the defaults passed here. Because Load runs in the constructor,
    /// these defaults replace the field initializers.
    /// </summary>
    private void Load()
    {
        _player = PlayerPrefs.GetInt("Player", 1);
        _level = PlayerPrefs.GetInt("Level", 0);
        _unlockPlayer = PlayerPrefs.GetInt("_unlockPlayer", 1);
        _unlockLevel = PlayerPrefs.GetInt("_unlockLevel", 0);
        _rateUs = PlayerPrefs.GetInt("_rateUs", 1);
        _score = PlayerPrefs.GetInt("score", 0);
        _player1 = PlayerPrefs.GetInt("Player1", 0);
        _player2 = PlayerPrefs.GetInt("Player2", 0);
        _player3 = PlayerPrefs.GetInt("Player3", 0);
        _player4 = PlayerPrefs.GetInt("Player4", 0);
    }

    private void Save()
    {
        PlayerPrefs.SetInt("Player", _player);
        PlayerPrefs.SetInt("Level", _level);
        PlayerPrefs.SetInt("_unlockPlayer", _unlockPlayer);
        PlayerPrefs.SetInt("_unlockLevel", _unlockLevel);
        PlayerPrefs.SetInt("_rateUs", _rateUs);
        PlayerPrefs.SetInt("score", _score);
        PlayerPrefs.SetInt("Player1", _player1);
        PlayerPrefs.SetInt("Player2", _player2);
        PlayerPrefs.SetInt("Player3", _player3);
        PlayerPrefs.SetInt("Player4", _player4);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// DeleteAll clears every PlayerPrefs key of the game, not only these ten. Load then returns
    /// the fields to their defaults.
    /// </summary>
    public void Reset()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Load();
    }

    public int PlayerNo
    {
        get { return _player; }
        set { 
            _player = value; 
            Save(); }
    }
    
    public int RateUs
    {
        get { return _rateUs; }
        set { 
            _rateUs = value; 
            Save(); }
    }

    /// <summary>
    /// Level is zero-based. GameManager logs it plus one and treats 10 as the last level.
    /// </summary>
    public int Level
    {
        get { return _level; }
        set
        {
            _level = value;
            Save();
        }
    }
    
    public int UnlockPlayer
    {
        get { return _unlockPlayer; }
        set { 
            _unlockPlayer = value; 
            Save(); }
    }

    public int UnlockLevel
    {
        get { return _unlockLevel; }
        set { 
            _unlockLevel = value; 
            Save(); }
    }
    public int Score
    {
        get { return _score; }
        set { 
            _score = value; 
            Save(); }
    }

    public int Player1
    {
        get { return _player1; }
        set { 
            _player1 = value; 
            Save(); }
    }

    public int Player2
    {
        get { return _player2; }
        set { 
            _player2 = value; 
            Save(); }
    }

    public int Player3
    {
        get { return _player3; }
        set { 
            _player3 = value; 
            Save(); }
    }

    public int Player4
    {
        get { return _player4; }
        set { 
            _player4 = value; 
            Save(); }
    }
}
