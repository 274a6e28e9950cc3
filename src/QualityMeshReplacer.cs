/*
 * Keeps one of two skinned meshes depending on the quality level, then plays the object's
 * animation. The other mesh is destroyed, along with its skeleton if it has a separate one.
 */
using UnityEngine;

public class QualityMeshReplacer : MonoBehaviour
{
	public int minimumQualityToReplace;
	public SkinnedMeshRenderer lqMesh;
	public SkinnedMeshRenderer hqMesh;
	
	public void Awake()
	{
		// The comparison is strict: with a minimum of 1, level 2 picks high and level 1 keeps low.
		if (minimumQualityToReplace < QualityController.Instance.QualityLevel)
		{
			SetHQSkinnedMesh();
		}
		else
		{
			SetLQSkinnedMesh();
		}
	}
	
	public void SetHQSkinnedMesh()
	{
		hqMesh.gameObject.SetActive(true);

		if (hqMesh.rootBone != lqMesh.rootBone)
		{
			DestroyObject(lqMesh.rootBone.parent.gameObject);
		}
		
		DestroyObject(lqMesh.gameObject);
		animation.Play();
	}
	
	public void SetLQSkinnedMesh()
	{
		lqMesh.gameObject.SetActive(true);

		if (hqMesh.rootBone != lqMesh.rootBone)
		{
			DestroyObject(hqMesh.rootBone.parent.gameObject);
		}

		DestroyObject(hqMesh.gameObject);
		animation.Play();
	}
}
