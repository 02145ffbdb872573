/*
 * Runs the end-of-run results screen. Start hides the four stat panels and calls show, which
 * slides _game and _over apart and two seconds later starts show_stats. show_stats slides this
 * object in and schedules timed reveals of rings, diamonds, your score and best score, each
 * playing a sound through the camera's CamAI. get_score_vars fills the totals and score, and tally
 * updates the best score kept in PlayerPrefs, so each reveal shows whatever those fields hold when
 * its timer fires.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
    public GameObject _game;
    public GameObject _over;
    public GameObject Stat_total_rings;
    public tk2dTextMesh _ringTotalText;
    public int _ringTotal;
    public GameObject Stat_total_diamonds;
    public tk2dTextMesh _diamondTotalText;
    public int _diamondTotal;
    public GameObject Stat_yourScore;
    public tk2dTextMesh yourScoreText;
    public int _yourScore;
    public GameObject Stat_bestScore;
    public tk2dTextMesh bestScoreText;
    public int _bestScore;
    public AudioClip _ringTotalSound;
    public AudioClip _diamondTotalSound;
    public AudioClip _yourScoreSound;
    public AudioClip _bestScoreSound;
    public AudioClip _newHighScoreSound;
    public AudioClip _nothingSound;
    CamAI _camScript;
// Use this for initialization
	void Start () {
        _camScript = GameObject.Find("tk2dCamera").GetComponent<CamAI>();
        // Panels start hidden so the scheduled reveals can switch them on one by one.
        Stat_bestScore.SetActiveRecursively(false);
        Stat_yourScore.SetActiveRecursively(false);
        Stat_total_diamonds.SetActiveRecursively(false);
        Stat_total_rings.SetActiveRecursively(false);
        show();
	}
    public void get_score_vars(int ring_total, int diamond_total,int lastcheckpoint)
    {
        _ringTotal = ring_total;
        _diamondTotal = diamond_total;
        // Rings count 2, diamonds 10 and the last checkpoint 10 each: 15 rings, 3 diamonds and
        // checkpoint 2 give 30 + 30 + 20 = 80.
        _yourScore = _ringTotal*2 + _diamondTotal*10+10*lastcheckpoint;
        
        tally();
        
    }
    public void tally()
    {
       
        
        if(PlayerPrefs.HasKey("best_score"))
        {
            _bestScore = PlayerPrefs.GetInt("best_score");
        }
        else
        {
            // With no stored best, the current score becomes it, so the check below fails and
            // show_best_score plays the new-high-score sound because the two are equal.
            _bestScore = _yourScore;
            PlayerPrefs.SetInt("best_score", _bestScore);
        }
        
        // A higher score replaces the stored best, which also leaves the two equal for
        // show_best_score.
        if (_yourScore > _bestScore)
        {
            _bestScore = _yourScore;
            PlayerPrefs.SetInt("best_score",_yourScore);
        }
    }

    void show()
    {
        iTween.MoveTo(_game, iTween.Hash("x", -3.5f, "time", 0.2f, "isLocal", true));
        iTween.MoveTo(_over, iTween.Hash("x", 3.5f, "time", 0.2f, "isLocal", true));
        // Waits two seconds after the 0.2 s slides before the stats sequence starts.
        Invoke("show_stats", 2);
    }

    void show_stats()
    {
        iTween.MoveTo(this.gameObject, new Vector3(-15f,0,0), 1f);
        // Delays count from this call: the 1 s slide ends before the ring panel appears at 1.2 s,
        // and each panel slides aside only after its total has been shown.
        Invoke("show_rings",1.2f);
        Invoke("show_ring_total", 1.3f);
        Invoke("slide_ring_stats", 1.6f);
        Invoke("show_diamonds", 1.6f);
        Invoke("show_diamond_total",1.9f);
        Invoke("slide_diamond_stats",2.25f);
        Invoke("show_your_score",2.48f);
        Invoke("show_best_score",3.0f);
    }

    void show_your_score()
    {
        yourScoreText.text = _yourScore.ToString();
        yourScoreText.Commit();
        Stat_yourScore.SetActiveRecursively(true);
        if (_yourScore == 0)
        {
            _camScript.play_sound(_nothingSound);
        }
        else
        {
         _camScript.play_sound(_yourScoreSound);
        }
    }
    void show_best_score()
    {
        bestScoreText.text = _bestScore.ToString();
        bestScoreText.Commit();
        Stat_bestScore.SetActiveRecursively(true);
        if (_yourScore == _bestScore)
        {
            _camScript.play_sound(_newHighScoreSound);
        }
        else
        {
        _camScript.play_sound(_bestScoreSound);
        }
    }

    void show_diamonds()
    {
        Stat_total_diamonds.SetActiveRecursively(true);
    }
    void show_diamond_total()
    {
        _diamondTotalText.text = "x " + _diamondTotal.ToString();
        _diamondTotalText.Commit();
        // A zero total plays the nothing clip instead of the collect sound; the ring and score
        // reveals do the same.
        if (_diamondTotal == 0)
        {
            _camScript.play_sound(_nothingSound);
        }
        else
        {
            _camScript.play_sound(_diamondTotalSound);
        }
        
    }
    void slide_diamond_stats()
    {
        iTween.MoveTo(Stat_total_diamonds, iTween.Hash("x", -2.91f, "time", 0.15f, "easetype", "easeOutQuad", "isLocal", true));
    }
    void show_rings()
    {
        Stat_total_rings.SetActiveRecursively(true);
    }
    void show_ring_total()
    {
        _ringTotalText.text = "x " + _ringTotal.ToString();
        _ringTotalText.Commit();
        if (_ringTotal == 0)
        {
            _camScript.play_sound(_nothingSound);
        }
        else
        {
            _camScript.play_sound(_ringTotalSound);
        }
        
    }
    void slide_ring_stats()
    {
         iTween.MoveTo(Stat_total_rings, iTween.Hash("x", -5.71f, "time", 0.15f, "easetype", "easeOutQuad", "isLocal", true));
    }
}
