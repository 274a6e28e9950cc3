/*
 * Gives each direct child that has a SkinnedMeshRenderer the next material from the list, in
 * order. The position in the list carries over between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwapNPCMaterial : MonoBehaviour
{
	public List<Material> maleMaterials;

	//--------------------------------------------//
	
	private int lastMaterialIndex;
	private SkinnedMeshRenderer skinnedMeshRenderer;
	
	//--------------------------------------------//
	
	public void swapMaterial()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).GetComponent<SkinnedMeshRenderer>() != null)
			{
				skinnedMeshRenderer = transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
				skinnedMeshRenderer.material = maleMaterials[lastMaterialIndex];
				lastMaterialIndex++;
				
				// Wraps back to 0: with three materials, four renderers get 0, 1, 2, 0, and the
				// next call starts at 1.
				if (lastMaterialIndex == maleMaterials.Count)
				{
					lastMaterialIndex = 0;
				}
			}
		}
	}
}
