/*
 * Spawns particle prefabs loaded from Resources under Particles/ and parents each one to a
 * serialized drop point, resetting its local position and scale. GenerateParticleEffect picks a
 * random numbered prefab, and GenerateLevelUpParticle always uses the LevelUp prefab at drop point
 * 4.
 */
using UnityEngine;
using System.Collections;

public class ParticleGenerator : MonoBehaviour {

	int[] animPariclesArr = {1,4,6,7,9,10,11};
	int totalNoOfParticles=12;
	
	[SerializeField]
	Transform[] particleDropPosArr;
	
	#region Public_
	public void GenerateParticleEffect(int index)
	{
		System.Random rand=new System.Random();
		// The upper bound of Next is exclusive, so prefabs 1 to 11 can be chosen. A new
		// clock-seeded System.Random is created on each call.
		int selectedParticle=rand.Next(1,totalNoOfParticles);
		
		string path="Particles/"+selectedParticle;
		GetParticleToGenerate(path,index);
	}
	
	public void GenerateLevelUpParticle()
	{
		string path="Particles/LevelUp";
		GetParticleToGenerate(path,4);
	}
	#endregion
	
	#region Pri_
	bool IsAnimParticle(int particleIndex)
	{
		for(int i=0; i < animPariclesArr.Length; i++)
		{
			if(animPariclesArr[i] == particleIndex)
				return true;
		}
		return false;
	}
	
	GameObject GetParticleToGenerate(string particlesPath,int index)
	{
		GameObject particle=Instantiate(Resources.Load(particlesPath)) as GameObject;
		// index must lie within particleDropPosArr; the level-up call needs at least five drop
		// points.
		particle.transform.parent=particleDropPosArr[index];
		particle.transform.localPosition=new Vector3(0,0,0);
		particle.transform.localScale=new Vector3(1,1,1);
		return particle;
	}
	
	IEnumerator GenerateParticles(string particlesPath, int index) {
		int 	count = 0;
		// Spawns three copies 0.3 seconds apart, with the first arriving after the initial wait.
		while( count<3 )
		{
			count++;
	        yield return new WaitForSeconds(.3f);
		    GetParticleToGenerate(particlesPath,index);
	    }
    }
	
	IEnumerator DestroyParticle(GameObject particleToDestroy) 
	{
        yield return new WaitForSeconds(5f);
	    Destroy(particleToDestroy);
    }
	#endregion
}
