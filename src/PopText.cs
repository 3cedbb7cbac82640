using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a floating text when an object tagged Player enters this trigger.
/// </summary>
public class PopText : MonoBehaviour {
	
	//Inputs
	public string textToPop;
	public Color colorToPop;
	public string tagThat;

	//Initilization de la fonction de création de texte en jeu
	public void Awake(){
		// Ensures the popup prefabs and the canvas are ready before any popup is created.
		FloatingTextController.Initialize ();
	}
	
	
	//Initialisationd de la collision entre le personnage et ce texte qui pop
	public void OnTriggerEnter2D(Collider2D other){
		
		if(other.tag != "Player"){
			return;
		}
		
		FloatingDamage.color = colorToPop;
		//Setup up location, view script "FloatingTextController"
		FloatingTextController.CreateFloatingText (colorToPop, textToPop, this.transform);
		
	}
	
	//Specif for weapon...
	public static void DamagePoping(Color newColor, int theDamage, string textToPop, Transform transform){

		FloatingDamage.color = newColor;
		//Setup up location, view script "FloatingTextController"
		FloatingTextController.CreateFloatingText (newColor, theDamage.ToString() + textToPop, transform);
	}

}
