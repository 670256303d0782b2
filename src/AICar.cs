/*
 * Drives an opponent car along a chain of track-point transforms, setting steering, throttle and
 * brake values each frame for other components to read. Awake resolves the track direction and the
 * path root, then Init loads a speed-limit table, picks a starting point near the car, and
 * schedules the stuck check and a path compaction. Update casts rays for cars ahead and beside,
 * tracks stuck and reversing state, then hands off to GetSteer. GetSteer aims at the current
 * point, shifted sideways when overtaking, advances the point index and the speed-limit segment,
 * and turns the segment's limit into throttle, brake and the drivetrain's velocity cap.
 */
using UnityEngine;
using System.Collections;
using System;

public class AICar : MonoBehaviour
{
    public Transform pathGroup;
    /// <summary>
    /// Ordered track points the car aims at; currentPathObj indexes it, and entries may be null
    /// after GetPath or UpdateWayPointArray.
    /// </summary>
    Transform[] path;
    /// <summary>
    /// Raw result of GetComponentsInChildren on pathGroup, which also returns pathGroup's own
    /// transform; GetNearestPointIndex searches it directly on tracks other than Desert.
    /// </summary>
    Transform[] path_objs;
    public LayerMask oponentsLayer;
    WheelCollider wheelFL;
    WheelCollider wheelFR;

    public float newSteerNormalize;
    public float newThrottleVal = 0.0f;
    public float newBrakeVal = 0.0f;
    public Car car;
    public CarController carController;
    public Drivetrain dt;
    public int carNo;
    public bool isSlow = false;
    /// <summary>
    /// Index into path of the point being aimed at; it counts up on a normal track and down on a
    /// reversed one.
    /// </summary>
    private int currentPathObj = 1;
    private float distFromPath = 5f;

    private int currMaxSpeed = 0;
    private int prevMaxSpeed = 0;
    private float setSpeed = 0;
    private bool startBrakes = false;
    private GameObject leftFrontDiagonalHitObj;
    private GameObject rightFrontDiagonalHitObj;
    private float stuckTime = 0f;
    private float timeFromStart = 0f;
    private float reversingTime = 0f;
    private bool startStuckCheck = false;
    private bool isReversing = false;
    private bool isOnTurn = false;
    private bool brakeOnTurn = false;
    private bool setNew = false;
    private bool setNewInvoked = false;
    private float aiSkillModifier;
    public int aiSkillModifierPercent = 100;
    private bool workingOnXval = false;
    /// <summary>
    /// Stays false for the first 15 seconds of Update; until then obstacles are ignored and the
    /// side rays are active.
    /// </summary>
    private bool eyesOpened = false;

    private float maxSteer = 33f;
    public float speedDifParameter = 0.94f;
    public int slowSpeed = 100;
    public int turnMaxSpeed = 150;
    public float aggressionTurnFactor = 0.2f;

    private int currLimitIndex = 1;
    /// <summary>
    /// Offset of the speed value inside each triple of speedLimitsArray.
    /// </summary>
    private int limitPosIndex = 2;


    /// <summary>
    /// Flat list of triples: two path indices, then a speed. GetSteer reads offset 1 as the index
    /// that ends a segment and offset 2 as its limit. Init replaces this default with the
    /// selector's table.
    /// </summary>
    private int[] speedLimitsArray = new int[] {341, 364, 250, 365, 374, 150, 375, 400, 300, 401, 475, 350, 476, 488, 150, 489, 513, 300, 514, 525, 200, 526, 547, 300, 548, 556, 200, 0, 80, 300, 81, 107, 120, 108, 187, 300, 188, 240, 200, 241, 340, 350    
    };


    /// <summary>
    /// Shared across all instances; each Init takes the current count as carNo and then increments
    /// it, so cars are numbered in the order they start.
    /// </summary>
    private static int aiCarCount;
    private static Transform[] cars;
    private bool once;


    public AICar()
    {
    }

    void Start()
    {
        Init();
    }

	void Awake() {
		// Runs before Start, so pathGroup and Global.isCurrTrackReversed are set before Init picks
		// a speed table and a starting point.
		GetTrackConfig ();
	}


    bool reversedReverse;

