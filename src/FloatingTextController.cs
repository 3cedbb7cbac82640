using UnityEngine;

/// <summary>
/// Creates popups on the screen canvas from prefabs loaded from Resources. Initialize must run
/// before any Create call.
/// </summary>
public class FloatingTextController : MonoBehaviour
{
    //Prefabs chargés
	static FloatingDamage popupText;
	static FloatingDamage popupScore;
	static FloatingDamage popupMsg;

	//Le canvas auquel il faudra raccrocher les prefabs afin de dissocier le Maximum de l'écran
	static GameObject canvas;

	public static void Initialize(){

		// Looked up by name every time Initialize is called. The prefabs are loaded only once.
		canvas = GameObject.Find("Canvas");
		//Chargement des prefabs
		if (!popupText)
			popupText = Resources.Load<FloatingDamage>("Prefabs/PopDmg");

		if (!popupScore)
			popupScore = Resources.Load<FloatingDamage>("Prefabs/PopScoreMax");

		if (!popupMsg)
			popupMsg = Resources.Load<FloatingDamage>("Prefabs/TakeDamage");
	}

	//Fonctions de création de texte en jeu !
	public static void CreateFloatingText(Color newColor,string text,Transform location){
		
		//Source de la position du texte en jeu
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(RandomizePosition(location.transform.position));
		
		//Création du texte pop
		FloatingDamage instance = Instantiate (popupText);
		//Raccrochage du texte à la canvas
		instance.transform.SetParent (canvas.transform, false);
		//Position du texte en 2D relativement à la camera face au joueur
		instance.transform.position = screenPosition;
		//Changement de texte et update
		instance.SetText(text,newColor);
	}
	
	//Fonctions de création de texte en jeu !
	public static void CreateFloatingScoreMax(Color newColor,string text,Transform location){

		//Source de la position du texte en jeu
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(RandomizePosition(location.transform.position));
		//Création du texte pop
		FloatingDamage instance = Instantiate(popupScore);
		//Raccrochage du texte à la canvas
		instance.transform.SetParent(canvas.transform, false);
		//Position du texte en 2D relativement à la camera face au joueur
		instance.transform.position = screenPosition;
		//Changement de texte et update
		instance.SetText(text,newColor);
	}
	
	//Fonctions de création de texte en jeu !
	public static void CreateFloatingBubble(Color newColor,string text,Transform location){

		//Source de la position du texte en jeu
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(RandomizePosition(location.transform.position));
		//Création du texte pop
		FloatingDamage instance = Instantiate(popupMsg);
		//Raccrochage du texte à la canvas
		instance.transform.SetParent(canvas.transform, false);
		//Position du texte en 2D relativement à la camera face au joueur
		instance.transform.position = screenPosition;
		//Changement de texte et update
		instance.SetText(text,newColor);
	}
	
	//Fonction de randomisation de la position du texte en jeu
	//A garder pour dissocier les popping de dommages et de Shield
	public static Vector3 RandomizePosition(Vector3 position){
		// The integer Random.Range overload excludes the upper bound, so each axis shifts by -5 to
		// 4 whole units, never +5.
		position.x += Random.Range(-5,5);
		position.y += Random.Range(-5,5);
		position.z += Random.Range(-5,5);
		return position;
	}
}
