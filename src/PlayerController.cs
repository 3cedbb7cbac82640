using EZCameraShake;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reads input every frame, moves the Rigidbody2D directly and routes Fire1 to the left hand and
/// Fire2 to the right hand. With no weapon in the left hand it falls back to the built-in shot.
/// </summary>
public class PlayerController : MonoBehaviour
{
	/*
	 * Afin de rendre plus lisible le script et de permettre au MJ de trouver rapidement les informations il peut y changer des éléments. On utilise des terme clé qui seront visibles dans l'inspecteur.
	 * Les [HideInInspector] permettent de cacher des informations qui ne sont pas supposé être changées par le MJ.
	 * Les [Header] permettent d'indiquer un titre à une liste d'éléments.
	 * Les [Tooltip] permettent d'indiquer une explication lorsque le MJ passe sur l'élément dans l'inspecteur.
	 * Les titres et contenu des Tooltip doivent être rédigés en français (utile si le projet est publié sur itch.io).
	 */
	#region Variables

	#region WeaponsVariables
	[Header ("Equipement Timer Gestion")]
	
	float timeToEquipWeapon = 0;
	public float barCorrection = 7f;
	
	[Header ("CameraShaking")]
	public float magnitude = 2f;
	public float roughness = 5f;
	public float fadeOutTime = 2f;
	
	[Header("sounds of PiouPiou")]
	public AudioClip shotSound;
	
	[Header("précision du tir : plus le nombre est petit, plus c'est précis")]
	public float aberration;
	
	//Physics
	[Header("Physics of PiouPiou")]
	public Color normalColor;
	public Color colorCharged;
	public Animator animator;
	public Rigidbody2D rb2d; //Memorize it because it will be called several times
	public Collider2D col2D;

	//WhereAreMyGun ?
	public GameObject leftHand;
	public GameObject rightHand;


	//Weapons
	[Header("Equiped Weapons")]
	public GameObject weapon1;
	public GameObject weapon2;
	WeaponScript t_weapon1;
	WeaponScript t_weapon2;
	
	//Slider
	public GameObject equipSlider;
	public Slider equipSliderBar;
	

	//Game Object needed
	PlayerStatistic stats;
	#endregion

	/***
	 * 
	 * Voici où nous chargeons l'objet, et déclarons les variables.
	 * Les assignements de variables se font dans l'ordre des appels : Awake, Start, OnEnable
	 */
	#region Logic
	[HideInInspector]
	public bool isShooting;
	public Vector3 movement; //Vector3 is often used only for RigidBody
	[HideInInspector]
	public Vector3 playerPosition;

	/// <summary>
	/// Seconds since the last built-in shot. NormalShoot resets it to zero and it is compared
	/// against stats.nextFire.
	/// </summary>
	float myTime; // Usefull for Fire Methode
	GameObject debug;

	/// <summary>
	/// Start is only called at the start once.
	/// Use it when taking getcomponents and/or using varaible that belongs to the same object.
	/// </summary>
	void Start(){
	
		// Shots are parented under this object, so a scene without the "DebugShot" tag fails in
		// Shoot on its first call.
		debug = GameObject.FindGameObjectWithTag("DebugShot");
		
		rb2d = GetComponent<Rigidbody2D>();
		col2D = GetComponent<Collider2D>();
		animator = GetComponent<Animator>();
		
		stats = GetComponent<PlayerStatistic>();

		animator.SetTrigger("StartAnimation");


		//Guis and sliders
		equipSlider = GameObject.FindGameObjectWithTag("GUI - Equip");
		// The slider is cached before the panel is hidden, because FindGameObjectWithTag does not
		// return inactive objects.
		equipSliderBar = equipSlider.GetComponentInChildren<Slider>();

		equipSliderBar.minValue = 0;
		equipSliderBar.maxValue = 1;
		equipSliderBar.value = timeToEquipWeapon;

		equipSlider.SetActive(false);

		leftHand = GameObject.FindGameObjectWithTag("Weapon1");
		rightHand = GameObject.FindGameObjectWithTag("Weapon2");
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// Use it for input works (mouse, keyboard, etc.)
	/// /// Do not forget Time.deltaTime for FrameRate mackup!
	/// </summary>
	void Update(){

		// Advances even while not firing, so the first press after a pause fires at once if more
		// than nextFire has passed.
		myTime += Time.deltaTime;
		playerPosition = transform.position;
		
		Move();

		//On Fire1
		if (Input.GetButton("Fire1"))
		{
			// The weapon is looked up each frame because weapons are reparented into the hands at
			// runtime.
			t_weapon1 = leftHand.GetComponentInChildren<WeaponScript>();
			if (t_weapon1 == null)
			{
				// Example: with nextFire 0.3, holding Fire1 fires about every 0.3 s, since myTime
				// must exceed it and is reset after each shot.
				if (myTime > stats.nextFire)
				{
					NormalShoot();
				}
			}
			else
			{
				leftHand.GetComponentInChildren<WeaponScript>().UseWeapon();
			}
		}

		
		//On Fire2
		if (Input.GetButton("Fire2"))
		{
			t_weapon2 = rightHand.GetComponentInChildren<WeaponScript>();
			if (t_weapon2 == null)
			{
				
			}
			else
			{
				rightHand.GetComponentInChildren<WeaponScript>().UseWeapon();
			}
		}
	}
	#endregion
	
	#region Shoot && Move
	
	public void NormalShoot(){
		if (Input.GetButton("Fire1"))
		{
			animator.SetTrigger("isShooting");
			Shoot();
			myTime = 0;
		}
	}
	
	public void Shoot(){

		// Only the z component of the raw quaternion is jittered by ±aberration and w is left
		// unchanged. The spread is therefore not in degrees, and the result is not normalised.
		GameObject shot = Instantiate(stats.shots[Random.Range(0, stats.shots.Length)],transform.position,new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z + Random.Range(aberration * -1, aberration), transform.rotation.w));
		// worldPositionStays is false, so the spawn position is read as local to the debug object.
		// It matches the world position only if that object sits at the origin with no rotation or
		// scale.
		shot.transform.SetParent(debug.transform, false);
		
		Effectmanager.instance.Weapon2RandomizeSfx (shotSound);
	}

