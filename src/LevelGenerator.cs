/*
 * Builds the falling column of platforms as the camera descends. Whenever the camera passes the
 * next target height, one platform is placed there, or the final platform once the difficulty
 * total is reached. Placed platforms pass through PlatformsToBeAdded, a delay queue seeded with
 * RenderCount nulls, before FillList hands them to PlatformList. From there findPlatformInList
 * reuses one of a matching platformType, or else instantiates a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGenerator : MonoBehaviour {
	Transform cameraTransform;
	public float cameraOffsetGeneration;
	public int RenderCount = 8;
	public Transform CylindersParent;
	public Transform PlatformsParent;

	public GameObject PillarPrefab;
	public GameObject FinalPlatformPrefab;
	public GameObject DiamondPrefab;
	public GameObject[] PlatformPrefabs;

	[Space]
	public List<Transform> PillarList;
	public List<Transform> PlatformList;
	public List<Transform> PlatformsToBeAdded;

	DifficultyManager difficultyManager;

	/// <summary>
	/// Height for the next platform. It is lowered by stepSize before each column, so with 6 and 2
	/// the first platform sits at y 4.
	/// </summary>
	int nextTarget = 6;
	public int stepSize = 2;

	[HideInInspector]
	public int CurrentPlatformNumber;

	/// <summary>
	/// With 2, the first two GeneratePlatforms calls place nothing, the third places type 3 at 55
	/// degrees, and later calls pick random types.
	/// </summary>
	int FirstDontGenerate = 2;

	// Use this for initialization
	void Start () {
		difficultyManager = GetComponent<DifficultyManager> ();
		cameraTransform = Camera.main.transform;
		InitialisePlatformList ();




	}

	void InitialisePillars()
	{	
		for (int i = 0; i < RenderCount; i++) {
			GameObject pillar = Instantiate (PillarPrefab);
			pillar.transform.SetParent (CylindersParent);
			PillarList.Add (pillar.transform);
		}
	}


	void InitialisePlatformList()
	{	
		for (int i = 0; i < RenderCount; i++) {
			PlatformsToBeAdded.Add (null);
		}
	}




	// Update is called once per frame
	void Update () {

		// At most one step per frame, so a fast drop past several targets is caught up over
		// several frames.
		if (cameraTransform.position.y + cameraOffsetGeneration < nextTarget) {
			
			nextTarget -= stepSize;
			GenerateColumn ();
		}

	}




	void GenerateColumn()
	{	
		if (CurrentPlatformNumber < difficultyManager.TotalPlatforms) {
			GeneratePlatforms ();
		} else if(CurrentPlatformNumber == difficultyManager.TotalPlatforms) {
			GenerateFinalPlatform ();
		}
	}

	void GeneratePillar()
	{	
		Transform pillar = PillarList [0];
		PillarList.Remove (PillarList [0]);

		pillar.localPosition = new Vector3(pillar.localPosition.x, nextTarget, pillar.localPosition.z);
		PillarList.Add (pillar);
	}


	void GeneratePlatforms()
	{	

		if (FirstDontGenerate < 0) {	
			// Random value from 0 to PlatformPrefabs.Length-1, matched against platformType rather
			// than used as an array index.
			CreatePlatform (Random.Range (0, PlatformPrefabs.Length));
			FillList ();
		} else if (FirstDontGenerate == 0) {
			CreatePlatform (3, 55);
			FillList ();
		}
		FirstDontGenerate--;
	}

	void CreatePlatform(int platformType, float _rotation = -1)
	{	
		Transform platform = findPlatformInList (platformType);

		platform.localPosition = new Vector3 (platform.localPosition.x, nextTarget, platform.localPosition.z);

		Vector3 _rotationV = platform.localRotation.eulerAngles;
		// -1 means no fixed angle, so a whole-degree y rotation from 0 to 359 is drawn instead.
		if (_rotation == -1) {
			_rotationV.y = Random.Range (0, 360);
		} else {
			_rotationV.y = _rotation;
		}
		platform.localRotation = Quaternion.Euler (_rotationV);

		// Runs before the new diamond is parented below, so only diamonds left from an earlier use
		// are cleared.
		platform.GetComponent<PlatformScript> ().ResetPlatform ();

		Transform diamond = CheckDiamond ();
		if (diamond != null) {
			diamond.SetParent (platform);
			diamond.localPosition = Vector3.zero;

			Vector3 _rotateD = diamond.localRotation.eulerAngles;
			_rotateD.y = Random.Range (0, 36) * 10;
			diamond.localRotation = Quaternion.Euler (_rotateD);
		}

		CurrentPlatformNumber++;
	}

	Transform findPlatformInList(int platformType)
	{
		foreach (Transform platform in PlatformList) {
			if (platform.GetComponent<PlatformScript> ().platformType == platformType) {
				PlatformList.Remove (platform);
				PlatformsToBeAdded.Add (platform);
				return platform;
			}
		}

		// if not in list
		GameObject platformPrefab = null;
		foreach (GameObject prefab in PlatformPrefabs) {
			if (prefab.GetComponent<PlatformScript> ().platformType == platformType) {
				platformPrefab = prefab;
			}
		}
		GameObject platform_Created = Instantiate (platformPrefab);
		platform_Created.transform.SetParent (PlatformsParent);

		PlatformsToBeAdded.Add (platform_Created.transform);
		return platform_Created.transform;
	}

	void FillList()
	{	
		// Trace with RenderCount 8: the first eight platforms pop the seeded nulls, and the ninth
		// moves the first platform into PlatformList. A platform is therefore reused only after
		// eight later ones have been placed.
		if (PlatformsToBeAdded [0] != null) {
			PlatformList.Add (PlatformsToBeAdded [0]);
		}
		PlatformsToBeAdded.Remove (PlatformsToBeAdded[0]);
	}


	void GenerateFinalPlatform()
	{
		GameObject finalPlatform = Instantiate (FinalPlatformPrefab);
		finalPlatform.transform.SetParent (PlatformsParent);

		finalPlatform.transform.position = new Vector3 (0, nextTarget, 0);
		CurrentPlatformNumber++;
	}

	Transform CheckDiamond()
	{
		if (Random.value < difficultyManager.diamondFrequency) {
			return Instantiate (DiamondPrefab).transform;
		}
		return null;
	}
		
}
