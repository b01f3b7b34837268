using UnityEngine;
using static Constants;

public class GameSceneController : MonoBehaviour 
{
	public GameTouchHandler gameTouchHandler;

	public UILabel renewTimeCoinLabel;
	public UILabel userCoinsLabel;
	public TextMesh lbAward;

	private int userCoins = defaultCoins;
	private float totalTimeReniewCoins = 20;
	private float currTimeReniewCoins = -1;

	public iTweenEvent levelUpEvent;
    private Vector3 levelUpLabelPos;
    public UILabel levelLabel;
	public ParticleGenerator particleGenerator;

    public GameObject coinPoolParent;

	public GiftHandler giftHandler;

	//------------------------------------------
	private int levelCoins; //current level coin that are collected upto 10+increament
	private int totalCollectedCoins; //total no of coins collected till now
	int giftCoins; //amount of coins after which gift will be generated
	private int level;
	private int totalLevelCoins  = 10;// for generating next level on that no of coins

	public int UserCoins 
	{
		get 
		{ 
			return userCoins;
		}
	    set 
		{ 
			// Negative or zero values are stored as 0, and every assignment is written to storage,
			// including the one made at load.
			userCoins= (value<=0)? 0: value;

			DataStorageHandler.SetCoins( userCoins );
		}
	}

	public float TotalTimeReniewCoins
	{
		get
		{
			return totalTimeReniewCoins;
		}
		set
		{
			// Refill period is capped at 59 seconds; with 20 + 2*level the cap is reached from
			// level 20 onward (20 + 2*20 = 60 becomes 59).
			totalTimeReniewCoins = (value <= MaxReniewTime)?value:MaxReniewTime; // limit the time_Renew upto 59 sec.
		}
	}

	public float CurrTimeReniewCoins
	{
		get
		{
			return currTimeReniewCoins;
		}
		set
		{
			currTimeReniewCoins = value;
			DataStorageHandler.SetTimeForCoinRenew( currTimeReniewCoins );
		}
	}

	public int Level
	{
		get
		{
			return level;
		}
		set
		{
			level = value;
			DataStorageHandler.SetLevel(level);
		}
	}

	// Use this for initialization
		
	void Start () 
	{
		Physics.gravity = new Vector3(0f,-35f,0f);
		SetRandomTotalCoinsToGenerateGift();
        // The label's starting local position is captured once here so ResetLevelUpLocalPos can
        // put it back after each level-up tween moves it.
        this.levelUpLabelPos = levelUpEvent.gameObject.transform.localPosition;
        InitializeData();
	}

	void OnApplicationPause ( bool pause )
	{
		print( "----------- OnApplication Pause = " + DataStorageHandler.GetNoOfTimesPlayed() );

		if( !pause )
		{
			print("-------- InPause Log ------------");
			if( (DataStorageHandler.GetNoOfTimesPlayed()+1) % 15 == 0 )
			{

			}
			else if( (DataStorageHandler.GetNoOfTimesPlayed()+1) % 10 == 0 )
			{

			}

			DataStorageHandler.SetNoOfTimesPlayed(DataStorageHandler.GetNoOfTimesPlayed()+1);
		}
	}


	void InitializeData()
	{
		UserCoins = DataStorageHandler.GetCoins();
		userCoinsLabel.text = string.Empty + UserCoins;

		level = DataStorageHandler.GetLevel();
		levelLabel.text = string.Empty + level;
		StartCoinRenewTimer();
	}

	public void StartCoinRenewTimer()
	{
		// Called once from InitializeData; the refill timer runs continuously, whatever the coins.
		// Level 3 gives 20 + 6 = 26 seconds.
		TotalTimeReniewCoins = 20 + 2*(level);
		CurrTimeReniewCoins = DataStorageHandler.GetTimeForCoinRenew();
		renewTimeCoinLabel.gameObject.SetActive(true);

		// First tick after 1 second, then every second; each tick adds one second to the stored
		// elapsed time.
		InvokeRepeating("IncrementTimeForReniew",1,1);
	}

// ---------------- In which timer increases by 1 ------------------
	void IncrementTimeForReniew()
	{
		CurrTimeReniewCoins++;
        renewTimeCoinLabel.text = Util.GetTimeLeftInString(currTimeReniewCoins, TotalTimeReniewCoins);

		// Exact float equality works because the timer only moves in whole steps of 1 and the
		// period is a whole number. If the period drops below an elapsed value restored from
		// storage, this match is skipped.
		if( CurrTimeReniewCoins == TotalTimeReniewCoins )
		{
			CurrTimeReniewCoins = 0; //refresh the time
			UserCoins = UserCoins + 1; //user's coin will increase by one each renew period

			userCoinsLabel.text = string.Empty + UserCoins;


			// Restarting the repeat puts the next tick a full second after the coin is added.
			CancelInvoke("IncrementTimeForReniew");
			InvokeRepeating("IncrementTimeForReniew",1,1);
		}
	}

	public void OnCoinCollectCollision( Collider collision )
	{
        totalCollectedCoins++;
        levelCoins++;

        // giftCoins counts from the last gift, since GenerateGift resets totalCollectedCoins.
        if (totalCollectedCoins == giftCoins)
        {
            GenerateGift();
        }

        if (levelCoins == totalLevelCoins)
		{
            // The level-up runs 3 seconds after the threshold is reached; levelCoins is reset only
            // then.
            Invoke("ShowLevelUpAnimation", 3);
		}
	}

	void SetRandomTotalCoinsToGenerateGift()
	{
		System.Random random = new System.Random();
		// Upper bound is exclusive, so a gift comes after 10 to 19 collected coins.
		giftCoins = random.Next(10,20); 
	}

	//---------------------

	public void GenerateGift()
	{
        totalCollectedCoins = 0;
        SetRandomTotalCoinsToGenerateGift();
		giftHandler.GenerateRandomGift (GiftTypes.None); 
	}

	void ShowLevelUpAnimation()
	{
		Level = Level + 1;
		levelLabel.text = string.Empty + level;
		levelCoins = 0; //reseting for new level

		TotalTimeReniewCoins = 20 + 2*(level); //after every level timer will increases by 2sec
		// Convert.ToInt32 rounds to nearest (half to even): level 2 adds 0, level 3 adds 1 (0.6),
		// level 8 adds 2 (1.6).
		int levelCoinsIncrease = System.Convert.ToInt32( 0.2f*level ); //after every level coins have to collect increases by 0.2 * Level

		// The coins needed per level grow by that amount and never exceed 30.
		totalLevelCoins = (totalLevelCoins + levelCoinsIncrease <= 30 )? (totalLevelCoins+levelCoinsIncrease): 30 ;
		particleGenerator.GenerateLevelUpParticle();
		levelUpEvent.Play();
	}

	public void ResetLevelUpLocalPos()
    {
        levelUpEvent.gameObject.transform.localPosition = levelUpLabelPos;
	}

	public void PlayAwardAnimation( string text )
	{
		lbAward.gameObject.SetActive(true);
		lbAward.text = text;
		if(lbAward!=null)
		{
			lbAward.animation["TextAwardAnimation"].normalizedSpeed = 0.2f;
			lbAward.animation.Play();
		}
	}

}
