using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the player's stats and applies damage, shield, healing and the hit flashes. It ends the
/// game when health reaches zero.
/// </summary>
public class PlayerStatistic : MonoBehaviour
{
	#region Variables
	
	//Pour rendre plus clair ce que contient le contenu variable, l'utilisation de header permet d'éviter les confusions
	[Header(
		"Ce script s'occupe de :" +
		"Des stats du joueurs et de leur gestion au cours de la partie" +
		"Et des flashs d'invulnérabilités et l'apparition de l'effet sanguin")]
	[Header("Caractéristiques")]
	public string newName;
	public string newTag;
	[Header("Statistiques")]
	public int lvl;
	//Hp pour health point = vie du personnage
	public int hp;
	public int currentHp;
	//Shield est le bouclier du personnage appel aux évènements de GameScore
	public int shield;
	public int currentShield;
	//Le vitesse du personnage est sa vitesse de base mais elle ne bouge pas trop
	public int speed;
	//La force du personnage appelle les évènements de GameScore (exp, destroy by etc.)
	public int strenght;
	//L'intelligence appelle les évènements de GameScore (exp, destroy by etc.)
	public int intelligence;
	//Les dégâts sont les dégâts de base et appellent les évènements de GameScore (exp, destroy by etc.)
	public int damage;
	//La chance appelle les évènements de GameScore (exp, destroy by etc.) et appelle des fonctions comme "Heal" ou "Dash"
	public int luck;
	[HideInInspector]
	public int t_Luck;
	//ChargeSpeed est utilisée par le joueur pour calculer son tir chargé
	public float chargeSpeed;
	//nextFire est utilisée par le joueur pour permettre la prochaine prise en charge d'un tir
	public float nextFire;
	//le tableau de tir permettra au futurs joueurs d'avoir des tirs différents
	public GameObject[] shots;

	[Header("Explosion de mort")]
	public GameObject playerExplosion;
	
	//ClairVoyance est le bonus joueur
	[Header("Bonus")]
	public int clairvoyanceLvl;
	//Barres
	Slider healthSlider;
	Slider shieldSlider;
	bool shieldIsActive;

	public int numberOfFlashes = 5;
	public float flashDuration = 0.03f;
	public bool canBeHit = true;

	[Header("Gestion des Hits et des frames d'invulnérabilités")]
	public Color flashColor;
	public Color regularColor;
	Shader shaderGUItext;
	Shader shaderSpritesDefault;
	 SpriteRenderer[] sprites;

	public GameObject effetSanguin;
	public string touchedBy;
	
	[Header("Effet en cas de vie très basse !")]
	public AudioClip lowLifeEffect;
	
	#endregion

	#region Logic
	
	//Transform position du joueur
	public static Transform playerPosition;
	/*
	 * Start est appelé une fois lors du l'instanciation du joueur
	 * Les assignements de variables classiques se font dans l'ordre des appels : Awake, Start, OnEnable.
	 * On appelle ici une liste de fonction directement pour configurer le joueur (notamment les barres)
	 */
	void Start(){
		GetSlidersBar();
			
		//Shaders managment
		sprites = GetComponentsInChildren<SpriteRenderer>();
		shaderGUItext = Shader.Find("GUI/Text Shader");
		shaderSpritesDefault = Shader.Find("Lightweight Render Pipeline/2D/Sprite-Lit-Default");
		effetSanguin = GameObject.FindGameObjectWithTag("GUI - LifeManager");
		effetSanguin.SetActive(false);
	}

	//On récupère les sliders en début de jeu
	#region StatsManagment
	
	public void GetSlidersBar(){
		// Both bars are found by tag at startup, and the maximum values are taken from hp and
		// shield as they are at that moment.
		healthSlider = GameObject.FindGameObjectWithTag("GUI - HealthBar").GetComponentInChildren<Slider>();
		shieldSlider = GameObject.FindGameObjectWithTag("GUI - ShieldBar").GetComponentInChildren<Slider>();

		healthSlider.minValue = 0;
		healthSlider.maxValue = hp;
		shieldSlider.minValue = 0;
		shieldSlider.maxValue = shield;

		UpdateSliders();
	}