	/// <summary>
	/// Do not forget Time.fixedDeltaTime for Physics mackup !!!
	/// </summary>
	public void Move() {
		float x = Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");

		// Diagonal input is not normalised, so with raw axis values of 1 the diagonal speed is
		// about 1.41 times stats.speed.
		movement = new Vector2(x, y);
		
		animator.SetFloat("speedx",movement.x);
		animator.SetFloat("speedy",movement.y);

		// Velocity is set rather than added, which overwrites any other velocity every frame,
		// including the recoil set by ReloadingGun.
		rb2d.velocity = movement * stats.speed;
	}
	#endregion
	
	#region CollisionStuff

	public void OnCollisionEnter2D (Collision2D collision)
	{
		//If the player touch an enemy, reduce player's hp with enemy's damages            
		if (collision.collider.CompareTag("Enemy"))
		{
			EnemyV2Script enemyColl = collision.gameObject.GetComponent<EnemyV2Script>();
			
			// While a DashMagicScript child is dashing, the whole hit is ignored, including the
			// hit animation, the shake and the charged-shot release below.
			if (GetComponentInChildren<DashMagicScript>() != null)
			{
				Debug.Log("the player has a DashMagic");
				if (GetComponentInChildren<DashMagicScript>().isDashing)
				{
					return;
				}
				else
				{
					stats.touchedBy = enemyColl.name;
					stats.TakeDamage(enemyColl.damages);
				}
			}
			else
			{
				stats.touchedBy = enemyColl.name;
				stats.TakeDamage(enemyColl.damages);
			}
			
			
			animator.SetTrigger("isHit");
			CameraShaker.Instance.ShakeOnce(3f, 2f, 0f, 1f);

			ChargingWeapon chargingWeapon = GetComponentInChildren<ChargingWeapon>();

			if (chargingWeapon != null)
			{
				if (chargingWeapon.isCharging)
				{
					// Being hit releases a charge that is in progress at the size it has reached
					// so far.
					chargingWeapon.Shoot(chargingWeapon.sizeCharge.x);
					
				}
			}
		}
	}