	void GetTrackConfig()
	{
        pathGroup = GameObject.FindGameObjectWithTag("TrackPoints").transform;

        // by mistake, canyon config was set wrong in track editor. reverse true means reverse false
        reversedReverse = false;
        if (Global.raceData.trackInfo.track == TrackInfo.Track.Canyon)
        {
            reversedReverse = true;
        }

       
        // Global.isCurrTrackReversed is the direction the AI actually drives; every later
        // direction check reads it rather than trackInfo.reversed.
        bool trackReversed = Global.raceData.trackInfo.reversed;
        if (!reversedReverse)
        {
            Global.isCurrTrackReversed = trackReversed;
        }
        else
        {
            Global.isCurrTrackReversed = !trackReversed;
        }



        // On Desert this value selects one of three extra point sets; any other value adds
        // nothing.
        int addParam = Global.raceData.trackInfo.additionalParam;

        if (Global.raceData.trackInfo.track == TrackInfo.Track.Desert)
        {
			if (addParam == 1) {
				GameObject trGrp = (GameObject)Instantiate (Resources.Load("AI/DesertExtraPoints_1"));
				// Parented under pathGroup so GetPath picks the extra points up as children; the
				// fixed local offset places the prefab on this track.
				trGrp.transform.parent = pathGroup.transform;
				trGrp.transform.localPosition = new Vector3 (60.15948f, -45.32373f, -132.0386f);
			}

			if (addParam == 2) {
				GameObject trGrp = (GameObject)Instantiate (Resources.Load ("AI/DesertExtraPoints_2"));
				trGrp.transform.parent = pathGroup.transform;
				trGrp.transform.localPosition = new Vector3 (-60.65009f, 27.6035f, 24.47513f);
			}

			if (addParam == 3) {
				GameObject trGrp = (GameObject)Instantiate (Resources.Load ("AI/DesertExtraPoints_3"));
				trGrp.transform.parent = pathGroup.transform;
				trGrp.transform.localPosition = new Vector3 (29.64563f, -84.46387f, 101.8057f);
			}
        }
	}

   

    void Init()
    {

        timeFromStart = 0f;
        aiSkillModifierPercent = AISkillModifierController.GetAiSkillModifier();
        // Turns a percent into a multiplier between 0.01 and 1; the controller's 70 gives 0.7,
        // which scales every speed limit in GetSteer.
        aiSkillModifier = Mathf.Clamp(aiSkillModifierPercent, 1, 100) / 100f;

        // Reads the static count before incrementing, so the first car started gets 0.
        carNo = aiCarCount;
        aiCarCount++;

        car = GetComponent<Car>();
        // Must be fetched before the speed-table loads below, which call into it.
        aiSpeedSelector = GetComponent<AISpeedLimitsSelector>();

        if (!Global.isCurrTrackReversed)
        {            
            NormalSpeedLimitsLoad();
        }
        else
        {
            ReversedSpeedLimitsLoad();
        }

        newWayPoint = new GameObject ("NewWayPoint");
        helpTrackPosObj = new GameObject("HelpTrackPosObj");
        carController = GetComponent<CarController> ();
		dt = GetComponent<Drivetrain> ();
		GetPath ();

		if(Global.raceData.trackInfo.track == TrackInfo.Track.Desert)
		{
            // Desert paths are rebuilt and sorted by name, so the car starts from the first sorted
            // point.
            currentPathObj = 0;
		}
        else if (!Global.isCurrTrackReversed)
		{
			if (Global.raceData.trackInfo.track == TrackInfo.Track.Country) {
				// Aims a number of points past the nearest one so the car doesn't turn back toward
				// a point beside it; Country skips 20, the other tracks 2.
				currentPathObj = GetNearestPointIndex () + 20;
			} else {
				currentPathObj = GetNearestPointIndex () + 2;
			}
			// past the last point, on from the lap's first point as the path does
			if (currentPathObj >= path.Length)
				currentPathObj -= path.Length - 2;
		}

		else 
		{
			// Reversed tracks are driven toward lower indices, so the point just behind in index
			// order is the next one ahead.
			currentPathObj = GetNearestPointIndex() - 1;
			// before the first point, on from the lap's last point
			if (currentPathObj < 0)
				currentPathObj += path.Length;
		}

        // Starts at segment 1, whose speed sits at index 2; with the default table that is 250.
        currMaxSpeed =  speedLimitsArray[limitPosIndex+3*(currLimitIndex-1)];
		
		prevMaxSpeed = currMaxSpeed;
		// Converts the limit back into drivetrain units, undoing the velo * 2 * 3.6 scale used
		// elsewhere; 250 gives about 34.7.
		setSpeed = currMaxSpeed / 2f / 3.6f;
		if (dt) {
			dt.veloLimit = setSpeed;
		}
		CreateDiagonalOrigins();

		// Replaces any inspector value so the rays only hit colliders on the Car layer.
		oponentsLayer = 1 << LayerMask.NameToLayer ("Car");

        // Delays stuck detection by 4 seconds so a car still standing at the start isn't reset.
        Invoke("StartStuckCheck", 4f);
        // Two seconds in, compacts the path array after points may have been removed.
        Invoke("UpdateWayPointArray", 2f);
    }

