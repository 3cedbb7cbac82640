using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// A punch that flies out, reverses after myTime seconds and destroys itself on the next reversal.
/// </summary>
public class PunchScript : GraineShotScript {
	
	[Header("Le temps que le poing a avant de revenir vers le personnage")]
	public float myTime;
	
	//Gestion du rebound par le timer
	float timer;
	
	// How many times the fist has turned back.
	int turns = 0;
	
	public override void Start(){
		base.Start();
		
	}

	//On juge de ce que l'objet touche 
	public override void OnCollisionEnter2D(Collision2D other) {
		if (canHit)
		{
			//Condition pour ne pas toucher le joueur
			if (other.gameObject.tag == "Player" && tag == "FriendShot")
			{
				return;
			}
			
			//Condition pour toucher les ennemis
			if (other.gameObject.tag == "Enemy")
			{
				// Hitting an enemy sets that enemy's canHit flag and, on a MeteorEnemy, marks it
				// as hit by the player.
				other.gameObject.GetComponent<EnemyV2Script>().canHit = true;
				
				if(other.gameObject.GetComponent<MeteorEnemy>()!= null){
					other.gameObject.GetComponent<MeteorEnemy>().wasHitByPlayer = true;
				}
				
				//Désactivation du hit avant que l'objet soit détruit
				canHit = false;

				DestroyShot();
			}
		}
	}


	//On met à jour la velocité du punch
	public virtual void Update(){

		//Incrémentation du temps
		timer += Time.deltaTime * 1;
		
		//Condition d'invertion du shot arrivé à la fin du cooldown
		if(timer >= myTime){
			
			//Rotation et Direction
			rb.velocity = rb.velocity * -1;
			
			//Remise à zéro du temps
			timer = 0;
			
			//Bulletime dans le retour du punch
			StartCoroutine("Rapetisse");
			
			turns++;
			//On détruit le punch si il a fait son aller retour
			if(turns>1){
				Destroy(gameObject);
			}
		}
	}

}
