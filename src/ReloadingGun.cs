using System.Collections;
using System.Collections.Generic;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gun that fires from every spawn point at once and reloads after numberOfShoots volleys, with
/// an on-screen reload bar.
/// </summary>
public class ReloadingGun : WeaponScript
{
        
    [Header("Shot info")]
    //L'objet que l'on tire
    public GameObject shot;
        
    //Liste des points de spwans ou le shot doit apparaître
    public List<Transform> spawnPoints;

    public Slider reloadSlider;
    public GameObject reloadSliderBar;
    
    //Nombre de tirs
    public int numberOfShoots;
    //Une fois le magasin vide
    int resteDeTirs;
    
    //Recul de l'arme
    public int recoil = 15;

    public float barCorrection = 7f;
    
    //Cooldown caché à l'utilisateur pour gérer la désinformation
    private float hiddenCoolDown = .2f;
    //Timer caché à l'utilisateur pour gérer la désinformation
    private float hiddenMyTime = 0;
    
    //vecteur3 de correction pour le suivit de la coolDown bar
    Vector3 correctPosition;

    //Son de rechargement
    public AudioClip reloadSound;

    public override void Start(){
        base.Start();

        // Spawn points found on children are added to any assigned in the inspector, so a point
        // listed in both places fires twice.
        SpawnSelector[] spawns = GetComponentsInChildren<SpawnSelector>();
        foreach (SpawnSelector point in spawns)
        {
	        spawnPoints.Add(point.GetTransform());
        }
        
        //Init number of shots
        resteDeTirs = numberOfShoots;
    }

    public override void PickUpWeapon()
    {
	    base.PickUpWeapon();
	    Debug.Log(transform.parent.tag);

	    // The reload bar is chosen by the tag of the hand the weapon was parented into. Outside
	    // both hands, reloadSliderBar stays null and the GetComponentInChildren call below fails.
	    if (transform.parent.tag == "Weapon1")
	    {
		    if (reloadSliderBar != null)
		    {
			    reloadSliderBar = null;
		    }
		    
		    reloadSliderBar = GameObject.FindGameObjectWithTag("GUI - Reload1");	    }

	    if (transform.parent.tag == "Weapon2")
	    {
		    if (reloadSliderBar != null)
		    {
			    reloadSliderBar = null;
		    }
		    
		    reloadSliderBar = GameObject.FindGameObjectWithTag("GUI - Reload2");	    }

	    
	    reloadSlider = reloadSliderBar.GetComponentInChildren<Slider>();
	    
	    reloadSlider.minValue = 0;
	    reloadSlider.maxValue = coolDown;
	    reloadSlider.value = myTime;

	    reloadSliderBar.SetActive(false);
	    // A reload cut short by a drop shows its bar again.
	    if(myTime <= coolDown){
		    StartCoroutine("Reload");
	    }
    }
    
    public override void UnEquipWeapon()
    {
	    base.UnEquipWeapon();
	    
	    // Reactivated and moved off-screen instead of left hidden, so the next pickup can still
	    // find it with FindGameObjectWithTag.
	    reloadSliderBar.SetActive(true);

	    Vector3 offScreen = new Vector3(-50, -50, 0);
	   
	    reloadSliderBar.transform.position = Camera.main.WorldToScreenPoint(offScreen);
	    
	    reloadSlider = null;
	    reloadSliderBar = null;
    }

    public override void Update(){
	    base.Update();
	    
	    //Permet d'incrémenter la valeur timer cachée à l'utilisateur pour rétablir le bon fonctionnement du cooldown
	    if(hiddenMyTime <= hiddenCoolDown){
		    hiddenMyTime += Time.deltaTime*1;
	    }

    }