    void NormalSpeedLimitsLoad()
    {
        speedLimitsArray = aiSpeedSelector.SelectNormalSpeedLimitsArray(car);
    }

    void ReversedSpeedLimitsLoad()
    {
        speedLimitsArray = aiSpeedSelector.SelectReversedSpeedLimitsArray(car);
    }


    /// <summary>
    /// Moves the non-null points to the front in their original order and leaves any nulls at the
    /// end; the array length does not change.
    /// </summary>
    void UpdateWayPointArray()
    {
        // Rebuilds the path if Init has not run yet.
        if (path == null)
        {
            GetPath();
        }

        Transform[] temp = new Transform[path.Length];

        int cnt = 0;
        for (int n = 0; n < path.Length; n++)
        {
            if (path[n] != null)
            {
                temp[cnt] = path[n];
                cnt++;
            }
        }

        path = temp;
    }

    /// <summary>
    /// Makes two child transforms at the front corners as ray origins. The left one is yawed 355°,
    /// so its forward points 5° left. Update casts from the right one along its right axis, which
    /// at 275° + 90° points 5° right.
    /// </summary>
    void CreateDiagonalOrigins()
    {
        leftFrontDiagonalHitObj = new GameObject("LeftFrontDiagonalHit");
        leftFrontDiagonalHitObj.transform.parent = transform;
        leftFrontDiagonalHitObj.transform.localPosition = new Vector3(-0.99f, -0.014f, 2.14f);
        leftFrontDiagonalHitObj.transform.localRotation = Quaternion.Euler(new Vector3( 0f, 355f,  0f));
        rightFrontDiagonalHitObj = new GameObject("RightFrontDiagonalHit");
        rightFrontDiagonalHitObj.transform.parent = transform;
        rightFrontDiagonalHitObj.transform.localPosition = new Vector3(0.99f, -0.014f, 2.14f);
        rightFrontDiagonalHitObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 275f, 0f));
    }

    /// <summary>
    /// Copies every child transform of pathGroup except the car's own into path, keeping path_objs'
    /// length, so any skipped entries leave nulls at the end. On Desert only
    /// TrackSinglePoints-tagged objects are kept, then checkpoints are merged in and everything is
    /// sorted by name.
    /// </summary>
    void GetPath()
    {
        path_objs = pathGroup.GetComponentsInChildren<Transform>();
        path = new Transform[path_objs.Length];
        int l = 0;
 
        for (int n = 0; n < path_objs.Length; n++)
        {
            // Desert Points
            if(Global.raceData.trackInfo.track == TrackInfo.Track.Desert)
            {
                if(path_objs[n] != transform && path_objs[n].gameObject.tag.Equals("TrackSinglePoints"))
                {
                    path[l] = path_objs[n];
                    l++;
                }
            }
            else
            {
                if(path_objs[n] != transform)
                {
                    path[l] = path_objs[n];
                    l++;
                }
            }
        }


        if (Global.raceData.trackInfo.track == TrackInfo.Track.Desert)
        {
            SetPointsOrder();
            SortPathArray();
        }
    }

    private void SetPointsOrder()
    {
        // Also stored in the public field, so the checkpoints used here stay reachable after the
        // merge.
        trackController = pathGroup.GetComponent<TrackController>();
        // Checkpoints come first and the collected points follow; SortPathArray then orders them
        // by name.
        Transform[] checkpointList = new Transform[path.Length + trackController.checkpoints.Length];
        int pointOrder = 0;
        for(int i = 0; i < trackController.checkpoints.Length; i++)
        {
            checkpointList[pointOrder] = trackController.checkpoints[i].gameObject.transform;

            // Zero-pads single digits so names sort in order: Point02 before Point10.
            if(pointOrder < 10)
            {
                checkpointList[pointOrder].gameObject.name = "Point0" + pointOrder;
            }
            else
            {
                checkpointList[pointOrder].gameObject.name = "Point" + pointOrder;
            }

            pointOrder++;
        }

        
        for(int j = 0; j < path.Length; j++)
        {
            checkpointList[pointOrder] = path[j];
            pointOrder++;
        }

        path = new Transform[path.Length + trackController.checkpoints.Length];
        path = checkpointList;
    }

    /// <summary>
    /// Sorts path in place by GameObject name with string.Compare, swapping whenever an earlier
    /// name compares greater. Null entries are never compared, so they stay where they are.
    /// </summary>
    private void SortPathArray()
    {
        GameObject temp = new GameObject("tmp");

        print("Temp is " + temp);
        Destroy(temp);

        for (int i = 0; i < path.Length; i++)
        {
            for (int j = i + 1; j < path.Length; j++)
            {
                if (path[i] != null && path[j] != null && string.Compare(path[i].gameObject.name, path[j].gameObject.name) > 0)
                {
                    //swap
                    temp = path[i].gameObject;
                    path[i] = path[j];
                    path[j] = temp.transform;
                }
            }
        }
    }

    public bool isCarSliding;
    private bool isSideCollision;
    private bool rightCollision;
    private bool leftCollision;
    private bool pathObjReset = false;

    /// <summary>
    /// Each frame, rebuilds the obstacle and collision flags from raycasts, then runs the stuck and
    /// reverse timers and the 15-second start grace. It passes the result to GetSteer, which is
    /// skipped only when reversing with an invalid point index.
    /// </summary>
    void Update()
    {
        bool isObstacle = false;
        bool isLeft = false;

        leftCollision = false;
        rightCollision = false;
        isSideCollision = false;

        // Speed in the same scale as the limits table: 20 velo gives 144.
        float velo = dt.velo * 2f * 3.6f;
        // Ray length grows with speed, 150 giving 30; a zero or negative result, from standing
        // still or rolling back, falls back to 20.
        float frontCarCheckDiagonalP = velo / 5f;
        float sideCarCheckLength = 10f;
        if (frontCarCheckDiagonalP <= 0f)
            frontCarCheckDiagonalP = 20f;
        float maxSideCollisionDist = 3f;

        // Stops at the first sliding wheel, so isCarSliding is true if any wheel slides.
        for (int i = 0; i < dt.axles.allWheels.Length; i++)
        {
            if (dt.axles.allWheels[i].isSliding)
            {
                isCarSliding = true;
                break;
            }
            else
            {
                isCarSliding = false;
            }
        }

        RaycastHit hit;
        // The three forward rays start at the car and 1 unit either side of it along world z, not
        // the car's local axes. Each later hit overwrites isObstacle and isLeft, so the last ray
        // that hits decides.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y, transform.position.z + 1f), transform.forward, out hit, frontCarCheckDiagonalP, oponentsLayer) && hit.transform != transform)
        {
            Vector3 hitcarDir = (hit.transform.position - transform.position).normalized;
            isObstacle = true;
            isLeft = IsToCloseToBound(hit, hitcarDir);

            if (isOnTurn)
            {
                // On a turn, a car closer than 3.5 ahead makes GetSteer apply the 0.3 throttle and
                // 0.7 brake.
                if (hit.distance < 3.5f)
                {
                    brakeOnTurn = true;
                }
                else
                {
                    brakeOnTurn = false;
                }
            }

            // A car pulling away at least as fast as us is not treated as an obstacle.
            bool faster = IsOponentFaster(hit);
            if (faster)
            {
                isObstacle = false;
            }
        }

        RaycastHit hit1;
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y, transform.position.z - 1f), transform.forward, out hit1, frontCarCheckDiagonalP, oponentsLayer) && hit1.transform != transform)
        {
            Vector3 hitcarDir = (hit1.transform.position - transform.position).normalized;
            isObstacle = true;
            isLeft = IsToCloseToBound(hit1, hitcarDir);
            if (isOnTurn)
            {
                if (hit1.distance < 3.5f)
                {
                    brakeOnTurn = true;
                }
                else
                {
                    brakeOnTurn = false;
                }
            }
            bool faster = IsOponentFaster(hit1);
            if (faster)
            {
                isObstacle = false;
            }
        }

        RaycastHit hit2;
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.forward, out hit2, frontCarCheckDiagonalP, oponentsLayer) && hit2.transform != transform)
        {
            Vector3 hitcarDir = (hit2.transform.position - transform.position).normalized;
            isObstacle = true;
            isLeft = IsToCloseToBound(hit2, hitcarDir);
            // The centre ray also sets the turn brake during the first 15 seconds, when cars start
            // bunched together.
            if (isOnTurn || !eyesOpened)
            {
                if (hit2.distance < 3.5f)
                {
                    brakeOnTurn = true;
                }
                else
                {
                    brakeOnTurn = false;
                }
            }
            bool faster = IsOponentFaster(hit2);
            if (faster)
            {
                isObstacle = false;
            }
        }


        // CHECK DIAGONALS
        RaycastHit hit3;
        if (Physics.Raycast(leftFrontDiagonalHitObj.transform.position, leftFrontDiagonalHitObj.transform.forward, out hit3, frontCarCheckDiagonalP, oponentsLayer) && hit3.transform != transform)
        {
            Vector3 hitcarDir = (hit3.transform.position - transform.position).normalized;
            isObstacle = true;
            isLeft = IsToCloseToBound(hit3, hitcarDir);
            bool faster = IsOponentFaster(hit3);
            if (faster)
            {
                isObstacle = false;
            }
        }

        RaycastHit hit4;
        if (Physics.Raycast(rightFrontDiagonalHitObj.transform.position, rightFrontDiagonalHitObj.transform.right, out hit4, frontCarCheckDiagonalP, oponentsLayer) && rightFrontDiagonalHitObj.transform != transform)
        {
            Vector3 hitcarDir = (hit4.transform.position - transform.position).normalized;
            isObstacle = true;
            isLeft = IsToCloseToBound(hit4, hitcarDir);
            bool faster = IsOponentFaster(hit4);
            if (faster)
            {
                isObstacle = false;
            }
        }


        RaycastHit hit5;

        // The side rays only run before eyesOpened; they always leave isObstacle true, but the
        // start grace below clears it, so in practice they only feed left and right collision.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.right, out hit5, sideCarCheckLength, oponentsLayer) && !eyesOpened && hit5.transform != transform)
        {
            if (hit5.distance < maxSideCollisionDist)
            {
                isObstacle = true;
                rightCollision = true;
            }
            else
            {
                isObstacle = false;
                rightCollision = false;
            }
            isObstacle = true;
            isLeft = false;
        }

        RaycastHit hit6;

        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y, transform.position.z), -transform.right, out hit6, sideCarCheckLength, oponentsLayer) && !eyesOpened && hit6.transform != transform)
        {
            if (hit6.distance < maxSideCollisionDist)
            {
                isObstacle = true;
                leftCollision = true;
            }
            else
            {
                isObstacle = false;
                leftCollision = false;
            }
            isObstacle = true;
            isLeft = true;
        }


        // True only when exactly one side is blocked; GetSteer then steers away from that side.
        if((leftCollision || rightCollision) && leftCollision != rightCollision)
        {
            isSideCollision = true;
        }
        // A segment limit at or below turnMaxSpeed counts as a turn: obstacle avoidance is
        // switched off and the turn brake can apply.
        if (currMaxSpeed <= turnMaxSpeed) {
			isObstacle = false;
			isOnTurn = true;
		} else {
			isOnTurn = false;
		}

		// Accumulates time spent under 0.2 velo. The time is zeroed only when a reset fires, so
		// separate short stops add up toward the 2-second threshold.
		if (startStuckCheck && GameController.instance.raceStarted && dt.velo < 0.2f && !isReversing ) {
            stuckTime += Time.deltaTime;
            if (!isReversing && stuckTime > 2f)
            {
                stuckTime = 0f;
                newThrottleVal = 0f;
                newBrakeVal = 1f;
                isOnTurn = false;
                brakeOnTurn = false;
			    GameController.instance.ResetPlayerCar(car.id);
            }
        }

        if(isReversing)
        {
            reversingTime += Time.deltaTime;

            if(reversingTime > 3.0f)
            {
                StopReverse();
            }
            // Skips steering for this frame if the target index is outside the path or its point
            // is gone.
            if(currentPathObj < 0 || currentPathObj >= path.Length || path[currentPathObj] == null)
            {
                return;
            }

            // Reversing ends after 3 seconds or once the car is within 2 of the current point.
            if(Vector3.Distance(path[currentPathObj].position, transform.position) < 2f)
            {
                StopReverse();
            }
           
        }

        if (timeFromStart < 15f)
        {
            timeFromStart += Time.deltaTime;
            // For the first 15 seconds obstacle avoidance is off, so the car holds its line off
            // the start.
            isObstacle = false;
            isLeft = false;
        }
        else
        {
            if (!eyesOpened)
            {
                eyesOpened = true;
                // Cleared once when the grace period ends, so the start-time lane offset stops
                // being refreshed.
                setNew = false;
            }

        }

        GetSteer(isObstacle, isLeft, isSideCollision);
    }

    /// <summary>
    /// Leaves reverse with full throttle and moves the target past the point it backed toward: 3
    /// points down on Canyon, otherwise 2 in the driving direction.
    /// </summary>
    void StopReverse()
    {
        isReversing = false;
        reversingTime = 0f;
        newThrottleVal = 1f;
        newBrakeVal = 0f;

        if (reversedReverse)
        {
            currentPathObj -= 3;
        }
        else if (!Global.isCurrTrackReversed)
        {
            currentPathObj += 2;
        }
        else
        {
            currentPathObj -= 2;
        }

    }

	void StartStuckCheck(){
		startStuckCheck = true;
	}



    GameObject newWayPoint;
    GameObject helpTrackPosObj;
    public TrackController trackController;
    AISpeedLimitsSelector aiSpeedSelector;
    
    /// <summary>
    /// Decides which way to dodge by comparing world z of the current point and the opponent, with
    /// a 2.2 margin. For an opponent toward negative z, point z 10 and opponent z 13 give -3 &lt;
    /// -2.2, so false. Any invalid path index returns false.
    /// </summary>
    bool IsToCloseToBound(RaycastHit hit, Vector3 dir)
    {
        
        bool isToCloseToLeftBound = false;
        if (path == null || currentPathObj > path.Length - 1 || currentPathObj < 0 || path[currentPathObj] == null)
        {
            return false;
        }

        if (dir.z < 0)
        {
            if (path[currentPathObj].position.z - hit.transform.position.z < -2.2f)
            {
                isToCloseToLeftBound = false;
            }
            else
            {
                isToCloseToLeftBound = true;

            }
        }

        else
        {
            if (path[currentPathObj].position.z - hit.transform.position.z > 2.2f)
            {
                isToCloseToLeftBound = true;

            }
            else
            {
                isToCloseToLeftBound = false;
            }

        }

     


            return isToCloseToLeftBound;
    }

    float OponentHorizontalDif(RaycastHit oponentHit)
    {
        // Signed world-z offset of the opponent from this car.
        float dist = oponentHit.transform.position.z - transform.position.z;
        return dist;
    }

    /// <summary>
    /// Returns true when the hit car moves faster than speedDifParameter times our speed: at our
    /// velo 30 the threshold is 28.2. A hit with no transform or no Drivetrain also counts as
    /// faster, which stops it being an obstacle.
    /// </summary>
    bool IsOponentFaster(RaycastHit oponentHit)
    {
        if (oponentHit.transform == null)
        {
            return true;
        }

        bool faster = false;
        var hittedCarDT = oponentHit.transform.gameObject.GetComponent<Drivetrain>();

        if (hittedCarDT == null)
        {
            return true;
        }
        float oponnetVel = hittedCarDT.velo;
        if (oponnetVel > speedDifParameter*dt.velo)
        {
            faster =  true;
        }
        return faster;
    }


    /// <summary>
    /// The first call only sets workingOnXval; later calls while it is still set start SetBackValX.
    /// </summary>
    void SetBack()
    {
        if(!workingOnXval)
        {
            workingOnXval = true;
        }
        else
        {
            StartCoroutine("SetBackValX");
        }
    }

    /// <summary>
    /// Eases the overtaking offset back to zero in 0.005 steps every 0.01 seconds at most, so from
    /// 3 it takes at least 600 steps. It then clears the flags so a new offset can be set.
    /// </summary>
    IEnumerator SetBackValX()
    {
        if (xVal > 0)
        {
            while(xVal > 0)
            {
                xVal -= 0.005f;
                yield return new WaitForSeconds(0.01f);
            }
        }

        else
        {
            while (xVal < 0)
            {
                xVal += 0.005f;
                yield return new WaitForSeconds(0.01f);
            }
        }

        xVal = 0;
        setNew = false;
        setNewInvoked = false;
        workingOnXval = false;
    }

    /// <summary>
    /// Sideways offset of the aim point in the current point's local frame; 3 or -3 while
    /// overtaking, and the car's own offset before eyesOpened.
    /// </summary>
    public float xVal;
    private Vector3 steerVector;
    void GetSteer(bool isObstacle, bool isLeft, bool isSideCollision)
    {
        
        float horizontalDif = 0;
        float velo = dt.velo * 2f * 3.6f;


        if (path == null || path[currentPathObj] == null)
        {
            return;
        }

        // Both helpers are re-parented to the current point each frame, so their local positions
        // are measured in that point's frame.
        newWayPoint.transform.parent = path[currentPathObj].transform;
        helpTrackPosObj.transform.parent = path[currentPathObj].transform;

        newWayPoint.transform.localPosition = new Vector3(0f, 0f, 0f);
        // Placing this helper at the car makes its localPosition.x the car's sideways offset from
        // the point.
        helpTrackPosObj.transform.position = transform.position;
        helpTrackPosObj.transform.rotation = transform.rotation;

        // horizontalDif is only measured for the car whose carNo equals ChangeCam.cnt; for the
        // others it stays 0 and the override below never fires.
        if (carNo == ChangeCam.cnt) {
		    horizontalDif = helpTrackPosObj.transform.localPosition.x - newWayPoint.transform.localPosition.x;
        }

        if(isObstacle || !eyesOpened)
        {
            setNew = true;
        }

        if(setNew)
        {

            if(!eyesOpened)
            {
                // Before eyesOpened the aim point follows the car's own lateral offset, so each
                // car keeps its starting lane.
                xVal = helpTrackPosObj.transform.localPosition.x;
            }
            else
            {
                 xVal = 3f;
                if (isLeft)
                {
                    xVal = -3;
                }

                setNewInvoked = true;
                SetBack();
            }
        }



        newWayPoint.transform.localPosition = new Vector3(xVal, 0f, 0f);
        newWayPoint.transform.localRotation = Quaternion.Euler(Vector3.zero);
        newWayPoint.transform.localScale = new Vector3(1f, 1f, 1f);

        // Aims at the point's world x and the shifted helper's world z at the car's height,
        // expressed in car space.
        steerVector = transform.InverseTransformPoint (new Vector3 (path [currentPathObj].position.x, transform.position.y, newWayPoint.transform.position.z));
        
		if ((!isObstacle || isReversing) && !isSideCollision) 
        {
			// Gives the sine of the angle to the target: local (3, 0, 4) gives 3 / 5 = 0.6.
			newSteerNormalize = steerVector.x / steerVector.magnitude;
		}

		else if (isSideCollision && !isOnTurn) {
			if (leftCollision) {
				// Adds 0.001 per frame away from a left-side car, or toward the left for a
				// right-side one.
				newSteerNormalize += 0.001f;
			} else {
				newSteerNormalize += -0.001f;
			}
		} else {
            aggressionTurnFactor = 0.2f;

            float velocity = (dt.velo * 2f * 3.6f);
            // Above 0.75 of turnMaxSpeed, 112.5 by default, the dodge steers twice as hard.
            if (velocity > turnMaxSpeed * 0.75f)
            {
                aggressionTurnFactor = 0.4f;
            }

            if (isLeft) {
				// Steers less as speed nears currMaxSpeed - 50: factor 0.4 at speed 150 with limit
				// 250 gives 0.4 * (1 - 150 / 200) = 0.1, negated to dodge left.
				newSteerNormalize = -aggressionTurnFactor*(1f-dt.velo * 2f * 3.6f /(currMaxSpeed - 50f));
            } else {
				newSteerNormalize = aggressionTurnFactor*(1f-dt.velo * 2f * 3.6f /(currMaxSpeed - 50f));
			}
		}


		// If the horizontal distance from track point object is bigger than 2.3 and car is on speed higher than 100, take setting from steerVector.x
		if (horizontalDif > 2.3f && velo > 100f) {
			newSteerNormalize = steerVector.x / steerVector.magnitude;
		}


        if (Global.raceData.trackInfo.track != TrackInfo.Track.Desert)
        {
            // 13.88 velo is about 100 in limit units: below it a point counts as reached within 7,
            // otherwise within 20. Desert keeps the initial 5.
            if (dt.velo < 13.88f)
            {
                distFromPath = 7f;
            }

            else
            {
                distFromPath = 20;
            }
        }

		// A point counts as reached when the car is close and moving faster than 0.02.
		if (steerVector.magnitude <= distFromPath && dt.velo > (1f/50f) ) {

            if (!Global.isCurrTrackReversed) {
                currentPathObj++;
                if(currentPathObj >= path.Length)
                {
                    // The forward lap restarts at index 2, the same restart Init uses.
                    currentPathObj = 2;
                }
            } else {
                currentPathObj--;
                if (currentPathObj == 0) {
                        currentPathObj = path.Length - 1;
                        // Records the wrap so the speed segment can also advance once the index is
                        // back above the current segment's end value.
                        pathObjReset = true;
                }
            }

            if (!Global.isCurrTrackReversed) {
                // Moves to the next triple once the index passes the current segment's end; after
                // the last triple, Length / 3 + 1 wraps to 1, so 14 triples wrap at 15.
                if (currentPathObj > speedLimitsArray[(1 + 3 * (currLimitIndex - 1))])
                {
                    currLimitIndex++;
                    if (currLimitIndex == ((speedLimitsArray.Length / 3) + 1))
                    {
                        currLimitIndex = 1;
                    }
                }
            } else if (currentPathObj < speedLimitsArray[(1 + 3 * (currLimitIndex - 1))]) {
                currLimitIndex++;
                if (currLimitIndex == ((speedLimitsArray.Length / 3) + 1)) {
                    currLimitIndex = 1;
                }
            }

			else if (pathObjReset && currentPathObj > speedLimitsArray[(1+3*(currLimitIndex-1))])
			{
				pathObjReset = false;
				currLimitIndex++;
				if (currLimitIndex == ((speedLimitsArray.Length / 3) + 1))
				{
					currLimitIndex = 1;
				}
			}
        }

		int lim;
		// Scales the segment's speed by skill: 250 * 0.7 gives 175.
		lim = (int)(speedLimitsArray[limitPosIndex+3*(currLimitIndex-1)] * aiSkillModifier);

		if (isSlow)
		{
			// Slow mode replaces the limit with slowSpeed, without the skill scale.
			lim = slowSpeed;
		}

		if (lim != currMaxSpeed) {
			currMaxSpeed = lim;
			setSpeed = currMaxSpeed/2f/3.6f;
			// A lower limit keeps the old velocity cap and brakes down first; a higher one raises
			// the cap at once.
			if (currMaxSpeed < prevMaxSpeed) {
				startBrakes = true;
			} else {
				if (dt) {
					dt.veloLimit = setSpeed;
				}
			}
			prevMaxSpeed = currMaxSpeed;
		}

		if (setSpeed != 0) {
			// Below the target and not braking down, drive at full throttle, unless the turn brake
			// asks for 0.3 throttle and 0.7 brake.
			if (dt.velo <= setSpeed && !startBrakes) {


				if (!isReversing) {

					if (brakeOnTurn)
                    {
						newThrottleVal = 0.3f;
						newBrakeVal = 0.7f;

                        // Turn off brake on turn after 3 seconds, till it reach the turn point
                        if(Global.raceData.trackInfo.track == TrackInfo.Track.Desert)
                        {
                            // On Desert the turn brake is released after 3 seconds by
                            // UnlockThrottle.
                            Invoke("UnlockThrottle", 3.0f);
                        }
					} else {
						newThrottleVal = 1;
						newBrakeVal = 0;
					}
				}
			} 
				else if (startBrakes)
                {
				if (!isReversing) {
					newThrottleVal = 0;
					newBrakeVal = 0.5f;
				}
				// The lower cap is applied only after the car has slowed to it, which ends the
				// braking.
				if (dt.velo <= setSpeed) {
					if (dt) {
						dt.veloLimit = setSpeed;
					}
					startBrakes = false;
				}
			}

            else if (brakeOnTurn)
            {
                newThrottleVal = 0.3f;
                newBrakeVal = 0.7f;
            }

        }
    }

    /// <summary>
    /// Restores full throttle and clears the turn brake.
    /// </summary>
    void UnlockThrottle()
    {
        newThrottleVal = 1.0f;
        newBrakeVal = 0.0f;
        brakeOnTurn = false;
    }

    /// <summary>
    /// Returns the index of the closest point by squared distance. Desert rebuilds and searches
    /// path, skipping nulls. Other tracks search path_objs, whose indices include pathGroup's own
    /// entry. If no point is found it returns int.MaxValue.
    /// </summary>
    int GetNearestPointIndex() {

		if (path == null || Global.raceData.trackInfo.track == TrackInfo.Track.Desert)
			GetPath ();

		float shortestDistance = Mathf.Infinity;
		GameObject nearestPoint = null;
		int nearestPointIndex = int.MaxValue;

		if (path == null || Global.raceData.trackInfo.track == TrackInfo.Track.Desert) {
			for (int n = 0; n < path.Length; n++) {
				if (path [n] != null) {
					Vector3 diff = path [n].transform.position;
					float curDistance = (diff - transform.position).sqrMagnitude;

					if (curDistance < shortestDistance) {
						nearestPoint = path [n].gameObject;
						shortestDistance = curDistance;
						nearestPointIndex = n;
					}
				}
			}
		} 

		else {
			for (int n = 0; n < path_objs.Length; n++) {
				Vector3 diff = path_objs [n].transform.position;
				float curDistance = (diff - transform.position).sqrMagnitude;

				if (curDistance < shortestDistance) {
					nearestPoint = path_objs [n].gameObject;
					shortestDistance = curDistance;
					nearestPointIndex = n;
				}
			}

		}

		return nearestPointIndex;
	}

}