	///Gestion de la prise d'arme
	///
	public void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.tag=="Weapon")
		{
			// Any object tagged "Weapon" must carry a WeaponScript, otherwise this line throws.
			if(!collision.GetComponent<WeaponScript>().isEquiped)
			{
				equipSlider.SetActive(true);

				// Reuses playerPosition as a scratch value raised by barCorrection. UnEquipWeapon
				// later drops the weapon at this raised point if the swap completes this frame.
				playerPosition = new Vector3(transform.position.x, transform.position.y + barCorrection, transform.position.z);
				equipSlider.transform.position = Camera.main.WorldToScreenPoint(playerPosition);
				equipSliderBar.value = timeToEquipWeapon;
				
				
				//Prise de l'Arme de Gauche
				//Vérification si nous avons déjà une arme dans la main gauche
				if (Input.GetButton("Take Left Weapon"))
				{
					if (weapon1 != null)
					{
						
						//Attente de prise de l'arme
						timeToEquipWeapon += Time.deltaTime *1;
						// GetButtonUp cannot be true while GetButton is held in the same frame, so
						// only a press of the other hand's button cancels here.
						if (Input.GetButtonUp("Take Left Weapon") || Input.GetButtonDown("Take Right Weapon"))
						{
							timeToEquipWeapon = 0f;
							equipSliderBar.value = timeToEquipWeapon;
							equipSlider.SetActive(false);
						}
						// The timer only grows while a hand button is held, so a pickup needs more
						// than one second of continuous holding.
						if (timeToEquipWeapon > 1)
						{
							//Pose l'arme dans la main
							UnEquipWeapon(weapon1);
							
							//On remet le timer à zéro pour une future prise d'arme
							timeToEquipWeapon = 0f;
							equipSliderBar.value = timeToEquipWeapon;
							equipSlider.SetActive(false);

							EquipWeapon1(collision);

						}
					}
					else
					{
						//Attente de prise de l'arme
						timeToEquipWeapon += Time.deltaTime *1;
						if (Input.GetButtonUp("Take Left Weapon") || Input.GetButtonDown("Take Right Weapon"))
						{
							timeToEquipWeapon = 0f;
							equipSliderBar.value = timeToEquipWeapon;
						}
						if (timeToEquipWeapon > 1)
						{
							//On remet le timer à zéro pour une future prise d'arme
							timeToEquipWeapon = 0f;
							equipSliderBar.value = timeToEquipWeapon;
							equipSlider.SetActive(false);
							
							EquipWeapon1(collision);
						}
					}
				}


				//Prise de l'Arme de Droite
				//Vérification si nous avons déjà une arme dans la main droite
				if (Input.GetButton("Take Right Weapon"))
				{
					if (weapon2 != null)
					{
						
						//Attente de prise de l'arme
						timeToEquipWeapon += Time.deltaTime *1;
						if (Input.GetButtonUp("Take Right Weapon") || Input.GetButtonDown("Take Left Weapon"))
						{
							timeToEquipWeapon = 0f;
							equipSliderBar.value = timeToEquipWeapon;
							equipSlider.SetActive(false);
						}
						if (timeToEquipWeapon > 1)
						{
							//Pose l'arme dans la main
							UnEquipWeapon(weapon2);
							
							//On remet le timer à zéro pour une future prise d'arme
							timeToEquipWeapon = 0f;
							equipSliderBar.value = timeToEquipWeapon;
							equipSlider.SetActive(false);
							
							EquipWeapon2(collision);
						}
					}
					else
					{
						
						//Attente de prise de l'arme
						timeToEquipWeapon += Time.deltaTime *1;
						if (Input.GetButtonUp("Take Right Weapon") || Input.GetButtonDown("Take Left Weapon"))
						{
							timeToEquipWeapon = 0f;
							equipSliderBar.value = timeToEquipWeapon;
						}
						if (timeToEquipWeapon > 1)
						{
							//On remet le timer à zéro pour une future prise d'arme
							timeToEquipWeapon = 0f;
							equipSliderBar.value = timeToEquipWeapon;
							equipSlider.SetActive(false);
							
							EquipWeapon2(collision);
						}
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// Leaving a weapon's trigger cancels any hold in progress. Progress does not carry over
	/// between weapons.
	/// </summary>
	public void OnTriggerExit2D(Collider2D other)
	{
		
		if(other.tag == "Weapon")
		{
			equipSlider.SetActive(false);
			timeToEquipWeapon = 0f;
		}
	}
	
	//Fonction de prise de l'arme dans la main gauche
	public void EquipWeapon1(Collider2D collision)
	{
		weapon1 = collision.gameObject;
		
		//On place l'arme dans la main
		weapon1.transform.SetParent(leftHand.transform,false);
		// The position is forced to the hand's world position because SetParent with false keeps
		// the weapon's old local offset.
		weapon1.transform.position = leftHand.transform.position;
		
		//On change sa portée visible
		weapon1.GetComponentInChildren<SpriteRenderer>().sortingLayerName = "foreground_player";
		
		//Changer le TAG évite les double prises d'arme par le personnage
		weapon1.tag = "Weapon - Equipped";
		
		//Gestion des input
		weapon1.GetComponent<WeaponScript>().input = "Fire1";
		
		//Objct function
		weapon1.GetComponent<WeaponScript>().PickUpWeapon();
		
	}
	
	//Fonction de prise de l'arme dans la main droite
	public void EquipWeapon2(Collider2D collision)
	{
		weapon2 = collision.gameObject;
		
		//On place l'arme dans la main
		weapon2.transform.SetParent(rightHand.transform,false);
		weapon2.transform.position = rightHand.transform.position;
		
		//On change sa portée visible
		weapon2.GetComponentInChildren<SpriteRenderer>().sortingLayerName = "background_player";
		
		//Changer le TAG évite les double prises d'arme par le personnage
		weapon2.tag = "Weapon - Equipped";

		//Gestion des input
		weapon2.GetComponent<WeaponScript>().input = "Fire2";
		
		//Objct function
		weapon2.GetComponent<WeaponScript>().PickUpWeapon();


	}
	
	//Fonction qui permet d'enlever l'arme de la main du personnage
	//Etape 1 : On enlève l'arme de la main
	//Etape 2 : On lui donne la position du joueur
	//Etape 3 : On la tag à nouveau afin de la ramasser
	//Etape 4 : On appelle l'objet pour la fonction Synchro
	public void UnEquipWeapon(GameObject weapon)
	{
		// The weapon leaves the hand for the scene's root, so it stays where it is dropped.
		weapon.transform.SetParent(null, false);
		// Uses the last cached playerPosition, which may be the raised slider point set in
		// OnTriggerStay2D.
		weapon.transform.position = playerPosition;
		weapon.tag = "Weapon";
		weapon.GetComponent<WeaponScript>().UnEquipWeapon();
	}
	
	#endregion

	#endregion
}
