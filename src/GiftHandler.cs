/*
 * Spawns gift objects. Start gathers every child of this object as a template. GenerateRandomGift
 * takes a type, or GiftTypes.None for a random one, and plays a particle effect. It then clones a
 * random template whose name contains the type's name, puts the clone under this object's parent,
 * and places it at the next drop point, cycling through giftDropPos.
 */
using UnityEngine;
using static Constants;
using System.Collections.Generic;
using System.Linq;

public class GiftHandler : MonoBehaviour 
{
	public Transform[] giftDropPos;
	private int count;

	[SerializeField]
	private GameObject[] giftsGameObjArr ;
	[SerializeField]
	private ParticleGenerator particleGenerator;

	// Use this for initialization
	void Start () 
	{
		InitializeGiftsGameObjArrAndHideIt();	
	}

	void InitializeGiftsGameObjArrAndHideIt()
	{
		int childCount = transform.GetChildCount();
		giftsGameObjArr = new GameObject[ childCount ];
		
		for(int i=0;i < childCount ; i++)
		{
			giftsGameObjArr[i] = transform.GetChild(i).gameObject;
		}
	}
	
	public void GenerateRandomGift( GiftTypes giftType )
	{
		// Receives count before it advances, the index of the drop point this gift will use.
		particleGenerator.GenerateParticleEffect( count );

	    
		if( giftType == GiftTypes.None )
		{
			giftType = GetGiftType();
		}

		List<GameObject> giftsList = GetGiftContainingString( giftType.ToString() );
		GameObject tempGiftGameObj = GetRandomGiftFromGiftList( giftsList );

		GameObject giftGameObject = Instantiate( tempGiftGameObj ) as GameObject;
	    giftGameObject.GetComponent<GiftModel>().LockVibrationAfterSeconds(3);
		giftGameObject.transform.parent = transform.parent;
		
		// Set after reparenting so the clone keeps the template's local scale.
		giftGameObject.transform.localScale = tempGiftGameObj.transform.localScale;
		giftGameObject.transform.position = giftDropPos[count].position;															
		giftGameObject.SetActive(true);

		count++;
		// With 3 drop points, count runs 0, 1, 2, 0, …
		count = count % giftDropPos.Length; //set counter to 0 if it is equal to count
	}


	GiftTypes GetGiftType()
	{					
		// The upper bound of Next is exclusive, so the value GetValues lists last is never
		// returned.
		int total = System.Enum.GetNames(typeof(GiftTypes)).Length -1 ;
		System.Random random = new System.Random();

		int index = random.Next(0,total);

		List<GiftTypes> giftType = System.Enum.GetValues( typeof(GiftTypes) ).Cast<GiftTypes>().ToList();

		return giftType[index];
	}

   //get gift game objects containing string  parameter
	List<GameObject>GetGiftContainingString( string giftName )
	{
		List<GameObject> list = new List<GameObject>();

		for(int i = 0 ; i < giftsGameObjArr.Length ; i++ )
		{
			if(giftsGameObjArr[i].name.Contains( giftName ) )
			{
				list.Add( giftsGameObjArr[i] );
			}
		}

		return list;
	} 


	GameObject GetRandomGiftFromGiftList( List<GameObject> gameObjList )
	{
		System.Random random = new System.Random();
		// If no template name matches, the list is empty and indexing it throws.
		int index  = random.Next(0,gameObjList.Count );
		return gameObjList[ index ];
	}
}