	//Fonction de rafraichissement des sliders
	public void UpdateSliders(){
		healthSlider.value = currentHp;
		shieldSlider.value = currentShield;
	}

	//Mise à jour des statistiques liées aux dégâts pris par le joueur
	//Visuel : petite animation à la prise d'un coup, freeze du joueur, slider update, shader de blanc pendant les frames d'invul
	//Le script joueur met en animation d'hit
	public void TakeDamage(int enemyDamage){
		// While any shield remains, it absorbs the entire hit and health is untouched. The
		// invulnerability window is also ignored.
		if(currentShield>0){
			TakeShieldDamage(enemyDamage);
		}
		else if (canBeHit){
			//Charge de pv du joueur
			//Sécurité si le joueur est au plus bas de sa vie, il ne peut pas mourir
			int quartHp = hp/4;
			
			//Si les dégâts infligés sont supérieur à la vie du joueur
			if(enemyDamage >= currentHp && currentHp > quartHp){
				//On inflige des dégâts de 1
				int reducedDamage = currentHp-1;
				FloatingTextController.CreateFloatingBubble(Color.yellow, "Fichtre !", this.transform);
				healthSlider.GetComponentInParent<Animator>().SetTrigger("Hit");
				currentHp -= reducedDamage;
			}
			//Sinon on inflige les dégâts normaux
			else{
				//Sinon si le joueur est à la moitié de sa vie, il ne peut mourir que par la fatalité
				currentHp -= enemyDamage;
				FloatingTextController.CreateFloatingBubble(Color.yellow, "Piou !", this.transform);
				healthSlider.GetComponentInParent<Animator>().SetTrigger("Hit");
			}
			
			//Durable player's life and update
			canBeHit = false;
			StartCoroutine("Flashes");
			UpdateHealth();
			LifeEffects();
			//Kill the player if its hp under 0
			if(currentHp <= 0){
				currentHp = 0;
				
				//Récupération du script
				GameController gmCtrl = FindObjectOfType<GameController>();
				//fonction deathBy récupère le nom de l'ennemi en collision avec le joueur
				gmCtrl.deathBy = touchedBy;
				//Appel des fonctions de fin de partie
				gmCtrl.GameOver();
				
				//Explosion à la mort
				Instantiate(playerExplosion, transform.position, transform.rotation);
				
				//Fonction de mort du joueur
				GameOver();
			}
		}
		
	}
	
	
	
	//Mise à jour des statistiques liées au regen de Hp du joueur
	public void RegenHp(int life){
		// The overflow above hp is clipped in UpdateHealth.
		currentHp += life;
		FloatingTextController.CreateFloatingBubble(Color.magenta, "De la vie !", this.transform);
		UpdateHealth();
	}


	//On applique les effets sanguins à chaque mise à jour des pv du joueur
	public void LifeEffects(){
		// Each threshold is checked on its own. Example with hp 100: 50 or below shows the
		// overlay, 25 or below sets speed 2 and plays the low-life sound, and 10 or below sets
		// speed 3.
		if(currentHp > hp/2 && effetSanguin.activeSelf == true){
			effetSanguin.SetActive(false);
		}
		if(currentHp <= hp/2 && effetSanguin.activeSelf == false){
			effetSanguin.SetActive(true);
		}	
		if(currentHp <= hp/4)
		{
			// The speed is never set back to a lower value here, so it stays at the higher value
			// after healing.
			effetSanguin.GetComponent<Animator>().speed = 2;
			Effectmanager.instance.RandomizeSfx (lowLifeEffect);

		}
		if(currentHp <= hp/10)
		{
			effetSanguin.GetComponent<Animator>().speed = 3;
		}
	}
	
	
	//En cas de récupération de vie à partir de 50%
	public void ActivateLifeManager(){
		effetSanguin.SetActive(true);
	}
	#endregion
	//Mise à jour des statistiques liées aux dégâts pris par le bouclier du joueur
	public void TakeShieldDamage(int newShieldDamage){
		
		//Visuels et statistiques
		FloatingTextController.CreateFloatingText(Color.blue, newShieldDamage.ToString(),this.transform);
		shieldSlider.GetComponentInParent<Animator>().SetTrigger("Hit");
		
		//Challange de l'ennemi
		currentShield -= newShieldDamage;
		//Empeche le shield de négatif
		currentShield = Mathf.Clamp(currentShield,0,shield);
		UpdateShield();
	}
	
	
	//Mise à jour de la barre de pv
	//Cette fonction gère l'écrêtage des stats dès qu'un objet est à mettre à jour
	public void UpdateHealth(){
		LifeEffects();
		if(currentHp>hp){
			currentHp = hp;
		}
		healthSlider.value = currentHp;
		healthSlider.maxValue = hp;
	}
	