    // Equivalent au NormalShoot Fonction disséminée dans preque tous les scripts d'armes
    public override void UseWeapon(){
	    
	    if(myTime > coolDown && resteDeTirs >0){
		    
		    //Incrémentation du cooldown caché si il est trop bas
		    if(hiddenMyTime >= hiddenCoolDown){
			    
			    //Décroissance du nombre de tirs
			    resteDeTirs--;

			    animator.SetTrigger(animationName);
			    
			    //Le son du tir
			    Effectmanager.instance.PlaySingle (weaponSound);
         		
			    CameraShaker.Instance.ShakeOnce(magnitude, roughness, 0f, fadeOutTime);
			    StartCoroutine("Recoil");
         		
			    foreach (Transform spawn in spawnPoints)
			    {
				    Shoot(spawn);
				    //On remet le cooldown caché a zéro pour récupérer un timer pour le recoil par exemple
				    hiddenMyTime = 0;
			    }
			    // An empty magazine resets myTime, so the next volley waits for the full coolDown
			    // while the Reload coroutine fills the bar.
			    if(resteDeTirs <= 0){
				    myTime = 0;
				    PlayEffects();
				    resteDeTirs = numberOfShoots;
				    StartCoroutine("ReloadSound");
				    StartCoroutine("Reload");
			    }
		    }
	    }
    }

    //La fonction qui permet de préparer le shoot avant d'être appellée dans le foreach shot
    public virtual void Shoot(Transform spawn){

	    GameObject myshot = Instantiate(shot, spawn.position, spawn.rotation);

	    myshot.GetComponent<GraineShotScript>().damage = damage;
	    // The integer-free Random.Range gives each shot a speed within ±2 of weaponSpeed.
	    myshot.GetComponent<GraineShotScript>().speed = Random.Range(weaponSpeed - 2,weaponSpeed + 2);
    }
    
    //Coroutine qui permet de faire une pause avant de réallouer un Shot - Boucle pour récupérer le cooldown avant la remise en marche
    public IEnumerator Reload(){
	    reloadSliderBar.SetActive(true);

	    // This relies on the base class advancing myTime. The loop ends once it passes coolDown.
	    while(myTime <= coolDown){
		    
		    correctPosition = new Vector3(transform.position.x, transform.position.y+barCorrection, transform.position.z);
		    reloadSliderBar.transform.position = Camera.main.WorldToScreenPoint(correctPosition);
		    
		    reloadSlider.value = myTime;
		    yield return new WaitForEndOfFrame();
	    }

	    reloadSliderBar.SetActive(false);

    }
    
    //Coroutine qui permet de faire un ReloadSound entre deux chargements
    public IEnumerator ReloadSound(){
	    int i = 0;
        	
	    // The condition uses <=, so the reload sound plays numberOfShoots + 1 times at 0.5 s
	    // spacing.
	    while(i <= numberOfShoots){
		    //Le son de rechargement
		    Effectmanager.instance.PlaySingle(reloadSound);
		    i++;
		    yield return new WaitForSeconds(.5f);
	    }
    }

    //Coroutine permettant de faire un recul à l'impulsion du tir
    public IEnumerator Recoil(){
	    //On compare le point origine et le point balle
	    Vector3 delta = spawnPoints[0].transform.position - transform.position;
	    float recoilTime = 0;
	    int t_recoil = recoil;
	    //Animation du recul
	    while(recoilTime < .3)
		    //On place la vélocity du personnage à l'inverse du headpoint pour simuler le recul
		    //On crée un temps de recul
		    //On incrémente la décroissance by force du recul (sa vitesse décroît avec le temps)
		    //Sécurité contre les vitesses négatives
	    {
		    recoilTime += Time.deltaTime;
		    // The push is applied to the root Rigidbody2D, which is the player once the gun is
		    // equipped. The player's Move overwrites this velocity each frame.
		    transform.root.GetComponent<Rigidbody2D>().velocity = new Vector2(delta.x*-t_recoil, delta.y*-t_recoil);
		    
		    // The force drops by 1 per frame. With recoil 15 it reaches zero after 15 frames, even
		    // if 0.3 s has not yet passed.
		    t_recoil--;
		    
		    if(t_recoil<= 0){
			    t_recoil = 0;
		    }
		    yield return new WaitForEndOfFrame();
	    }
	    //On ramène la vélocité du personnage à zéro pour qu'il arrête la de reculer quoiqu'il advienne
	    transform.root.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	    //Sécurité mise à zéro du temps de recul
	    recoilTime = 0;
	    yield return new WaitForSeconds(coolDown);
    }
}
