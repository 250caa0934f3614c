using UnityEngine;

public class ProctorAnalysisSamples : ProctorBase
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    /// <summary>
    /// Reports that this proctor does not rate.
    /// </summary>
    public override bool IsRating()
    {
        return false;
    }
}
