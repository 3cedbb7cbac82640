/*
 * Measures the camera's visible area in world units at this object's depth and scales the
 * BoxCollider2D to that area plus a margin. It publishes the first measurement in static fields
 * and picks a spawn point just outside one randomly chosen screen edge. Update watches the
 * screen's pixel size and measures again whenever it changes.
 */
using UnityEngine;

public class BoundarySizeByScreen : MonoBehaviour
{
    private Vector2 boundarySize;
    private Vector2 screenSize;

    public float screenSizeX;
    public float screenSizeY;

    private BoxCollider2D bc2D;

    private float startScreenSizeX;
    private float startScreenSizeY;

    private float currentScreenSizeX;
    private float currentScreenSizeY;

    public static Vector2 boundarySizeByScreen;
    public static Vector2 trueScreenSize;


    [Header("Valeurs de spawn des adversaire aléatoires")]
    public int zSpawnValue;
    public Vector3 spawnValues;
    public Vector3 randomSpawn;

    public Vector3 spawnPositionLeft;
    public Vector3 spawnPositionRight;
    public Vector3 spawnPositionUp;
    public Vector3 spawnPositionDown;



    public void GetCameraSize()
    {
        // The z gap between this object and the main camera is used as the viewport depth, so the
        // borders are measured in the plane of this object.
        float zDistCam = (this.transform.position - Camera.main.transform.position).z;
        float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, zDistCam)).x; //Get Right border position
        Debug.Log("Rightborder is " + rightBorder);
        float topBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, zDistCam)).y;
        this.bc2D = this.GetComponent<BoxCollider2D>();
        // Doubling treats each border as half the visible size, which holds when the camera is
        // centered on 0. The extra 8 units put 4 beyond each edge, so a right border of 10 gives a
        // boundary 28 wide.
        screenSizeX = rightBorder * 2 + 8;
        screenSizeY = topBorder * 2 + 8;
        this.boundarySize = new Vector2(screenSizeX, screenSizeY);
        this.screenSize = new Vector2(rightBorder * 2, topBorder * 2);
        // The size is applied through localScale, so the collider's world size equals boundarySize
        // when its own box size is 1.
        this.bc2D.transform.localScale = this.boundarySize;

        // Height goes into the X field and width into the Y field. Update fills its current pair
        // in the same order, so the comparison still matches.
        startScreenSizeX = Screen.height;
        startScreenSizeY = Screen.width;
    }

    public void Start()
    {
        GetCameraSize();
        // These statics are shared by every instance and are assigned only here, from the first
        // measurement.
        boundarySizeByScreen = boundarySize;
        trueScreenSize = screenSize;
        Debug.Log("BoundarySizeByScreen is " + boundarySizeByScreen);
        Debug.Log("ScreenSize in pixel is " + trueScreenSize);
        // This must run before UpdateRandomSpawnValues, which reads spawnValues.
        UpdateSpawnValues();
        UpdateRandomSpawnValues();
    }

    public void UpdateSpawnValues()
    {
        spawnValues.z = (this.transform.position - Camera.main.transform.position).z;
        // spawnValues.x and spawnValues.y hold the right and top border coordinates at this
        // object's depth.
        spawnValues.x = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, spawnValues.z)).x; //Get Right border position
        spawnValues.y = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, spawnValues.z)).y;
    }

    public void UpdateRandomSpawnValues()
    {
        // The integer overload excludes the upper bound, so the result is 1 to 4 and each edge is
        // equally likely.
        int random1to4 = Random.Range(1, 5);
        if (random1to4 == 1)
        {
            // The point lies 5 units beyond the right edge, at a random height within the visible
            // range. The other three cases mirror this for the left, top and bottom edges.
            spawnPositionRight = new Vector3(spawnValues.x + 5, Random.Range(-spawnValues.y, spawnValues.y), spawnValues.z);
            randomSpawn = spawnPositionRight;
        }
        if (random1to4 == 2)
        {
            spawnPositionLeft = new Vector3(-spawnValues.x - 5, Random.Range(-spawnValues.y, spawnValues.y), spawnValues.z);
            randomSpawn = spawnPositionLeft;
        }
        if (random1to4 == 3)
        {
            spawnPositionUp = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y + 5, spawnValues.z);
            randomSpawn = spawnPositionUp;
        }
        if (random1to4 == 4)
        {
            spawnPositionDown = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), -spawnValues.y - 5, spawnValues.z);
            randomSpawn = spawnPositionDown;
        }
    }


    public void Update()
    {
        currentScreenSizeX = Screen.height;
        currentScreenSizeY = Screen.width;

        // GetCameraSize records the new pixel size as the start size, so this branch runs once per
        // resize rather than every frame.
        if ((startScreenSizeX != currentScreenSizeX) || startScreenSizeY != currentScreenSizeY)
        {
            GetCameraSize();
            UpdateSpawnValues();
            Debug.Log("Boundary, Screen, Spawn Values reevaluated");
        }


    }
}
