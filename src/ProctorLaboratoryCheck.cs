using UnityEngine;

public class ProctorLaboratoryCheck : ProctorBase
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
