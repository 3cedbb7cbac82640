using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy that fires timed bursts from every shot spawn, can wander between random viewport points
/// and can rotate.
/// </summary>
public class CatEnemyScript : EnemyV2Script
{

    //Variables de tir -------------------------------------------------------------------------------------------------
    [Header("Gestion du tir ennemi")]
    [HideInInspector]
    public float myTime = 0f;
    public Transform[] shotSpawns;          //Position de spawn du tir 
    [Space(10)]
    public List<GameObject> cloneShots = new List<GameObject>();

    public float fireRate;                //Cadence de tir en seconde du joueur
    float shootDuration;
    public float nextFire; //Suit l'évolution du temps dans le temps
    public float shootingTime; //Temps de tir !
    bool canShoot;

    [Header("Caractéristiques du tir")]
    public GameObject shot;                 //le GameObject du tir
    public float shotSpeed;                 //la vitesse de propagation du tir
    public AudioClip shotSound;

    private bool canMove = true;
    [Header("Gestion des mouvements")]
    public Vector2 rotateSpeed;

    public bool isHommingPlayer = false;

    public bool isRandomTarget = false;
    public bool isSpecialMonster = false;
    //si le monstre a atteint le point désigné, j'en recree un nouveau !
    Transform target;

    public bool hasReachPoint;

    public bool isStoppingEvent = false;
    public bool rotate;

    [Header("CameraShaking")]

    public float Magnitude = 2;
    public float Roughness = 10;
    public float FadeOutTime = 5;

    Vector3 randomPosition;

    public override void Start()
    {
        base.Start();
        // Every burst lasts as long as the first one.
        shootDuration = shootingTime;
    }


    /// <summary>
    /// Once its collider covers the target point, a new point is chosen. Until then, the current
    /// velocity is left unchanged.
    /// </summary>
    public void ReachRandomPoint()
    {

        //si l'enemy atteint le point alors
        if (this.GetComponent<Collider2D>().OverlapPoint(randomPosition))
        {
            hasReachPoint = true;
            randomPosition = Vector2.zero;
            rb2d.velocity = Vector2.zero;
            GoToARandomPoint();

        }
        //sinon, je continue à me diriger jusqu'au point voulu, que je n'atteins pas encore.



    }



    public void GoToARandomPoint()
    {
         hasReachPoint = false;
        // A z of 50 is the distance from the camera. x and y in 0 to 1 keep the point inside the
        // view.
        Vector3 screenPosition = new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 50);
        randomPosition = Camera.main.ViewportToWorldPoint(screenPosition);
        Vector3 moveDirection = randomPosition - transform.position;
        // Normalized, so the speed is always speed.x whatever the distance. For example, speed.x 3
        // gives 3 units per second.
        rb2d.velocity = (Vector3.Normalize(moveDirection) * speed.x);




    }



    public void GestionDuTemps() {
        // on additionne à time s'incrementer de deltüTime, a chaque frame quie se lance
        myTime += Time.deltaTime;
        // Firing opens once myTime passes nextFire. Shoot resets myTime when the burst ends.
        if (myTime > nextFire) {
            canShoot = true;
        }
    }

    public void Movement() {
        if (!canMove)
        {
            rb2d.velocity = new Vector2(0, 0);
        }

            if (isRandomTarget)
            {
                 ReachRandomPoint();
               
            }

            if (isHommingPlayer)
            {
                FollowThePlayer();
            }

            if(rotate)
            {
                // A kinematic body turns its transform by rotateSpeed.x × rotateSpeed.y degrees
                // per second. A dynamic one uses rotateSpeed.x as its angular velocity.
                if(rb2d.isKinematic)
                {
                    transform.Rotate(Vector3.back * Time.deltaTime * rotateSpeed.x * rotateSpeed.y);
                }
                else
                {
                    rb2d.angularVelocity = rotateSpeed.x;
                }
            }



    }

    public void FollowThePlayer()
    {

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        target = player.transform;
        Vector2 targetAxis = (Vector2)target.position - rb2d.position;
            targetAxis.Normalize();
            // The sign of the cross product's z tells which side the player is on, so the angular
            // velocity turns the enemy toward it.
            float rotateAmount = Vector3.Cross(targetAxis, transform.up).z;

            rb2d.angularVelocity = -rotateAmount * rotateSpeed.x;
            // Moves along the facing, scaled per axis by speed.
            rb2d.velocity = (Vector2)transform.up* speed;

    }




    public void Shoot()
    {


        if (canShoot)
        {

            // Counts down the burst. When it runs out, firing stops and the wait for nextFire
            // starts again.
            shootingTime -= Time.deltaTime;

            if (shootingTime <= 0)
            {

                canShoot = false;
                myTime = 0;

                shootingTime = shootDuration;

            }


            // Every spawn fires on every physics step of the burst. For example, 2 spawns at 50
            // steps per second give 100 shots per second.
            foreach (Transform shotSpawn in shotSpawns)
            {
               
                Effectmanager.instance.RandomizeSfx(shotSound);

                GameObject cloneShot = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
                cloneShot.name = "ShotClone";
                cloneShot.tag = "Shot"; // On le targer en tant que tir, pour ensuite le "désigner" comme cible à atteindre pour les ennemis lorsque "seekNearestTarget = true;"
                cloneShots.Add(cloneShot);


            }
        }
    }

  
    /// <summary>
    /// Timing, shooting and movement all run in FixedUpdate, so Time.deltaTime here is the fixed
    /// step.
    /// </summary>
    public void FixedUpdate()
    {

        GestionDuTemps();
        Shoot();
        Movement();

    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(randomPosition, 0.25f);
    }

}
