/*
 * Leaves only one working spike on a pipe. Awake records both spikes' local home positions, and
 * each init restores them, pushes one spike 300 units away and clears its flag on the PipeMover on
 * the same object.
 */
using UnityEngine;

public class PipeMoverSingle : MonoBehaviour
{
	public GameObject spikeTop;
	public GameObject spikeBottom;
	
	
    private Vector3 homePosSpikeTop;
    private Vector3 homePosSpikeBottom;

    private PipeMover _pipeMoverScript;
	
	void Awake()
	{
        homePosSpikeTop = spikeTop.transform.localPosition;
        homePosSpikeBottom = spikeBottom.transform.localPosition;
		_pipeMoverScript = GetComponent<PipeMover>();
	}

    void reset()
    {
        spikeTop.transform.localPosition = homePosSpikeTop;
        spikeBottom.transform.localPosition = homePosSpikeBottom;
    }

	public void init()
	{
        reset();
        // The top spike is removed with a 2 in 5 chance, the bottom one otherwise; PipeMover.init
        // sets both flags true, so it has to run before this.
        if (Random.Range(0, 5) < 2)
        {
			spikeTop.transform.Translate(0.0f, 300.0f, 0.0f);
			_pipeMoverScript.topSpikeActive = false;
        }
        else
        {
			spikeBottom.transform.Translate(0.0f, -300.0f, 0.0f);
			_pipeMoverScript.bottomSpikeActive = false;
        }
	}
}