	//Mise à jour de la barre de shield
	//Cette fonction gère l'écrêtage des stats dès qu'un objet est à mettre à jour
	public void UpdateShield(){
		shieldSlider.maxValue = shield;
		shieldSlider.value = currentShield;
		//Sert à récupérér la valeur max du bouclier augmentée par la suite
		shield = Mathf.Max(shield, currentShield);
		
		if(currentShield>shield){
			currentShield=shield;
		}
		if(currentShield > 0){
			shieldIsActive = true;
		}
		if(currentShield <= 0){
			shieldIsActive = false;
		}
	}

	//Mise à jour des bonus de clairvoyance
	public void Clairvoyance(int lvl){
		clairvoyanceLvl += lvl;

	}

	//Normal shoot refresh, can be made simpler, it's here for UI...
	public void NormalShoot(){
		// Levels outside 1 to 4 leave nextFire unchanged.
		switch(lvl){
			case 1:
				nextFire = 0.4f;
				break;
			case 2:
				nextFire = 0.3f;
				break;
			case 3:
				nextFire = 0.2f;
				break;
			case 4:
				nextFire = 0.1f;
				break;
		}
	}
	
	//Charged shoot refresh, can be made simpler, it's here for UI...
	public void ChargedShoot(){
		// Levels outside 1 to 5 leave chargeSpeed unchanged.
		switch(lvl){
			case 1:
				//ChargeSpeed
				chargeSpeed = 1;
				break;
			case 2:
				//ChargeSpeed
				chargeSpeed = 1.5f;
				break;
			case 3:
				//ChargeSpeed
				chargeSpeed = 2;
				break;
			case 4:
				//ChargeSpeed
				chargeSpeed = 2.5f;
				break;
			case 5:
				//ChargeSpeed
				chargeSpeed = 3;
				break;
		}
	}

	//Fonction appelée à la fin de la partie
	public void GameOver(){
		Destroy(gameObject);
	}
	#region Invul
	IEnumerator Flashes(){
		
		int flashCount = 0;

		// The condition uses <=, so numberOfFlashes 5 gives 6 flash cycles. At 0.03 s per half
		// cycle that is about 0.36 s of invulnerability.
		while(flashCount <= numberOfFlashes){
			whiteSprite();
			yield return new WaitForSeconds(flashDuration);
			NormalSprite();
			yield return new WaitForSeconds(flashDuration);
			flashCount++;
		}
		canBeHit = true;
		
	}

	public void whiteSprite(){
		foreach (SpriteRenderer s in sprites)
		{
			// Reading .material creates a copy of the material per renderer, so the shader swap
			// affects only this player.
			s.material.shader = shaderGUItext;
			s.color = flashColor;
		}
	}

	public void NormalSprite(){
		foreach (SpriteRenderer s in sprites)
		{
			s.material.shader = shaderSpritesDefault;
			s.color = regularColor;
		}
	}

	#endregion
	void Update(){

		// A new luck roll from 0 to 99 is drawn every frame.
		t_Luck = Random.Range(0, 100);

		playerPosition = transform;
	}
	
	#endregion
}
