using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the round: the world speed, the stream of obstacle pieces with a checkpoint card every
/// fifth piece, the pickup counts, game over and retry.
/// </summary>
public class PipeMaker : MonoBehaviour {

	public bool playingGame;
	public int GAME_MODE = 1;
	public bool WEB_VERSION;
	public float moveSpeed;

	public Transform _bird;
	public BirdControlller _birdScript;
	public GameObject _ragdoll;

	public bool _parakeetCollected;
	public bool _collectedTrophy;
	public int last_checkpoint_reached;

	//scene
	public basicPipe[] pipes;
	public basicPipe[] foregroundPipes;
	public GameObject scoreCard;
	public GameObject parakeetPipe;
	public GameObject trophyPipe;
	public GameObject gameOverScreen;
	public GameObject pickUpFXPrefab;
	public CloudsBG clouds;

	int _ringCount;
	int _diamondCount;
	int _pipeCount;
	basicPipe _card;
	GameObject _gameOver;
	List<GameObject> _oneOffs = new List<GameObject>();
	List<basicPipe> _idle = new List<basicPipe>();
	UI_Controller _uiScript;

	void Start () {
		_uiScript = GameObject.Find("_UI").GetComponent<UI_Controller>();
	}

	public void setSpeedFromUIDIFF(float s)
	{
		// Negative moves the pieces left.
		moveSpeed = s;
	}

	/// <summary>
	/// Places an idle piece, picked at random, at the right edge; every fifth piece also brings
	/// the next checkpoint card.
	/// </summary>
	public void factory()
	{
		if (!playingGame){
			return;
		}
		_idle.Clear();
		for (int i = 0; i < pipes.Length; i++){
			if (!pipes[i].isActive){
				_idle.Add(pipes[i]);
			}
		}
		if (_idle.Count == 0){
			return;
		}
		basicPipe _pipe = _idle[Random.Range(0, _idle.Count)];
		_pipe.reset(new Vector3(15.0f, 0.0f, _pipe.transform.position.z));

		if (_pipe.GetComponent<PipeMover>() != null){
			_pipe.GetComponent<PipeMover>().init();
		}
		if (_pipe.GetComponent<PipeMoverSingle>() != null){
			_pipe.GetComponent<PipeMoverSingle>().init();
		}
		if (_pipe.GetComponent<StoneMan>() != null){
			_pipe.GetComponent<StoneMan>().init();
		}

		_pipeCount++;
		if (_pipeCount % 5 == 0){
			spawn_checkpoint(_pipeCount / 5, _pipe.transform.position.z);
		}
	}

	void spawn_checkpoint(int n, float z)
	{
		// The card reads the bird in its Awake, so it is made only once play has started.
		if (_card == null){
			_card = (Instantiate(scoreCard) as GameObject).GetComponent<basicPipe>();
		}
		_card.reset(new Vector3(15.0f, 0.0f, z));
		_card.GetComponent<ScoreCardAI>().init(n);

		if (n == 1 && !_parakeetCollected){
			spawn_one_off(parakeetPipe, z);
		}
		if (n == 10){
			spawn_one_off(trophyPipe, z);
		}
	}

	void spawn_one_off(GameObject prefab, float z)
	{
		GameObject _piece = Instantiate(prefab) as GameObject;
		_piece.GetComponent<basicPipe>().reset(new Vector3(18.0f, 0.0f, z));
		_oneOffs.Add(_piece);
	}

	public void updateLastCheckpointReached()
	{
		last_checkpoint_reached++;
	}

	public void increment_ring_count()
	{
		_ringCount++;
	}

	public void increment_diamond_count()
	{
		_diamondCount++;
	}

	public void pickUpFX(Vector3 pos)
	{
		GameObject _fx = CFX_SpawnSystem.GetNextObject(pickUpFXPrefab, true);
		_fx.transform.position = pos;
	}

	public void spawnForeGround()
	{
		for (int i = 0; i < foregroundPipes.Length; i++){
			foregroundPipes[i].reset(foregroundPipes[i].transform.position);
		}
	}

	public void deactivate_foreground()
	{
		for (int i = 0; i < foregroundPipes.Length; i++){
			foregroundPipes[i].hide_renders();
		}
	}

	public void gameOver()
	{
		playingGame = false;
		clouds.dead_red();

		// The first round that collects the parakeet unlocks it and raises the menu's alert.
		if (_parakeetCollected && PlayerPrefs.GetInt("Parakeet Collected") != 1){
			PlayerPrefs.SetInt("Parakeet Collected", 1);
			PlayerPrefs.SetInt("show alert", 1);
			PlayerPrefs.SetString("alert text", "NEW BIRD");
			_uiScript.setAlert();
		}

		_gameOver = Instantiate(gameOverScreen) as GameObject;
		_gameOver.GetComponent<GameOver>().get_score_vars(_ringCount, _diamondCount, last_checkpoint_reached);
		_uiScript.change_play_to_retry();
		// The stats end with the best score 5 s after the screen starts.
		Invoke("show_replay", 5.5f);
	}

	void show_replay()
	{
		_uiScript.show_replay();
	}

	/// <summary>
	/// Clears the last round: what it made, its counts, and every piece parked at x 15.
	/// </summary>
	public void retry()
	{
		CancelInvoke("show_replay");
		if (_ragdoll != null){
			Destroy(_ragdoll);
		}
		if (_gameOver != null){
			Destroy(_gameOver);
		}
		for (int i = 0; i < _oneOffs.Count; i++){
			if (_oneOffs[i] != null){
				Destroy(_oneOffs[i]);
			}
		}
		_oneOffs.Clear();

		_ringCount = 0;
		_diamondCount = 0;
		_pipeCount = 0;
		last_checkpoint_reached = 0;

		for (int i = 0; i < pipes.Length; i++){
			park(pipes[i]);
		}
		if (_card != null){
			park(_card);
		}
		clouds.reset_color();
	}

	void park(basicPipe p)
	{
		p.hide_renders();
		p.transform.position = new Vector3(15.0f, 0.0f, p.transform.position.z);
	}

	public void do_restart()
	{
		retry();
		_birdScript.hit_play();
	}
}
