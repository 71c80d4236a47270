/*
 * Puts hair and skin meshes on a fighter from stored indices: from PlayerStats for the player,
 * from Opponent otherwise.
 */
using UnityEngine;

public class Customize : MonoBehaviour
{
	public bool isPlayer;
	public Mesh[] hair;
	public Mesh[] skin;
	public MeshFilter myHair;
	public SkinnedMeshRenderer mySkin;
	
	private void Start ()
	{
		if (isPlayer)
		{
			// The indices must lie within the mesh arrays; AdjustItem keeps them in 0..3.
			myHair.sharedMesh = hair[PlayerStats.hair];
			mySkin.sharedMesh = skin[PlayerStats.skin];
		}
		else
		{
			myHair.sharedMesh = hair[Opponent.hair];
			mySkin.sharedMesh = skin[Opponent.skin];
		}
	}
	
	/// <summary>
	/// Always reads PlayerStats, so it applies only to the player's preview.
	/// </summary>
	public void Adjust ()
	{
		myHair.sharedMesh = hair[PlayerStats.hair];
		mySkin.sharedMesh = skin[PlayerStats.skin];
	}
}
